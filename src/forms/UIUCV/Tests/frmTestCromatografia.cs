/*
 * Window that starts and stops a repeating test built from the given device and displays the
 * test's counters and the errors it reports. The test's two events are moved onto the UI thread
 * with BeginInvoke through enInterfaz, and they refresh the labels by reading the counters from
 * the test. The ejecutando flag decides which of the two buttons is enabled. Stopping runs
 * test.Detener on a thread-pool thread, and closing the window also starts a stop.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Correctoras.src.core.ModelUCV;

namespace Correctoras.src.forms.UIUCV.Tests
{
    /// <summary>
    /// Test de cromatografía: escribe una y otra vez una composición fija (fn 4), la relee (fn 5)
    /// y muestra la cantidad de envíos y los errores (UCV_117_Ver02.TestCromatografia).
    /// </summary>
    public class frmTestCromatografia : Form
    {
        private UCV_117_Ver02 correctora;
        private UCV_117_Ver02.TestCromatografia test;
        private bool ejecutando;

        private System.ComponentModel.IContainer components = null;
        private Button btnIniciar;
        private Button btnDetener;
        private Label lblTotalEnvios;
        private Label lblEnviosValidos;
        private Label lblErroresEnvio;
        private TextBox txtErrores;

        public frmTestCromatografia(UCV_117_Ver02 c)
        {
            correctora = c;
            test = new UCV_117_Ver02.TestCromatografia(c);
            // Handlers are attached before the controls exist. mostrarContadores then runs after
            // InitializeComponent, because it writes to the labels and buttons.
            test.EnvioTerminado += new UCV_117_Ver02.TestCromatografia.EnvioTerminadoDelegate(envioTerminado);
            test.ErrorEnvio += new UCV_117_Ver02.TestCromatografia.ErrorEnvioDelegate(errorEnvio);
            InitializeComponent();
            mostrarContadores();
        }

        /// <summary>
        /// Los eventos del test llegan desde su hilo: se pasan al de la interfaz sin esperar
        /// (Detener espera a ese hilo); si el formulario ya se cerró se descartan.
        /// </summary>
        private void enInterfaz(MethodInvoker m)
        {
            try
            {
                // BeginInvoke fails without a window handle, so it is skipped in that case. The
                // catch covers the window closing between this check and the call.
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(m);
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void envioTerminado()
        {
            enInterfaz(mostrarContadores);
        }

        private void errorEnvio(string msg)
        {
            enInterfaz(delegate
            {
                // Newlines in the message become spaces, so each error takes one timestamped line.
                txtErrores.AppendText(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + msg.Replace("\n", " ") + Environment.NewLine);
                mostrarContadores();
            });
        }

        private void mostrarContadores()
        {
            lblTotalEnvios.Text = "Total de envíos: " + test.TotalEnvios;
            lblEnviosValidos.Text = "Envíos válidos: " + test.EnviosValidos;
            lblErroresEnvio.Text = "Errores de envío: " + test.ErroresEnvio;
            btnIniciar.Enabled = !ejecutando;
            btnDetener.Enabled = ejecutando;
        }

        private void btnIniciar_Click(object sender, EventArgs e)
        {
            txtErrores.Clear();
            // The flag is set before the refresh, so Iniciar is disabled and Detener enabled.
            ejecutando = true;
            test.Iniciar();
            mostrarContadores();
        }

        private void btnDetener_Click(object sender, EventArgs e)
        {
            detener();
        }

        /// <summary>
        /// Detiene el test sin bloquear la interfaz: el envío en curso puede tardar
        /// más de un minuto en terminar (espera la respuesta de la correctora).
        /// </summary>
        private void detener()
        {
            if (!ejecutando)
                return;
            // Disabling the button at once stops further clicks from queuing more stops while the
            // first one waits.
            btnDetener.Enabled = false;
            btnDetener.Text = "Deteniendo...";
            ThreadPool.QueueUserWorkItem(delegate
            {
                test.Detener();
                // The flag is cleared on the pool thread only after Detener returns. The UI
                // refresh that follows is dropped if the window has already closed.
                ejecutando = false;
                enInterfaz(delegate
                {
                    btnDetener.Text = "Detener";
                    mostrarContadores();
                });
            });
        }

        private void frmTestCromatografia_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is not held back: the stop goes on in the background, and its final UI
            // update is discarded once the form is gone.
            detener();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnIniciar = new Button();
            this.btnDetener = new Button();
            this.lblTotalEnvios = new Label();
            this.lblEnviosValidos = new Label();
            this.lblErroresEnvio = new Label();
            this.txtErrores = new TextBox();
            this.SuspendLayout();

            this.btnIniciar.Location = new Point(12, 12);
            this.btnIniciar.Size = new Size(90, 25);
            this.btnIniciar.Name = "btnIniciar";
            this.btnIniciar.Text = "Iniciar";
            this.btnIniciar.Click += new EventHandler(this.btnIniciar_Click);

            this.btnDetener.Location = new Point(108, 12);
            this.btnDetener.Size = new Size(90, 25);
            this.btnDetener.Name = "btnDetener";
            this.btnDetener.Text = "Detener";
            this.btnDetener.Click += new EventHandler(this.btnDetener_Click);

            this.lblTotalEnvios.Location = new Point(12, 48);
            this.lblTotalEnvios.Size = new Size(140, 20);
            this.lblTotalEnvios.Name = "lblTotalEnvios";

            this.lblEnviosValidos.Location = new Point(158, 48);
            this.lblEnviosValidos.Size = new Size(140, 20);
            this.lblEnviosValidos.Name = "lblEnviosValidos";

            this.lblErroresEnvio.Location = new Point(304, 48);
            this.lblErroresEnvio.Size = new Size(140, 20);
            this.lblErroresEnvio.Name = "lblErroresEnvio";

            this.txtErrores.Location = new Point(12, 74);
            this.txtErrores.Size = new Size(440, 180);
            this.txtErrores.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtErrores.Multiline = true;
            this.txtErrores.ReadOnly = true;
            this.txtErrores.ScrollBars = ScrollBars.Vertical;
            this.txtErrores.Name = "txtErrores";

            this.ClientSize = new Size(464, 266);
            this.Controls.Add(this.btnIniciar);
            this.Controls.Add(this.btnDetener);
            this.Controls.Add(this.lblTotalEnvios);
            this.Controls.Add(this.lblEnviosValidos);
            this.Controls.Add(this.lblErroresEnvio);
            this.Controls.Add(this.txtErrores);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmTestCromatografia";
            this.Text = "Test de cromatografía - " + correctora.Nombre;
            this.FormClosing += new FormClosingEventHandler(this.frmTestCromatografia_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
