/*
 * Dialog shown when a chromatography does not add up to 100 %, offering a forced normalization, a
 * normalization by methane or cancelling the send. The class is abstract: a subclass supplies the
 * two normalization click handlers and the Load and FormClosing handlers. Each normalization
 * button calls the subclass handler first and then normalizacionAceptada, in that order, so OK is
 * set only after the subclass has set cerrarOk.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Opciones de normalización de una cromatografía que no suma 100 %:
    /// forzar la normalización (proporcional), normalizar por metano o cancelar el envío.
    /// Los botones de normalización devuelven DialogResult.OK y Cancelar DialogResult.Cancel.
    /// Cada versión normaliza con sus botones y decide si el formulario puede cerrarse (cerrarOk).
    /// </summary>
    public abstract class UICromaNorm : Form
    {
        /// <summary>
        /// Supplied by the caller and used for the message and for the normalization done by
        /// subclasses.
        /// </summary>
        protected Correctora correctora;
        /// <summary>
        /// Shared with subclasses. Stays false until a handler allows the form to close.
        /// </summary>
        protected bool cerrarOk;

        protected System.ComponentModel.IContainer components = null;
        protected Label lblMensaje;
        protected Button btnForzarNorm;
        protected Button btnNormalMet;
        protected Button btnCancelar;

        public UICromaNorm(Correctora c)
        {
            correctora = c;
            InitializeComponent();
            // Shows the value from noNormalizado() with three decimals in the current culture,
            // e.g. 99.5 appears as "99.500".
            lblMensaje.Text = string.Format("La suma de la cromatografía es {0:0.000} %, distinta de 100 %.\n" +
                "Elija cómo normalizarla antes de enviarla.", correctora.noNormalizado());
        }

        protected abstract void btnForzarNorm_Click(object sender, EventArgs e);

        protected abstract void btnNormalMet_Click(object sender, EventArgs e);

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Set before Close() so that cerrarOk is already true when the subclass's FormClosing
            // handler runs.
            cerrarOk = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Se ejecuta después del botón de normalización: si la normalización cerró
        /// el formulario, el resultado es OK (se asigna después del Close para que
        /// FormClosing no lo cancele antes de que se normalice).
        /// </summary>
        private void normalizacionAceptada(object sender, EventArgs e)
        {
            // If cerrarOk is false, DialogResult is left unchanged and the dialog stays open.
            if (cerrarOk)
                DialogResult = DialogResult.OK;
        }

        protected abstract void UICromaNorm_Load(object sender, EventArgs e);

        protected abstract void UICromaNorm_FormClosing(object sender, FormClosingEventArgs e);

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
            this.lblMensaje = new Label();
            this.btnForzarNorm = new Button();
            this.btnNormalMet = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();

            this.lblMensaje.Location = new Point(12, 12);
            this.lblMensaje.Size = new Size(390, 40);
            this.lblMensaje.Name = "lblMensaje";

            this.btnForzarNorm.Location = new Point(12, 62);
            this.btnForzarNorm.Size = new Size(150, 25);
            this.btnForzarNorm.Name = "btnForzarNorm";
            this.btnForzarNorm.Text = "Forzar normalización";
            this.btnForzarNorm.Click += new EventHandler(this.btnForzarNorm_Click);
            this.btnForzarNorm.Click += new EventHandler(this.normalizacionAceptada);

            this.btnNormalMet.Location = new Point(168, 62);
            this.btnNormalMet.Size = new Size(150, 25);
            this.btnNormalMet.Name = "btnNormalMet";
            this.btnNormalMet.Text = "Normalizar por metano";
            this.btnNormalMet.Click += new EventHandler(this.btnNormalMet_Click);
            this.btnNormalMet.Click += new EventHandler(this.normalizacionAceptada);

            this.btnCancelar.Location = new Point(324, 62);
            this.btnCancelar.Size = new Size(78, 25);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);

            this.ClientSize = new Size(414, 99);
            this.Controls.Add(this.lblMensaje);
            this.Controls.Add(this.btnForzarNorm);
            this.Controls.Add(this.btnNormalMet);
            this.Controls.Add(this.btnCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "UICromaNorm";
            this.Text = "Normalizar cromatografía";
            this.Load += new EventHandler(this.UICromaNorm_Load);
            this.FormClosing += new FormClosingEventHandler(this.UICromaNorm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
