/*
 * Test form for reading history records from a UCV_217. It logs record counts, pointers and dates,
 * turns the picked date into daily or hourly pointers, and starts reads of the current or
 * date-computed daily and hourly records. Results come back through handlers registered on the
 * device for function numbers 10 and 11. Each handler prints the complete daily or hourly history
 * list, so every download button clears that list first. Dispose removes both handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;

namespace Correctoras.src.forms.UIUCV
{
    public class PantallaPruebaDescargaHistoricosUCV217 : Form
    {
        private UCV_217 correctora;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox logs;
        private System.Windows.Forms.Button btnClrLog;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.DateTimePicker ddDateSelect;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCalcPuntDia;
        private System.Windows.Forms.Button btnDescPuntDia;
        private System.Windows.Forms.Button btnImpCorrect;
        private System.Windows.Forms.Button btnCalcHora;
        private System.Windows.Forms.Button btnDescPuntHora;
        private System.Windows.Forms.Button btnDescCalcDiario;
        private System.Windows.Forms.Button btnDescCalcHorario;

        public PantallaPruebaDescargaHistoricosUCV217(UCV_217 c)
        {
            this.correctora = c;
            this.InitializeComponent();

            // Hooks 10 and 11 print the daily and hourly lists after the device runs those
            // functions. They are removed in Dispose so the device does not keep calling into this
            // form.
            c.agregarDespuesDeEjecFuncion(10, DespuesDescargarRegistroHistoricoDiario);
            c.agregarDespuesDeEjecFuncion(11, DespuesDescargarRegistroHistoricoHorario);
        }

        private void btnClrLog_Click(object sender, EventArgs e)
        {
            this.logs.Clear(); 
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
            // A form shown with ShowDialog is not disposed by Close. The explicit Dispose
            // guarantees the function 10 and 11 handlers are detached.
            this.Dispose(); 
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.cargarLineasLog(this.configuracionCorrectora()); 
        }

        private void cargarLineasLog(List<string> lineas)
        {
            // Device handlers may run off the UI thread. In that case BeginInvoke queues this same
            // method on the UI thread and returns at once, so the text appears later.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => this.cargarLineasLog(lineas)));
                return;
            }
            foreach (string s in lineas)
            {
                this.logs.AppendText(s); 
            }
        }

        private List<string> configuracionCorrectora()
        {
            List<string> lineas = new List<string>();

            int ptrDiario = correctora.PunteroHistoricoDiario;
            int ptrHorario = correctora.PunteroHistoricoHorario;
            string ptrDiarioFecha = correctora.FechaRegistroUltimoPunteroDiarioDescargado.ToString();
            string ptrHorarioFecha = correctora.FechaRegistroUltimoPunteroHorarioDescargado.ToString();

            lineas.Add("Cantidad Historicos Diarios: " + UCV_117.CantidadRegHistDiarios.ToString() + "\n");
            lineas.Add("Cantidad Historicos Horarios: " + UCV_117.CantidadRegHistHorarios.ToString() + "\n");
            lineas.Add("\n"); 
            // Prints the pointer minus one, so a PunteroHistoricoHorario of 40 shows as 39. The
            // date beside it is the last recorded one; the last downloaded dates follow below.
            lineas.Add("Puntero último registro diario: " + (ptrDiario - 1).ToString() + "\n");
            lineas.Add("Fecha puntero registro diario: " + correctora.FechaRegistroUltimoPunteroDiarioGrabado.ToString() + "\n");
            lineas.Add("\n");
            lineas.Add("Puntero último registro horario: " + (ptrHorario - 1).ToString() + "\n");
            lineas.Add("Fecha puntero registro horario: " + correctora.FechaRegistroUltimoPunteroHorarioGrabado.ToString() + "\n");
            lineas.Add("\n");
            lineas.Add("Ultimo registro historico descargado diario: " + correctora.FechaRegistroUltimoPunteroDiarioDescargado.ToString() + "\n");
            lineas.Add("Ultimo registro historico descargado horario: " + correctora.FechaRegistroUltimoPunteroHorarioDescargado.ToString() + "\n");
            lineas.Add("\n");
            return lineas; 

        }

        private void PantallaPruebaDescargaHistoricos_Load(object sender, EventArgs e)
        {
            this.cargarLineasLog(this.configuracionCorrectora());
            // Starts the picker at the last downloaded hourly date, which both daily and hourly
            // buttons use unless it is changed.
            this.ddDateSelect.Value = correctora.FechaRegistroUltimoPunteroHorarioDescargado;
        }

        /// <summary>
        /// Arguments are unused; the handler prints all of HistoricoDiarios as it stands after the
        /// device runs function 10.
        /// </summary>
        private void DespuesDescargarRegistroHistoricoDiario(byte numero, byte[] respuesta, Correctora c)
        {
            this.cargarLineasLog(this.confeccionarLineasHitoricos(this.correctora.HistoricoDiarios)); 
        }
        private void DespuesDescargarRegistroHistoricoHorario(byte numero, byte[] respuesta, Correctora c)
        {
            this.cargarLineasLog(this.confeccionarLineasHitoricos(this.correctora.HistoricoHorarios));
        }

        /// <summary>
        /// Joins each object[] row into one string. A null cell contributes nothing and any other
        /// cell contributes its text plus "| ", so {7, null, "B"} gives "7| B| ". A separate "\n"
        /// follows each row and ends the list, so no rows yields only "\n".
        /// </summary>
        private List<string> confeccionarLineasHitoricos(VariableLista historicos)
        {
            List<string> lineas = new List<string>();
            foreach (object[] linea1 in historicos.Items)
            {
                string linea = "";
                foreach (object o in linea1)
                {
                    linea += o == null ? "" : o.ToString() + "| ";
                }
                lineas.Add(linea);
                lineas.Add("\n"); 
            }
            lineas.Add("\n"); 
            return lineas; 
        }

        private void btnDescPuntDia_Click(object sender, EventArgs e)
        {
            // Clearing first makes the function 10 handler, which prints the whole list, show only
            // rows read after this click.
            this.correctora.HistoricoDiarios.BorrarTodasEntradas(); 
            this.correctora.leerRegHistDiarioUltimoGrabado(); 
        }

        private void btnCalcPuntDia_Click(object sender, EventArgs e)
        {
            List<string> lineas = new List<string>();

            // Only converts the picked date into a daily pointer and logs "Puntero fecha (date)
            // n"; no record is read.
            int traduccion = this.correctora.traducirDiario(this.ddDateSelect.Value);
            lineas.Add("Puntero fecha (" + this.ddDateSelect.Value.ToString() + ") " + traduccion.ToString() + "\n");
            this.cargarLineasLog(lineas); 
        }

        private void btnCalcHora_Click(object sender, EventArgs e)
        {
            List<string> lineas = new List<string>();

            int traduccion = this.correctora.traducirHorario(this.ddDateSelect.Value);
            lineas.Add("Puntero hora (" + this.ddDateSelect.Value.ToString() + ") " + traduccion.ToString() + "\n");
            this.cargarLineasLog(lineas);
        }

        private void btnDescPuntHora_Click(object sender, EventArgs e)
        {
            this.correctora.HistoricoHorarios.BorrarTodasEntradas();
            this.correctora.leerRegHistHorarioUltimoGrabado();
        }

        private void btnDescCalcDiario_Click(object sender, EventArgs e)
        {
            this.correctora.HistoricoDiarios.BorrarTodasEntradas();
            this.correctora.leerRegHistDiarioCalculado(this.ddDateSelect.Value);
        }

        private void btnDescCalcHorario_Click(object sender, EventArgs e)
        {
            this.correctora.HistoricoHorarios.BorrarTodasEntradas();
            this.correctora.leerRegHistHorarioCalculado(this.ddDateSelect.Value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs even when disposing is false, so the device stops calling into a form whose
            // controls are gone.
            correctora.quitarDespuesDeEjecFuncion(10, DespuesDescargarRegistroHistoricoDiario);
            correctora.quitarDespuesDeEjecFuncion(11, DespuesDescargarRegistroHistoricoHorario);
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. It also connects every button's Click and the form's Load;
        /// btnImpCorrect goes to button1_Click, which writes the status summary to the log.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.logs = new System.Windows.Forms.TextBox();
            this.btnClrLog = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.ddDateSelect = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCalcPuntDia = new System.Windows.Forms.Button();
            this.btnDescPuntDia = new System.Windows.Forms.Button();
            this.btnImpCorrect = new System.Windows.Forms.Button();
            this.btnCalcHora = new System.Windows.Forms.Button();
            this.btnDescPuntHora = new System.Windows.Forms.Button();
            this.btnDescCalcDiario = new System.Windows.Forms.Button();
            this.btnDescCalcHorario = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 106);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Logs";
            // 
            // logs
            // 
            this.logs.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logs.Location = new System.Drawing.Point(15, 131);
            this.logs.Multiline = true;
            this.logs.Name = "logs";
            this.logs.Size = new System.Drawing.Size(729, 281);
            this.logs.TabIndex = 1;
            // 
            // btnClrLog
            // 
            this.btnClrLog.Location = new System.Drawing.Point(15, 418);
            this.btnClrLog.Name = "btnClrLog";
            this.btnClrLog.Size = new System.Drawing.Size(75, 23);
            this.btnClrLog.TabIndex = 2;
            this.btnClrLog.Text = "Limpiar";
            this.btnClrLog.UseVisualStyleBackColor = true;
            this.btnClrLog.Click += new System.EventHandler(this.btnClrLog_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(669, 418);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Cerrar";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ddDateSelect
            // 
            this.ddDateSelect.CustomFormat = "dd/MM/yyyy - HH:mm:ss";
            this.ddDateSelect.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ddDateSelect.Location = new System.Drawing.Point(128, 21);
            this.ddDateSelect.Name = "ddDateSelect";
            this.ddDateSelect.Size = new System.Drawing.Size(142, 20);
            this.ddDateSelect.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Registro a Descargar:";
            // 
            // btnCalcPuntDia
            // 
            this.btnCalcPuntDia.Location = new System.Drawing.Point(276, 20);
            this.btnCalcPuntDia.Name = "btnCalcPuntDia";
            this.btnCalcPuntDia.Size = new System.Drawing.Size(152, 23);
            this.btnCalcPuntDia.TabIndex = 6;
            this.btnCalcPuntDia.Text = "Calcular Diario";
            this.btnCalcPuntDia.UseVisualStyleBackColor = true;
            this.btnCalcPuntDia.Click += new System.EventHandler(this.btnCalcPuntDia_Click);
            // 
            // btnDescPuntDia
            // 
            this.btnDescPuntDia.Location = new System.Drawing.Point(434, 21);
            this.btnDescPuntDia.Name = "btnDescPuntDia";
            this.btnDescPuntDia.Size = new System.Drawing.Size(152, 23);
            this.btnDescPuntDia.TabIndex = 7;
            this.btnDescPuntDia.Text = "Descargar Corriente Diario";
            this.btnDescPuntDia.UseVisualStyleBackColor = true;
            this.btnDescPuntDia.Click += new System.EventHandler(this.btnDescPuntDia_Click);
            // 
            // btnImpCorrect
            // 
            this.btnImpCorrect.Location = new System.Drawing.Point(96, 418);
            this.btnImpCorrect.Name = "btnImpCorrect";
            this.btnImpCorrect.Size = new System.Drawing.Size(117, 23);
            this.btnImpCorrect.TabIndex = 8;
            this.btnImpCorrect.Text = "Imprimir Correctora";
            this.btnImpCorrect.UseVisualStyleBackColor = true;
            this.btnImpCorrect.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCalcHora
            // 
            this.btnCalcHora.Location = new System.Drawing.Point(276, 49);
            this.btnCalcHora.Name = "btnCalcHora";
            this.btnCalcHora.Size = new System.Drawing.Size(152, 23);
            this.btnCalcHora.TabIndex = 9;
            this.btnCalcHora.Text = "Calcular Horario";
            this.btnCalcHora.UseVisualStyleBackColor = true;
            this.btnCalcHora.Click += new System.EventHandler(this.btnCalcHora_Click);
            // 
            // btnDescPuntHora
            // 
            this.btnDescPuntHora.Location = new System.Drawing.Point(434, 49);
            this.btnDescPuntHora.Name = "btnDescPuntHora";
            this.btnDescPuntHora.Size = new System.Drawing.Size(152, 23);
            this.btnDescPuntHora.TabIndex = 11;
            this.btnDescPuntHora.Text = "Descargar Corriente Horario";
            this.btnDescPuntHora.UseVisualStyleBackColor = true;
            this.btnDescPuntHora.Click += new System.EventHandler(this.btnDescPuntHora_Click);
            // 
            // btnDescCalcDiario
            // 
            this.btnDescCalcDiario.Location = new System.Drawing.Point(592, 21);
            this.btnDescCalcDiario.Name = "btnDescCalcDiario";
            this.btnDescCalcDiario.Size = new System.Drawing.Size(152, 23);
            this.btnDescCalcDiario.TabIndex = 12;
            this.btnDescCalcDiario.Text = "Descargar Calculado Diario";
            this.btnDescCalcDiario.UseVisualStyleBackColor = true;
            this.btnDescCalcDiario.Click += new System.EventHandler(this.btnDescCalcDiario_Click);
            // 
            // btnDescCalcHorario
            // 
            this.btnDescCalcHorario.Location = new System.Drawing.Point(592, 49);
            this.btnDescCalcHorario.Name = "btnDescCalcHorario";
            this.btnDescCalcHorario.Size = new System.Drawing.Size(152, 23);
            this.btnDescCalcHorario.TabIndex = 13;
            this.btnDescCalcHorario.Text = "Descargar Calculado Horario";
            this.btnDescCalcHorario.UseVisualStyleBackColor = true;
            this.btnDescCalcHorario.Click += new System.EventHandler(this.btnDescCalcHorario_Click);
            // 
            // PantallaPruebaDescargaHistoricosUCV217
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(758, 463);
            this.Controls.Add(this.btnDescCalcHorario);
            this.Controls.Add(this.btnDescCalcDiario);
            this.Controls.Add(this.btnDescPuntHora);
            this.Controls.Add(this.btnCalcHora);
            this.Controls.Add(this.btnImpCorrect);
            this.Controls.Add(this.btnDescPuntDia);
            this.Controls.Add(this.btnCalcPuntDia);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ddDateSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnClrLog);
            this.Controls.Add(this.logs);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PantallaPruebaDescargaHistoricos";
            this.Text = "PantallaPruebaDescargaHistoricos";
            this.Load += new System.EventHandler(this.PantallaPruebaDescargaHistoricos_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
