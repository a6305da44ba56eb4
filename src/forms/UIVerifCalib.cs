/*
 * A dialog for checking a calibration against reference values. It asks the device for its date
 * and time when it loads, and that reply creates the Verificacion that holds the points;
 * verificacion stays null until then. Each Verificar press runs the read function on the device.
 * The after-execution callback pulls the reading through OnValorRecibido, converts it and posts it
 * to the UI thread, where it becomes a point together with the typed reference value. A report is
 * then written line by line to a file the user picks.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;

using Correctoras.src.core;
using Correctoras.src.core.enums;


namespace Correctoras.src.forms
{
    internal partial class UIVerifCalib : Form
    {
        // Estructuras -------------------------------------------------------
         public delegate void ValorRecibido(out float valorLeido);
        /// <summary>
        /// Used with Invoke to run activarPatron after a point has been added.
        /// </summary>
        public delegate void invokeDelegate();

        // Miembros ----------------------------------------------------------
        protected Correctora correctora;
        private Calibracion calibracion;
        private Verificacion verificacion;
        private Reporte reporte;
        private System.IO.StreamWriter fileOutput;
        /// <summary>
        /// Device function code; it is passed to ejecutarFuncion and is also the key under which
        /// leerValor is registered as an after-execution handler.
        /// </summary>
        protected byte funcionLecturaValor;
        protected byte funcionFechaHora;
        /// <summary>
        /// Becomes true only when a report finishes without being cancelled; adding a point or
        /// starting a report sets it back to false, and the closing prompt checks it.
        /// </summary>
        private bool reporteGenerado;
        private string variable;
        /// <summary>
        /// The subscriber supplies the current reading through the out parameter; leerValor raises
        /// it once per completed read.
        /// </summary>
        public event ValorRecibido OnValorRecibido;
        

        /// <summary>
        /// Both handlers are registered here and removed in Dispose, so the device stops calling
        /// into this form once it is disposed.
        /// </summary>
        public UIVerifCalib(Calibracion calib, Correctora correctora, byte funcionLecturaValor, byte funcionFechaHora, string variable)
        {
            InitializeComponent();
            this.calibracion = calib;
            this.correctora = correctora;
            this.verificacion = null;
            this.fileOutput = null;
            this.reporte = null;
            this.funcionLecturaValor = funcionLecturaValor;
            this.funcionFechaHora = funcionFechaHora;

             // agrego funciones que tienen que ejecutarse al finalizar la ejecucion de una funcion de la correctora
            this.correctora.agregarDespuesDeEjecFuncion(this.funcionLecturaValor, new AfterExecFuncHandler(leerValor));
            this.correctora.agregarDespuesDeEjecFuncion(this.funcionFechaHora, new AfterExecFuncHandler(leerFechaHora));
            this.reporteGenerado = false;
            this.variable = variable;
        }


        protected float Patron(int i)
        {
            return this.verificacion.Patron(i);
        }


        protected float ValorMedido(int i)
        {
            return this.verificacion.ValorMedido(i);
        }


        protected float Error(int i)
        {
            return this.verificacion.Error(i);
        }


        /// <summary>
        /// ValorMaxima is the last calibration value, which leerFechaHora passes when it builds the
        /// Verificacion.
        /// </summary>
        protected float ValorFondoEscala
        {
            get
            {
                return this.verificacion.ValorMaxima;
            }
        }


        /// <summary>
        /// Only clears the data; the caller resyncs the list, label and buttons afterwards.
        /// </summary>
        private void reiniciar()
        {
            // Reinicia el control
            this.listSumario.Items.Clear();
            this.textPatron.Text = "";
            this.verificacion.resetear();
        }


        /// <summary>
        /// Runs when the device read function completes. BeginInvoke needs a window handle, so a
        /// reading that arrives before the handle exists is dropped rather than queued.
        /// </summary>
        protected void leerValor(byte f, byte[] respuesta, Correctora c)
        {
            float valorLeido;
            OnValorRecibido(out valorLeido);
            float valorConvertido = ConvertirUnidadBase(valorLeido);
            if (this.IsHandleCreated)
                this.BeginInvoke(new MethodInvoker(delegate { agregarPunto(valorConvertido); }));
        }

        /// <summary>
        /// Runs on the UI thread via BeginInvoke and turns the typed reference value plus the
        /// converted reading into one verification point.
        /// </summary>
        private void agregarPunto(float valorConvertido)
        {
            // convierto el patron a Float
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // With the culture set to en-US and commas swapped for dots, "1,5" and "1.5" both
            // parse as 1.5. The culture change stays on the UI thread and also affects later
            // ToString output.
            float valorPatron = Convert.ToSingle(this.textPatron.Text.Replace(',', '.').Trim());

            this.verificacion.agregarPuntoVerificacion(valorPatron, valorConvertido);

            this.reporteGenerado = false;

            this.syncSumario();
            this.syncEtiquetas();
            this.syncButtons();

            this.groupPatron.Enabled = true;
            // The group is enabled first because a control inside a disabled group can't take
            // focus; selecting the text lets the next reference value be typed straight over the
            // old one.
            this.Invoke(new invokeDelegate(activarPatron));
        }


        /// <summary>
        /// Hook for subclasses; the reading is stored in whatever unit this returns, and the base
        /// version returns it unchanged.
        /// </summary>
        protected virtual float ConvertirUnidadBase(float valorLeido)
        {
            return valorLeido;
        }
        private void activarPatron()
        {
            this.textPatron.Focus();
            this.textPatron.SelectAll();
        }

        /// <summary>
        /// Each date/time reply builds a new Verificacion, discarding any earlier points. It takes
        /// the unit of the first calibration item and uses the first and last calibration values as
        /// the range.
        /// </summary>
        protected void leerFechaHora(byte f, byte[] respuesta, Correctora c)
        {
            // Inicializo la fecha del reporte
            this.verificacion = new Verificacion(correctora.fechaHora(), this.correctora.Nombre, this.correctora.firmware(), this.variable, this.calibracion.unidad(0), this.calibracion.valor(0), this.calibracion.valor(this.calibracion.Items.Count - 1));
        }


        private void syncButtons()
        {
            // Habilita o deshabilita los botones en el control, segun le estado actual
            var valorPatron = this.textPatron.Text;
            var tipoVal = this.calibracion.valor(0).GetType();

            // Verificar is enabled only when the text is a valid value of the same type as the
            // first calibration value.
            this.buttonVerificar.Enabled = Utilidades.esValido(valorPatron, tipoVal);

            if (this.verificacion != null)
            {
                this.buttonReiniciar.Enabled = (this.verificacion.TotalPuntos != 0);
                this.buttonGenerarReporte.Enabled = (this.verificacion.TotalPuntos != 0);
            }
            else
            {
                this.buttonReiniciar.Enabled = false;
                this.buttonGenerarReporte.Enabled = false;
            }
        }

        private void syncSumario()
        {
            // Sincroniza el sumario de la verificacion
            this.listSumario.Items.Clear();

            // Runs from the newest point to the oldest so that the latest point is at the top of
            // the list.
            for (int i = verificacion.TotalPuntos - 1; i >= 0; i--)
            {
                ListViewItem item = new ListViewItem(
                    (new List<string>()
                        {
                            Patron(i).ToString(),
                            ValorMedido(i).ToString(),
                            Error(i).ToString()
                        }).ToArray()
                    );
                this.listSumario.Items.Add(item);
            }
        }

        private void syncEtiquetas()
        {
            // Sincroniza etiquetas
            string format =  "000.0000";
            string value;

            if (this.verificacion.TotalPuntos != 0)
            {
                // The last index holds the most recently added point.
                value = this.ValorMedido(this.verificacion.TotalPuntos - 1).ToString(format);
            }
            else
            {
                value = ((float)0).ToString(format);
            }

            this.labelValor.Text = value;
        }


        private void UIVerifCalibPresion_OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposing here also removes the device callbacks registered in the constructor.
            Dispose();
        }

        private void UIVerifCalibPresion_OnFormClosing(object sender, FormClosingEventArgs e)
        {
             // solo pregunto en caso que se haya ingresado por lo menos un punto y que no se haya generado el reporte
            string message = "";
            
            if (this.verificacion != null)
            {
                if ((this.verificacion.TotalPuntos != 0) && (!this.reporteGenerado))
                {
                    message += "Se realizaron verificacion de calibración y no se genero el reporte.\n";
                    message += "Si cierra esta ventana los datos se perderan.\n";
                    message += "Desea cerrarla de todos modos?\n";
                    
                    // Defaults to No, so pressing Enter keeps the form open; answering No cancels
                    // the close.
                    DialogResult res = MessageBox.Show(message, this.correctora.Nombre, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    e.Cancel = (res == DialogResult.No);
                }
            }
        }

        private void textPatron_TextChanged(object sender, EventArgs e)
        {

            // Uses the same culture and comma handling as agregarPunto, so a value enabled here
            // will parse there.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            var txtPatron = ((TextBox)sender).Text;
            txtPatron = txtPatron.Replace(',', '.').Trim();
            var tipoVal = this.calibracion.valor(0).GetType();
            this.buttonVerificar.Enabled = Utilidades.esValido(txtPatron, tipoVal);
        }


        private void UIVerifCalibPresion_Load(object sender, EventArgs e)
        {
            this.syncButtons();
            this.labelUnidad0.Text = this.calibracion.unidad(0);
            this.labelUnidad1.Text = this.calibracion.unidad(0);

            // Appends the unit to the headings, e.g. "Patrón (bar)".
            this.listSumario.Columns[0].Text = this.listSumario.Columns[0].Text + " (" + this.calibracion.unidad(0) + ")";
            this.listSumario.Columns[1].Text = this.listSumario.Columns[1].Text + " (" + this.calibracion.unidad(0) + ")";

            // Its completion runs leerFechaHora, which creates the Verificacion; until then
            // Reiniciar and Generar Reporte stay disabled.
            this.correctora.ejecutarFuncion(this.funcionFechaHora, TipoValidTrama.LRC);

        }

        private void buttonCerrar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonReiniciar_Click(object sender, EventArgs e)
        {
            this.reiniciar();
            this.syncSumario();
            this.syncEtiquetas();
            this.syncButtons();
            this.groupPatron.Enabled = true;
        }

        /// <summary>
        /// Input is locked until agregarPunto re-enables the group, so a second read can't start
        /// while one is pending.
        /// </summary>
        protected void buttonVerificar_Click(object sender, EventArgs e)
        {
            this.buttonVerificar.Enabled = false;
            this.groupPatron.Enabled = false;

            this.correctora.ejecutarFuncion(this.funcionLecturaValor, TipoValidTrama.LRC);            
        }


        protected void buttonGenerarReporte_Click(object sender, EventArgs e)
        {
            // The handlers are attached before confeccionar and detached after it; detaching with
            // new delegate instances works because delegates compare equal by target and method.
            this.reporte = this.verificacion.obtenerReporte();
            this.reporte.OnComienzo += new ReporteComienzo(this.reporteComienzo);
            this.reporte.OnFinal += new ReporteFin(this.reporteFinal);
            this.reporte.OnNuevaLinea += new ReporteNuevaLinea(this.reporteNuevaLinea);
            this.reporte.OnError += new ReporteError(this.reporteError);
            this.reporteGenerado = false;

            // The form stays disabled while the report is produced; reporteFinal enables it again.
            this.Enabled = false;
            this.reporte.confeccionar();

            this.reporte.OnComienzo -= new ReporteComienzo(this.reporteComienzo);
            this.reporte.OnFinal -= new ReporteFin(this.reporteFinal);
            this.reporte.OnNuevaLinea -= new ReporteNuevaLinea(this.reporteNuevaLinea);
            this.reporte.OnError -= new ReporteError(this.reporteError);
        }

        /// <summary>
        /// Opens the output file at the start of the report; cancelling the dialog cancels the
        /// whole report.
        /// </summary>
        private void reporteComienzo(Reporte r)
        {
            string directorio = Environment.CurrentDirectory;

            SaveFileDialog sdOpenFile = new SaveFileDialog();
            sdOpenFile.Title = "Guardar reporte [" + this.correctora.Puerto + "]";
            sdOpenFile.Filter = "Archivos de texto (*.txt)|*.txt|Todos los archivos (*.*)|*.*";
            if (sdOpenFile.ShowDialog() == DialogResult.OK)
            {
                this.fileOutput = new StreamWriter(sdOpenFile.FileName, false, Encoding.Default, 256);
            }
            else
            {
                this.reporte.cancelar();
            }

            // Restores the working directory, because the save dialog can change it while the user
            // browses.
            Environment.CurrentDirectory = directorio;
        }


        private void reporteFinal(Reporte r)
        {
            try
            {
                // The inner finally clears the writer and re-enables the form even if Close
                // throws; the outer catch then shows the save failure.
                try
                {
                    if (this.fileOutput != null)
                    {
                        this.fileOutput.Close();
                    }
                }
                finally
                {
                    this.fileOutput = null;
                    this.Enabled = true;
                }

                // Only a report that finished and was not cancelled counts as generated, which
                // stops the closing prompt.
                if (this.reporte.Finalizado && !this.reporte.Cancelado)
                {
                    MessageBox.Show("Reporte Generado", this.correctora.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.reporteGenerado = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo guardar el reporte: " + ex.Message, this.correctora.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void reporteNuevaLinea(string linea, Reporte r)
        {
            // Any exception from the write, including one raised when no writer is open, cancels
            // the report instead of propagating.
            try
            {
                this.fileOutput.WriteLine(linea);
            }
            catch
            {
                this.reporte.cancelar();
            }
        }

        private void reporteError(ReporteCodigoError e, Reporte r)
        {
        }
        // Dispose -----------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // desmarco las funciones cuando se cierra el forms
            this.correctora.quitarDespuesDeEjecFuncion(this.funcionLecturaValor, new AfterExecFuncHandler(this.leerValor));
            // Removal matches the handlers added in the constructor because delegates compare
            // equal by target and method.
            this.correctora.quitarDespuesDeEjecFuncion(this.funcionFechaHora, new AfterExecFuncHandler(this.leerFechaHora));

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
