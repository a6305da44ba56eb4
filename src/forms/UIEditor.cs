/*
 * Modal dialog that edits one VariableSimple, either with a drop-down of its ValoresPosibles or
 * with a free text box. The constructor fills the visible control from v.Dato. On Aceptar the
 * choice is checked and kept as text in ValorModificado, and DialogResult OK is set, which
 * CambiosAceptados reports. The caller reads ValorModificado and VariableSimple after the dialog
 * closes, since the form itself does not assign v.Dato.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Editor genérico del valor de una variable simple: lista de valores posibles o texto con validación de tipo y rango.
    /// </summary>
    public class UIEditor : Form
    {
        private VariableSimple variable;
        private string valorModificado;
        /// <summary>
        /// Raw possible values, kept at the same index as the interpreted texts in
        /// comboValor.Items.
        /// </summary>
        private List<object> valores;

        private Label labelDescripcion;
        private Label labelUnidad;
        private TextBox textValor;
        private ComboBox comboValor;
        private Button botonAceptar;
        private Button botonCancelar;

        public UIEditor(VariableSimple v)
        {
            this.variable = v;
            this.valorModificado = null;
            this.valores = new List<object>();
            InitializeComponent();

            this.Text = v.Grupo.Nombre;
            // Falls back to Nombre when Descripcion is null or empty.
            this.labelDescripcion.Text = (v.Descripcion != null && v.Descripcion.Length > 0) ? v.Descripcion : v.Nombre;
            this.labelUnidad.Text = v.Unidad;
            bool conLista = v.TengoValoresPosibles;
            this.comboValor.Visible = conLista;
            this.textValor.Visible = !conLista;
            if (conLista)
            {
                foreach (object valor in v.ValoresPosibles)
                {
                    this.valores.Add(valor);
                    this.comboValor.Items.Add(v.interpretar(valor));
                    // If no value equals Dato, SelectedIndex stays -1 and Aceptar does nothing
                    // until one is chosen. With repeated matches, the last one stays selected.
                    if (valor.Equals(v.Dato))
                        this.comboValor.SelectedIndex = this.comboValor.Items.Count - 1;
                }
            }
            else
            {
                int largo = Utilidades.maximaLongitud(v);
                // The length limit is applied only to string data. A length of 0 or less keeps the
                // TextBox default.
                if (largo > 0 && v.Dato is string)
                    this.textValor.MaxLength = largo;
                // A null Dato shows an empty box.
                this.textValor.Text = (v.Dato == null) ? "" : v.interpretar(v.Dato);
            }
        }

        public bool CambiosAceptados
        {
            get { return this.DialogResult == DialogResult.OK; }
        }

        /// <summary>
        /// Valor elegido, como texto convertible con Utilidades.convertirAObjecto al tipo del dato.
        /// </summary>
        public string ValorModificado
        {
            get { return valorModificado; }
        }

        public VariableSimple VariableSimple
        {
            get { return variable; }
        }

        private void botonAceptar_Click(object sender, EventArgs e)
        {
            string valor;
            if (this.comboValor.Visible)
            {
                if (this.comboValor.SelectedIndex < 0) return;
                // The invariant culture keeps the text convertible back, e.g. 1.5 becomes "1.5"
                // and not "1,5".
                valor = Convert.ToString(this.valores[this.comboValor.SelectedIndex], System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                valor = this.textValor.Text.Trim();
                // Strings are only padded, not checked. For example, "AB" with a maximum length of
                // 8 becomes "AB" followed by six spaces.
                if (this.variable.Dato is string)
                    valor = valor.PadRight(Utilidades.maximaLongitud(this.variable)); // los textos del equipo tienen largo fijo
                else if (this.variable.Dato != null)
                {
                    // Only non-string data with a Dato are converted. The converted object is used
                    // only for checking, and the stored value stays the trimmed text. When Dato is
                    // null, the text passes through unchecked.
                    object convertido;
                    try
                    {
                        convertido = Utilidades.convertirAObjecto(valor, this.variable.Dato.GetType());
                    }
                    catch (Exception)
                    {
                        // A failed conversion keeps the dialog open so the value can be corrected.
                        MessageBox.Show("El valor ingresado no es válido.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // The range is tested on the converted value's ToString(), and only for
                    // variables whose DatoLimitado is true.
                    if (this.variable.DatoLimitado && !this.variable.valorEnRango(convertido.ToString()))
                    {
                        Utilidades.MostrarErrorRango(this.variable);
                        return;
                    }
                }
            }
            this.valorModificado = valor;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelDescripcion = new Label();
            this.labelUnidad = new Label();
            this.textValor = new TextBox();
            this.comboValor = new ComboBox();
            this.botonAceptar = new Button();
            this.botonCancelar = new Button();
            this.SuspendLayout();
            this.labelDescripcion.AutoSize = true;
            this.labelDescripcion.Location = new Point(12, 12);
            this.labelDescripcion.Name = "labelDescripcion";
            this.textValor.Location = new Point(12, 34);
            this.textValor.Name = "textValor";
            this.textValor.Size = new Size(200, 20);
            this.textValor.TabIndex = 0;
            this.comboValor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboValor.Location = new Point(12, 34);
            this.comboValor.Name = "comboValor";
            this.comboValor.Size = new Size(200, 21);
            this.comboValor.TabIndex = 0;
            this.labelUnidad.AutoSize = true;
            this.labelUnidad.Location = new Point(218, 37);
            this.labelUnidad.Name = "labelUnidad";
            this.botonAceptar.Location = new Point(84, 68);
            this.botonAceptar.Name = "botonAceptar";
            this.botonAceptar.Size = new Size(75, 23);
            this.botonAceptar.TabIndex = 1;
            this.botonAceptar.Text = "Aceptar";
            this.botonAceptar.Click += new EventHandler(this.botonAceptar_Click);
            this.botonCancelar.DialogResult = DialogResult.Cancel;
            this.botonCancelar.Location = new Point(165, 68);
            this.botonCancelar.Name = "botonCancelar";
            this.botonCancelar.Size = new Size(75, 23);
            this.botonCancelar.TabIndex = 2;
            this.botonCancelar.Text = "Cancelar";
            this.AcceptButton = this.botonAceptar;
            this.CancelButton = this.botonCancelar;
            this.ClientSize = new Size(260, 103);
            this.Controls.AddRange(new Control[] { this.labelDescripcion, this.textValor, this.comboValor, this.labelUnidad, this.botonAceptar, this.botonCancelar });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
