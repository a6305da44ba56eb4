/*
 * Dialog where a password is typed twice with a maximum length. It closes with OK only when both
 * entries match and are not empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Editor de contraseña: se escribe dos veces, con un largo máximo.
    /// </summary>
    public class UIEditorPassword : Form
    {
        private Label labelNueva;
        private Label labelConfirmar;
        private TextBox textNueva;
        private TextBox textConfirmar;
        private Button botonAceptar;
        private Button botonCancelar;

        public UIEditorPassword(string actual, int longitud)
        {
            InitializeComponent();
            // MaxLength limits only typing, so an initial value longer than longitud is still
            // shown in full.
            this.textNueva.MaxLength = longitud;
            this.textConfirmar.MaxLength = longitud;
            this.textNueva.Text = actual;
            this.textConfirmar.Text = actual;
        }

        public bool CambiosAceptados
        {
            get { return this.DialogResult == DialogResult.OK; }
        }

        public string ValorModificado
        {
            // Returns the text even after Cancel, so check CambiosAceptados first.
            get { return this.textNueva.Text; }
        }

        private void botonAceptar_Click(object sender, EventArgs e)
        {
            // An empty password and a mismatch give the same message, and the dialog stays open.
            if (this.textNueva.Text.Length == 0 || !this.textNueva.Text.Equals(this.textConfirmar.Text))
            {
                MessageBox.Show("Las contraseñas no coinciden.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelNueva = new Label();
            this.labelConfirmar = new Label();
            this.textNueva = new TextBox();
            this.textConfirmar = new TextBox();
            this.botonAceptar = new Button();
            this.botonCancelar = new Button();
            this.SuspendLayout();
            this.labelNueva.AutoSize = true;
            this.labelNueva.Location = new Point(12, 15);
            this.labelNueva.Text = "Contraseña:";
            this.labelConfirmar.AutoSize = true;
            this.labelConfirmar.Location = new Point(12, 41);
            this.labelConfirmar.Text = "Confirmar:";
            this.textNueva.Location = new Point(90, 12);
            this.textNueva.Name = "textNueva";
            this.textNueva.PasswordChar = '*';
            this.textNueva.Size = new Size(120, 20);
            this.textNueva.TabIndex = 0;
            this.textConfirmar.Location = new Point(90, 38);
            this.textConfirmar.Name = "textConfirmar";
            this.textConfirmar.PasswordChar = '*';
            this.textConfirmar.Size = new Size(120, 20);
            this.textConfirmar.TabIndex = 1;
            this.botonAceptar.Location = new Point(54, 70);
            this.botonAceptar.Name = "botonAceptar";
            this.botonAceptar.Size = new Size(75, 23);
            this.botonAceptar.TabIndex = 2;
            this.botonAceptar.Text = "Aceptar";
            this.botonAceptar.Click += new EventHandler(this.botonAceptar_Click);
            this.botonCancelar.DialogResult = DialogResult.Cancel;
            this.botonCancelar.Location = new Point(135, 70);
            this.botonCancelar.Name = "botonCancelar";
            this.botonCancelar.Size = new Size(75, 23);
            this.botonCancelar.TabIndex = 3;
            this.botonCancelar.Text = "Cancelar";
            this.AcceptButton = this.botonAceptar;
            this.CancelButton = this.botonCancelar;
            this.ClientSize = new Size(224, 105);
            this.Controls.AddRange(new Control[] { this.labelNueva, this.textNueva, this.labelConfirmar, this.textConfirmar, this.botonAceptar, this.botonCancelar });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIEditorPassword";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Contraseña";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
