/*
 * The user's choice is recorded in elegir, which also captures the UI synchronization context,
 * subscribes to the device's events and closes with OK. The opener then starts the download.
 * Device events arrive on another thread and are posted to the captured context. inicioDescarga
 * shows the form again, progress moves the bar, and the end or cancel events unsubscribe and set
 * the final state. The Estado value goes from Eligiendo to Descargando and then to Finalizada or
 * Cancelada. sincronizar uses it to enable controls and relabel Cancelar to Cerrar. The virtual
 * members hold what differs between daily and hourly histories so that a subclass can override
 * them.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;

namespace Correctoras.src.forms.UIUCV
{
    /// <summary>
    /// Diálogo que elige qué históricos diarios descargar (por fechas, los pendientes o todos).
    /// Cerrado con una acción, vuelve a mostrarse cuando la correctora inicia la descarga y muestra su avance, su final o su cancelación.
    /// </summary>
    public class UIHistDiariosVer02 : Form
    {
        /// <summary>
        /// Accion starts as Cancelar and keeps that value if the dialog is closed without choosing.
        /// </summary>
        public enum Acciones { Cancelar, Todo, Pendientes, Aceptar }

        private enum Estado { Eligiendo, Descargando, Finalizada, Cancelada }

        protected UCV_117_Ver02 correctora;
        private Acciones accion;
        private Estado estado;
        private SynchronizationContext contextoUI;

        /// <summary>
        /// Primer y último registro a descargar con la acción Todo.
        /// </summary>
        public int registroDesde => (this.registroHasta + 1) % this.CantidadRegistros;
        public int registroHasta => this.traducir(this.UltimoGrabado);

        private DateTimePicker dtpDesde, dtpHasta;
        private Button botonAceptar, botonPendientes, botonTodo, botonCancelar;
        private ProgressBar barraProgreso;
        private Label lblEstado;

        public UIHistDiariosVer02(UCV_117_Ver02 c)
        {
            this.correctora = c;
            this.accion = Acciones.Cancelar;
            this.estado = Estado.Eligiendo;
            this.InitializeComponent();
        }

        public DateTime Desde
        {
            // Both getting and setting go through redondear, so a daily picker always yields
            // midnight of the chosen day.
            get { return this.redondear(this.dtpDesde.Value); }
            set { this.dtpDesde.Value = this.redondear(value); }
        }

        public DateTime Hasta
        {
            get { return this.redondear(this.dtpHasta.Value); }
            set { this.dtpHasta.Value = this.redondear(value); }
        }

        public Acciones Accion
        {
            get { return this.accion; }
        }

        // Lo que cambia entre diarios y horarios.
        protected virtual string Titulo => "Descargar históricos diarios";
        protected virtual string FormatoFecha => "dd/MM/yyyy";
        protected virtual int CantidadRegistros => UCV_117.CantidadRegHistDiarios;
        protected virtual DateTime redondear(DateTime fecha) { return fecha.Date; }
        protected virtual DateTime siguienteRegistro(DateTime fecha) { return fecha.AddDays(1); }
        protected virtual DateTime UltimoDescargado => this.correctora.FechaRegistroUltimoPunteroDiarioDescargado;
        protected virtual DateTime UltimoGrabado => this.correctora.FechaRegistroUltimoPunteroDiarioGrabado;
        protected virtual VariableLista Historico => this.correctora.HistoricoDiarios;
        protected virtual int traducir(DateTime fecha) { return this.correctora.traducirDiario(fecha); }

        /// <summary>
        /// Only the progress event differs between daily and hourly histories, so only that
        /// subscription is virtual. The start, end and cancel events are shared in suscribir.
        /// </summary>
        protected virtual void suscribirProgreso(bool suscribir)
        {
            if (suscribir)
                this.correctora.ProgresHistDiarioPorFecha += this.progresoDescarga;
            else
                this.correctora.ProgresHistDiarioPorFecha -= this.progresoDescarga;
        }

        private void suscribir(bool s)
        {
            this.suscribirProgreso(s);
            if (s)
            {
                this.correctora.OnInicioDescarga += this.inicioDescarga;
                this.correctora.OnFinDescargaHistorico += this.finalDescarga;
                this.correctora.OnCancelarDescargaHistorico += this.descargaCancelada;
            }
            else
            {
                this.correctora.OnInicioDescarga -= this.inicioDescarga;
                this.correctora.OnFinDescargaHistorico -= this.finalDescarga;
                this.correctora.OnCancelarDescargaHistorico -= this.descargaCancelada;
            }
        }

        /// <summary>
        /// Registra la acción y cierra el diálogo; la descarga la inicia quien lo abrió.
        /// </summary>
        private void elegir(Acciones a)
        {
            this.accion = a;
            // Captured while still on the UI thread and before subscribing, so any event that
            // arrives has a context to post to. When Current is null, a new Windows Forms context
            // is created.
            this.contextoUI = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            this.suscribir(true);
            // With ShowDialog, setting DialogResult hides the form without disposing it. The form
            // stays subscribed, which lets inicioDescarga show it again.
            this.DialogResult = DialogResult.OK;
        }

        private void enUI(SendOrPostCallback accion)
        {
            // Post queues the work without waiting, so the device's thread is never blocked by the
            // UI.
            this.contextoUI.Post(accion, null);
        }

        // Eventos de la correctora (llegan desde el hilo de la secuencia).
        private void inicioDescarga()
        {
            this.enUI(delegate
            {
                this.estado = Estado.Descargando;
                this.lblEstado.Text = "Descargando...";
                this.barraProgreso.Value = 0;
                this.sincronizar();
                // If the form is hidden, it is shown again as a modeless window.
                if (!this.Visible)
                    this.Show();
            });
        }

        protected void progresoDescarga(int hechas, int total)
        {
            this.enUI(delegate
            {
                this.barraProgreso.Maximum = total;
                // ProgressBar rejects a Value above Maximum, so the value is clamped: 12 done out
                // of 10 shows as 10.
                this.barraProgreso.Value = Math.Min(hechas, total);
            });
        }

        private void finalDescarga()
        {
            this.enUI(delegate
            {
                // Unsubscribes before anything else. If a cancellation was already registered, it
                // returns early so "Descarga cancelada." is not overwritten.
                this.suscribir(false);
                if (this.estado == Estado.Cancelada)
                    return;
                this.estado = Estado.Finalizada;
                this.barraProgreso.Value = this.barraProgreso.Maximum;
                this.lblEstado.Text = "Descarga finalizada: " + this.Historico.Items.Count + " registros.";
                this.sincronizar();
            });
        }

        private void descargaCancelada()
        {
            this.enUI(delegate
            {
                this.suscribir(false);
                this.estado = Estado.Cancelada;
                this.lblEstado.Text = "Descarga cancelada.";
                this.sincronizar();
            });
        }

        /// <summary>
        /// Pendientes is only ever disabled here, never re-enabled. Its state while choosing comes
        /// from the Load handler.
        /// </summary>
        private void sincronizar()
        {
            bool eligiendo = this.estado == Estado.Eligiendo;
            this.dtpDesde.Enabled = this.dtpHasta.Enabled = eligiendo;
            this.botonAceptar.Enabled = this.botonTodo.Enabled = eligiendo;
            if (!eligiendo)
                this.botonPendientes.Enabled = false;
            this.botonCancelar.Text = (this.estado == Estado.Finalizada || this.estado == Estado.Cancelada) ? "Cerrar" : "Cancelar";
        }

        private void UIHistDiariosVer02_Load(object sender, EventArgs e)
        {
            try
            {
                // Pendientes is enabled when the rounded record after the last downloaded one is
                // no later than the last recorded one. For example, with day D downloaded and D+2
                // recorded, D+1 ≤ D+2 enables it. With D recorded, D+1 > D disables it.
                this.botonPendientes.Enabled = this.redondear(this.siguienteRegistro(this.UltimoDescargado)) <= this.redondear(this.UltimoGrabado);
            }
            catch
            {
                // Aún no se leyó la fecha del último registro descargado.
                this.botonPendientes.Enabled = false;
            }
            this.sincronizar();
        }

        private void botonAceptar_Click(object sender, EventArgs e)
        {
            // Both dates are compared after redondear, so two times on the same day pass.
            if (this.Desde > this.Hasta)
            {
                MessageBox.Show("La fecha desde no puede ser posterior a la fecha hasta.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.elegir(Acciones.Aceptar);
        }

        private void botonPendientes_Click(object sender, EventArgs e)
        {
            // The pickers are filled with the pending range, so the opener reads Desde and Hasta
            // just as it does for Aceptar.
            this.Desde = this.siguienteRegistro(this.UltimoDescargado);
            this.Hasta = this.UltimoGrabado;
            this.elegir(Acciones.Pendientes);
        }

        private void botonTodo_Click(object sender, EventArgs e)
        {
            this.elegir(Acciones.Todo);
        }

        private void botonCancelar_Click(object sender, EventArgs e)
        {
            // While downloading, this button asks the device to cancel and keeps the window open
            // until descargaCancelada arrives. In any other state it closes the window.
            if (this.estado == Estado.Descargando)
                this.correctora.cancelarDescargaHistorico();
            else
                this.Close();
        }

        private void UIHistDiariosVer02_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mientras descarga, cerrar la ventana cancela la descarga; se cierra después.
            if (this.estado == Estado.Descargando)
            {
                // Once the cancel event sets the state to Cancelada, the next close attempt goes
                // through.
                e.Cancel = true;
                this.correctora.cancelarDescargaHistorico();
            }
        }

        private Button crearBoton(string texto, int y, EventHandler click)
        {
            Button b = new Button();
            b.Text = texto;
            // Buttons share one column at x = 240, and the y values given in InitializeComponent
            // space them 29 px apart.
            b.SetBounds(240, y, 90, 25);
            b.Click += click;
            this.Controls.Add(b);
            return b;
        }

        private DateTimePicker crearFecha(string etiqueta, int y)
        {
            Label l = new Label();
            l.Text = etiqueta;
            l.SetBounds(12, y + 3, 50, 20);
            DateTimePicker d = new DateTimePicker();
            d.Format = DateTimePickerFormat.Custom;
            // FormatoFecha is virtual and is read while the base constructor is still running, so
            // an override runs before the subclass constructor body and must not rely on the
            // subclass's own fields.
            d.CustomFormat = this.FormatoFecha;
            d.SetBounds(65, y, 160, 20);
            this.Controls.Add(l);
            this.Controls.Add(d);
            return d;
        }

        /// <summary>
        /// The Disposed handler unsubscribes so the device no longer calls back into a disposed
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = this.Titulo;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(342, 160);
            this.dtpDesde = this.crearFecha("Desde:", 12);
            this.dtpHasta = this.crearFecha("Hasta:", 41);
            this.botonAceptar = this.crearBoton("Aceptar", 10, this.botonAceptar_Click);
            this.botonPendientes = this.crearBoton("Pendientes", 39, this.botonPendientes_Click);
            this.botonTodo = this.crearBoton("Todo", 68, this.botonTodo_Click);
            this.botonCancelar = this.crearBoton("Cancelar", 97, this.botonCancelar_Click);
            this.lblEstado = new Label();
            this.lblEstado.SetBounds(12, 105, 220, 20);
            this.barraProgreso = new ProgressBar();
            this.barraProgreso.SetBounds(12, 130, 318, 18);
            this.Controls.Add(this.lblEstado);
            this.Controls.Add(this.barraProgreso);
            this.AcceptButton = this.botonAceptar;
            this.Load += new EventHandler(this.UIHistDiariosVer02_Load);
            this.FormClosing += new FormClosingEventHandler(this.UIHistDiariosVer02_FormClosing);
            this.Disposed += delegate { this.suscribir(false); };
            this.ResumeLayout(false);
        }
    }
}
