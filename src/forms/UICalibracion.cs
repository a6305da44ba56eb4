/*
 * Modal dialog that edits a calibration curve through local copies of its values and ADC counts. A
 * one-second timer issues the read function whenever the correctora is idle, and the
 * after-function handler pulls the ADC through OnValorRecibido and posts the label update to the
 * UI thread. Assigning stores the typed reference value and the latest ADC in the selected point
 * and moves to the next point. Writing copies every point into the Calibracion and runs the write
 * function, whose reply clears the pending-changes flag. The handlers registered in the
 * constructor are removed in Dispose, which runs when the form closes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Calibración del transmisor congelado: curva de puntos (valor, ADC). El ADC se lee en vivo con
    /// la función de lectura del transmisor; cada punto toma el valor patrón ingresado y el último ADC
    /// leído, y la curva se escribe en la correctora con la función de escritura de la calibración.
    /// </summary>
    internal class UICalibracion : Form
    {
        // Estructuras -------------------------------------------------------
        public delegate void ValorRecibido(out ushort valorAD);

        // Miembros ----------------------------------------------------------
        protected Correctora correctora;
        private Calibracion calibracion;
        protected byte funcionLecturaValor;
        protected byte funcionEscrituraCalib;
        /// <summary>
        /// Working copies: the Calibracion itself is changed only when the curve is written.
        /// </summary>
        private float[] valores;
        private ushort[] adcs;
        private ushort valorAD;
        /// <summary>
        /// False until the first read reply, which keeps Asignar disabled before any ADC has been
        /// read.
        /// </summary>
        private bool hayLectura;
        /// <summary>
        /// Set when a point is assigned and cleared when the write reply arrives; it drives the
        /// Escribir button and the close warning.
        /// </summary>
        private bool cambios;
        /// <summary>
        /// leerValor invokes this directly on every read reply.
        /// </summary>
        public event ValorRecibido OnValorRecibido;

        protected ListView listPuntos;
        protected TextBox textValor;
        protected Label labelADC;
        protected Label labelEstado;
        protected Button buttonAsignar;
        protected Button buttonEscribir;
        protected Button buttonCerrar;
        private Timer timerLectura;

        public UICalibracion(Calibracion calib, Correctora correctora, byte funcionLecturaValor, byte funcionEscrituraCalib)
        {
            this.calibracion = calib;
            this.correctora = correctora;
            this.funcionLecturaValor = funcionLecturaValor;
            this.funcionEscrituraCalib = funcionEscrituraCalib;
            // Sized to the curve's point count; a curve with no items gives empty arrays and an
            // empty list.
            this.valores = new float[calib.Items.Count];
            this.adcs = new ushort[calib.Items.Count];
            for (int i = 0; i < calib.Items.Count; i++)
            {
                this.valores[i] = calib.valor(i);
                this.adcs[i] = calib.adc(i);
            }
            InitializeComponent();

            // agrego funciones que tienen que ejecutarse al finalizar la ejecucion de una funcion de la correctora
            this.correctora.agregarDespuesDeEjecFuncion(this.funcionLecturaValor, new AfterExecFuncHandler(leerValor));
            this.correctora.agregarDespuesDeEjecFuncion(this.funcionEscrituraCalib, new AfterExecFuncHandler(calibracionEscrita));
        }

        private void InitializeComponent()
        {
            string unidad = (this.calibracion.Items.Count > 0) ? this.calibracion.unidad(0) : "";

            this.listPuntos = new ListView();
            this.listPuntos.View = View.Details;
            this.listPuntos.FullRowSelect = true;
            this.listPuntos.GridLines = true;
            this.listPuntos.MultiSelect = false;
            this.listPuntos.HideSelection = false;
            this.listPuntos.Columns.Add("Punto", 100);
            this.listPuntos.Columns.Add("Valor (" + unidad + ")", 110);
            this.listPuntos.Columns.Add("ADC", 90);
            this.listPuntos.SetBounds(9, 9, 320, 120);
            this.listPuntos.SelectedIndexChanged += new EventHandler(this.sincronizarBotones);

            Label label1 = new Label() { Text = "ADC leído:", AutoSize = true, Location = new Point(9, 142) };
            this.labelADC = new Label() { Text = "-----", AutoSize = true, Location = new Point(88, 142) };
            Label label2 = new Label() { Text = "Valor patrón:", AutoSize = true, Location = new Point(9, 171) };
            this.textValor = new TextBox() { Location = new Point(88, 168), Width = 70 };
            this.textValor.TextChanged += new EventHandler(this.sincronizarBotones);
            Label labelUnidad = new Label() { Text = unidad, AutoSize = true, Location = new Point(162, 171) };
            this.buttonAsignar = new Button() { Text = "Asignar al punto", Location = new Point(219, 166), Width = 110 };
            this.buttonAsignar.Click += new EventHandler(this.buttonAsignar_Click);

            this.labelEstado = new Label() { AutoSize = true, Location = new Point(9, 203) };
            this.buttonEscribir = new Button() { Text = "Escribir calibración", Location = new Point(9, 226), Width = 130 };
            this.buttonEscribir.Click += new EventHandler(this.buttonEscribir_Click);
            this.buttonCerrar = new Button() { Text = "Cerrar", Location = new Point(254, 226), Width = 75, DialogResult = DialogResult.Cancel };

            this.timerLectura = new Timer() { Interval = 1000 };
            this.timerLectura.Tick += new EventHandler(this.timerLectura_Tick);

            this.Controls.AddRange(new Control[] { this.listPuntos, label1, this.labelADC, label2, this.textValor, labelUnidad,
                this.buttonAsignar, this.labelEstado, this.buttonEscribir, this.buttonCerrar });
            this.AcceptButton = this.buttonAsignar;
            this.CancelButton = this.buttonCerrar;
            this.ClientSize = new Size(338, 260);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calibración";
            this.Load += new EventHandler(this.UICalibracion_Load);
            this.FormClosing += new FormClosingEventHandler(this.UICalibracion_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.UICalibracion_FormClosed);
        }

        private void syncPuntos()
        {
            // Keeps the selected row across the rebuild, defaulting to the first row; with no
            // points nothing is selected.
            int seleccion = (this.listPuntos.SelectedIndices.Count > 0) ? this.listPuntos.SelectedIndices[0] : 0;
            this.listPuntos.Items.Clear();
            for (int i = 0; i < this.valores.Length; i++)
            {
                this.listPuntos.Items.Add(new ListViewItem(new string[] { this.calibracion.magnitud(i), this.valores[i].ToString("0.0000"), this.adcs[i].ToString() }));
            }
            if (seleccion < this.listPuntos.Items.Count)
                this.listPuntos.Items[seleccion].Selected = true;
        }

        private void sincronizarBotones(object sender, EventArgs e)
        {
            float valor;
            // Asignar needs a live ADC reading, a selected point and a parsable value.
            this.buttonAsignar.Enabled = this.hayLectura && (this.listPuntos.SelectedIndices.Count > 0) && convertirValor(out valor);
            this.buttonEscribir.Enabled = this.cambios;
        }

        private bool convertirValor(out float valor)
        {
            // Accepts a comma or a dot as the decimal separator: "12,5" becomes "12.5" and parses
            // to 12.5 under the invariant culture.
            return float.TryParse(this.textValor.Text.Replace(',', '.').Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valor);
        }

        private void syncEtiquetas()
        {
            this.labelADC.Text = this.valorAD.ToString();
            this.sincronizarBotones(this, EventArgs.Empty);
        }

        private void mostrarEstado(string estado)
        {
            this.labelEstado.Text = estado;
            this.sincronizarBotones(this, EventArgs.Empty);
        }

        // Lectura en vivo del ADC del transmisor ----------------------------
        private void timerLectura_Tick(object sender, EventArgs e)
        {
            // A tick is skipped while another function runs, so reads are not queued.
            if (!this.correctora.Ocupada)
                this.correctora.ejecutarFuncion(this.funcionLecturaValor, this.correctora.TipoValidacionTrama);
        }

        protected void leerValor(byte f, byte[] respuesta, Correctora c)
        {
            ushort valor;
            // Runs wherever the reply is delivered, so the label update is posted with
            // BeginInvoke; before the handle exists the value is stored but not shown.
            OnValorRecibido(out valor);
            this.valorAD = valor;
            this.hayLectura = true;
            if (this.IsHandleCreated)
                this.BeginInvoke(new MethodInvoker(syncEtiquetas));
        }

        protected void calibracionEscrita(byte f, byte[] respuesta, Correctora c)
        {
            // Cleared first so the close check no longer warns once the curve is written.
            this.cambios = false;
            if (this.IsHandleCreated)
                this.BeginInvoke(new MethodInvoker(delegate { mostrarEstado("Calibración escrita."); }));
        }

        // Eventos -----------------------------------------------------------
        private void UICalibracion_Load(object sender, EventArgs e)
        {
            this.syncPuntos();
            this.sincronizarBotones(this, EventArgs.Empty);
            // Reads once at load instead of waiting for the first one-second tick.
            this.timerLectura_Tick(this, EventArgs.Empty);
            this.timerLectura.Start();
        }

        protected void buttonAsignar_Click(object sender, EventArgs e)
        {
            float valor;
            if (!convertirValor(out valor) || this.listPuntos.SelectedIndices.Count == 0)
                return;
            int i = this.listPuntos.SelectedIndices[0];
            this.valores[i] = valor;
            this.adcs[i] = this.valorAD;
            this.cambios = true;
            this.syncPuntos();
            // Moves on to the next point for quick entry and stays on the last: with 3 points,
            // assigning point 3 keeps index 2 selected.
            this.listPuntos.Items[Math.Min(i + 1, this.valores.Length - 1)].Selected = true;
            this.textValor.Focus();
            this.textValor.SelectAll();
            this.mostrarEstado("Punto " + (i + 1) + " asignado.");
        }

        protected void buttonEscribir_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.valores.Length; i++)
            {
                // The edited points reach the Calibracion only here, just before the write
                // function is sent with the write timeout.
                this.calibracion.setValor(i, this.valores[i]);
                this.calibracion.setAdc(i, this.adcs[i]);
            }
            // Stays disabled after the write reply clears cambios, until another point is
            // assigned.
            this.buttonEscribir.Enabled = false;
            this.labelEstado.Text = "Escribiendo calibración...";
            this.correctora.ejecutarFuncion(this.funcionEscrituraCalib, this.correctora.TimeOutEscritura, this.correctora.TipoValidacionTrama);
        }

        private void UICalibracion_FormClosing(object sender, FormClosingEventArgs e)
        {
            // solo pregunto en caso que se hayan asignado puntos que no se escribieron
            if (this.cambios)
            {
                string message = "Se modificaron puntos de la calibración y no se escribieron en la correctora.\n";
                message += "Si cierra esta ventana los cambios se perderan.\n";
                message += "Desea cerrarla de todos modos?\n";
                DialogResult res = MessageBox.Show(message, this.correctora.Nombre, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                // The default button is No, and answering No cancels the close.
                e.Cancel = (res == DialogResult.No);
            }
            // The timer stops only if the close goes ahead, so readings continue when the user
            // stays.
            if (!e.Cancel)
                this.timerLectura.Stop();
        }

        private void UICalibracion_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposing right after closing removes the after-function handlers from the
            // correctora.
            Dispose();
        }

        // Dispose -----------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // desmarco las funciones cuando se cierra el forms
            this.correctora.quitarDespuesDeEjecFuncion(this.funcionLecturaValor, new AfterExecFuncHandler(this.leerValor));
            this.correctora.quitarDespuesDeEjecFuncion(this.funcionEscrituraCalib, new AfterExecFuncHandler(this.calibracionEscrita));

            // Handler removal runs whether or not disposing is true; only the timer release
            // depends on it.
            if (disposing)
            {
                this.timerLectura.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
