/*
 * Modal dialog that shows a name label above a whole-number box and returns through its OK and
 * Cancel buttons. The caller reads CambiosAceptados to see whether OK was pressed, then
 * ValorModificado for the value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Editor del valor de un totalizador (contador sin signo de 32 bits).
    /// </summary>
    public class UIEditorTotalizado : Form
    {
        private Label labelNombre;
        private NumericUpDown numeroValor;
        private Button botonAceptar;
        private Button botonCancelar;

        public UIEditorTotalizado(uint valor, string nombre)
        {
            InitializeComponent();
            this.labelNombre.Text = nombre;
            // This runs after InitializeComponent because Value must fall inside the box's range.
            // The Maximum is set there to uint.MaxValue, and the default Minimum of 0 covers the
            // low end, so every uint fits.
            this.numeroValor.Value = valor;
        }

        public bool CambiosAceptados
        {
            get { return this.DialogResult == DialogResult.OK; }
        }

        public uint ValorModificado
        {
            get { return (uint)this.numeroValor.Value; }
        }

        private void InitializeComponent()
        {
            this.labelNombre = new Label();
            this.numeroValor = new NumericUpDown();
            this.botonAceptar = new Button();
            this.botonCancelar = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numeroValor)).BeginInit();
            this.SuspendLayout();
            this.labelNombre.AutoSize = true;
            this.labelNombre.Location = new Point(12, 12);
            this.labelNombre.Name = "labelNombre";
            this.numeroValor.Location = new Point(12, 34);
            this.numeroValor.Maximum = uint.MaxValue;
            this.numeroValor.Name = "numeroValor";
            this.numeroValor.Size = new Size(156, 20);
            this.numeroValor.TabIndex = 0;
            this.numeroValor.ThousandsSeparator = true;
            this.botonAceptar.Location = new Point(12, 66);
            this.botonAceptar.Name = "botonAceptar";
            this.botonAceptar.Size = new Size(75, 23);
            this.botonAceptar.TabIndex = 1;
            this.botonAceptar.Text = "Aceptar";
            this.botonAceptar.DialogResult = DialogResult.OK;
            this.botonCancelar.DialogResult = DialogResult.Cancel;
            this.botonCancelar.Location = new Point(93, 66);
            this.botonCancelar.Name = "botonCancelar";
            this.botonCancelar.Size = new Size(75, 23);
            this.botonCancelar.TabIndex = 2;
            this.botonCancelar.Text = "Cancelar";
            this.AcceptButton = this.botonAceptar;
            this.CancelButton = this.botonCancelar;
            this.ClientSize = new Size(180, 101);
            this.Controls.AddRange(new Control[] { this.labelNombre, this.numeroValor, this.botonAceptar, this.botonCancelar });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIEditorTotalizado";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Totalizado";
            ((System.ComponentModel.ISupportInitialize)(this.numeroValor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
