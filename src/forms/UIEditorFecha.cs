/*
 * Dialog that edits a date or a time with one DateTimePicker, chosen by esFecha. Aceptar carries
 * DialogResult OK, so it closes the form without a handler. ValorModificado returns the picker's
 * whole DateTime, so in time mode it also carries a date part.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Editor de la fecha (esFecha = true) o de la hora (esFecha = false) de la correctora.
    /// </summary>
    public class UIEditorFecha : Form
    {
        private DateTimePicker selectorFecha;
        private Button botonAceptar;
        private Button botonCancelar;

        public UIEditorFecha(DateTime valor, bool esFecha)
        {
            InitializeComponent();
            this.Text = esFecha ? "Fecha correctora" : "Hora correctora";
            this.selectorFecha.Format = DateTimePickerFormat.Custom;
            this.selectorFecha.CustomFormat = esFecha ? "dd/MM/yyyy" : "HH:mm:ss";
            this.selectorFecha.ShowUpDown = !esFecha;
            // Assigning a value outside MinDate..MaxDate makes DateTimePicker throw. Such a value
            // is skipped, and the picker keeps its default, the current date and time.
            if (valor >= this.selectorFecha.MinDate && valor <= this.selectorFecha.MaxDate)
                this.selectorFecha.Value = valor;
        }

        public bool CambiosAceptados
        {
            get { return this.DialogResult == DialogResult.OK; }
        }

        public DateTime ValorModificado
        {
            get { return this.selectorFecha.Value; }
        }

        private void InitializeComponent()
        {
            this.selectorFecha = new DateTimePicker();
            this.botonAceptar = new Button();
            this.botonCancelar = new Button();
            this.SuspendLayout();
            this.selectorFecha.Location = new Point(12, 12);
            this.selectorFecha.Name = "selectorFecha";
            this.selectorFecha.Size = new Size(150, 20);
            this.selectorFecha.TabIndex = 0;
            this.botonAceptar.Location = new Point(12, 44);
            this.botonAceptar.Name = "botonAceptar";
            this.botonAceptar.Size = new Size(75, 23);
            this.botonAceptar.TabIndex = 1;
            this.botonAceptar.Text = "Aceptar";
            this.botonAceptar.DialogResult = DialogResult.OK;
            this.botonCancelar.DialogResult = DialogResult.Cancel;
            this.botonCancelar.Location = new Point(93, 44);
            this.botonCancelar.Name = "botonCancelar";
            this.botonCancelar.Size = new Size(75, 23);
            this.botonCancelar.TabIndex = 2;
            this.botonCancelar.Text = "Cancelar";
            this.AcceptButton = this.botonAceptar;
            this.CancelButton = this.botonCancelar;
            this.ClientSize = new Size(180, 79);
            this.Controls.AddRange(new Control[] { this.selectorFecha, this.botonAceptar, this.botonCancelar });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIEditorFecha";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
