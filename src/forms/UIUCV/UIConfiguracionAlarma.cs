/*
 * Grid dialog that edits alarm limits for one of two models. ConfiguracionAlarma gets six columns,
 * including a DO activation combo and an NA/NC selector on the DI row. ConfigAlarmas gets five
 * columns with only minimum and maximum editable. Every cell's value is copied to its Tag once its
 * row is set up. On Aceptar, all numbers are validated first, and then only cells whose text
 * differs from the Tag are written back to the model. HuboCambios reports whether any cell
 * changed. Cancelar closes through its DialogResult without touching the model.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelUCV.Alarmas;

namespace Correctoras.src.forms.UIUCV
{
    /// <summary>
    /// Edición de la configuración de alarmas (una fila por magnitud): mínimo, máximo,
    /// unidad (NA/NC en la entrada DI) y activación de la salida DO. El estado es de solo
    /// lectura. Al aceptar deja los cambios en la variable; se envían con "Enviar" (fn 67).
    /// Con ConfigAlarmas (UCV-117 1.03/1.05, CFI-117) sólo se editan mínimo y máximo.
    /// </summary>
    public class UIConfiguracionAlarma : Form
    {
        /// <summary>
        /// These indices must follow the order in which InitializeComponent adds the columns.
        /// colActivacionDO exists only when a ConfiguracionAlarma is being edited.
        /// </summary>
        private const int colMagnitud = 0, colMinimo = 1, colMaximo = 2, colEstado = 3, colUnidad = 4, colActivacionDO = 5;

        private ConfiguracionAlarma configuracion;
        private ConfigAlarmas alarmas;
        private bool huboCambios;

        private System.ComponentModel.IContainer components = null;
        private DataGridView gridAlarmas;
        private Button btnAceptar;
        private Button btnCancelar;

        public UIConfiguracionAlarma(ConfiguracionAlarma cfg)
        {
            // configuracion must be assigned before InitializeComponent, which checks it to decide
            // whether to add the DO column and its choices.
            configuracion = cfg;
            huboCambios = false;
            InitializeComponent();
            cargarFilas();
        }

        public UIConfiguracionAlarma(ConfigAlarmas cfg)
        {
            // configuracion stays null here, so the grid gets no DO column and each row has five
            // cells.
            alarmas = cfg;
            InitializeComponent();
            for (int i = 0; i < cfg.Items.Count; i++)
            {
                // Rows.Add returns the new row's index, which is used to fetch the row.
                DataGridViewRow row = gridAlarmas.Rows[gridAlarmas.Rows.Add(cfg.magnitud(i), cfg.minimo(i).ToString(CultureInfo.CurrentCulture),
                    cfg.maximo(i).ToString(CultureInfo.CurrentCulture), cfg.estado(i), cfg.unidad(i))];
                row.Cells[colUnidad].ReadOnly = true;
                foreach (DataGridViewCell celda in row.Cells)
                    celda.Tag = celda.Value;
            }
        }

        public bool HuboCambios
        {
            get { return huboCambios; }
        }

        private void cargarFilas()
        {
            for (int i = 0; i < configuracion.Items.Count; i++)
            {
                // The row index is cast to MagnitudAlarma, so Items must be in the same order as
                // the enum values, starting at 0.
                MagnitudAlarma m = (MagnitudAlarma)i;
                // Limits are shown in the current culture and may therefore contain a decimal
                // comma, which leerNumero accepts.
                int fila = gridAlarmas.Rows.Add(configuracion.Magnitud(m),
                    configuracion.Minimo(m).ToString(CultureInfo.CurrentCulture),
                    configuracion.Maximo(m).ToString(CultureInfo.CurrentCulture),
                    configuracion.Estado(m), configuracion.ObtenerUnidad(m), configuracion.ActivacionDO(m));
                DataGridViewRow row = gridAlarmas.Rows[fila];
                if (m == MagnitudAlarma.EntradaDI)
                {
                    // La entrada DI no tiene límites: su "unidad" es el estado NA/NC del contacto
                    row.Cells[colMinimo].ReadOnly = true;
                    row.Cells[colMaximo].ReadOnly = true;
                    DataGridViewComboBoxCell unidadDI = new DataGridViewComboBoxCell();
                    unidadDI.Items.AddRange(configuracion.EnumeracionPosiblesUnidadDI.ToArray());
                    row.Cells[colUnidad] = unidadDI;
                    if (row.Cells.Count > gridAlarmas.Columns.Count)
                        row.Cells.RemoveAt(colUnidad + 1); // Mono inserta la celda en vez de reemplazarla
                    unidadDI.Value = configuracion.ObtenerUnidad(m);
                }
                else
                {
                    // Outside the DI row the unit is for display only, so a unit change can only
                    // come from the DI combo.
                    row.Cells[colUnidad].ReadOnly = true;
                }
                // The snapshot is taken after every cell, including the replaced DI combo, is set
                // up, so editada later detects only the user's edits.
                foreach (DataGridViewCell celda in row.Cells)
                    celda.Tag = celda.Value;
            }
        }

        private static bool leerNumero(object valor, out float numero)
        {
            // Trims the text, replaces a comma with a point and parses with the invariant culture,
            // so " 12,5 " becomes "12.5" and then 12.5f.
            string texto = Convert.ToString(valor).Trim().Replace(',', '.');
            return float.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out numero);
        }

        /// <summary>
        /// Indica si el usuario cambió el texto de la celda (el texto original queda en Tag)
        /// </summary>
        private static bool editada(DataGridViewCell celda)
        {
            // Values are compared as text, and a null value compares equal to an empty string.
            return Convert.ToString(celda.Value) != Convert.ToString(celda.Tag);
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so that its typed text is in Value before it is read.
            gridAlarmas.EndEdit();
            float[] minimos = new float[gridAlarmas.Rows.Count];
            float[] maximos = new float[gridAlarmas.Rows.Count];
            // Every row is checked before anything is written, so one invalid number leaves the
            // model unchanged. Read-only DI limits must also parse, since they hold the loaded
            // text.
            for (int i = 0; i < gridAlarmas.Rows.Count; i++)
            {
                DataGridViewRow row = gridAlarmas.Rows[i];
                // If the minimum fails to parse, the maximum is not read. Focus goes to the
                // minimum cell even when only the maximum is wrong.
                if (!leerNumero(row.Cells[colMinimo].Value, out minimos[i]) || !leerNumero(row.Cells[colMaximo].Value, out maximos[i]))
                {
                    MessageBox.Show("Valor numérico inválido en " + row.Cells[colMagnitud].Value + ".", "Configuración de alarmas",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    gridAlarmas.CurrentCell = row.Cells[colMinimo];
                    return;
                }
            }

            for (int i = 0; i < gridAlarmas.Rows.Count; i++)
            {
                MagnitudAlarma m = (MagnitudAlarma)i;
                DataGridViewRow row = gridAlarmas.Rows[i];
                foreach (DataGridViewCell celda in row.Cells)
                    huboCambios |= editada(celda);
                // ConfigAlarmas is written by row index and only for minimum and maximum; the rest
                // of the loop is skipped.
                if (alarmas != null)
                {
                    if (editada(row.Cells[colMinimo]))
                        alarmas.cambiarMinimo(i, minimos[i]);
                    if (editada(row.Cells[colMaximo]))
                        alarmas.cambiarMaximo(i, maximos[i]);
                    continue;
                }
                if (editada(row.Cells[colMinimo]))
                    configuracion.CambiarMinimo(m, minimos[i]);
                if (editada(row.Cells[colMaximo]))
                    configuracion.CambiarMaximo(m, maximos[i]);
                if (editada(row.Cells[colUnidad]))
                    configuracion.CambiarUnidad(m, Convert.ToString(row.Cells[colUnidad].Value));
                if (editada(row.Cells[colActivacionDO]))
                    configuracion.CambiarActivacionDO(m, Convert.ToString(row.Cells[colActivacionDO].Value));
            }

            // Setting DialogResult to OK tells the caller the edits were applied to the model.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The DO column is added only when configuracion is set. EditOnEnter opens the editor as
        /// soon as a cell gets focus, which lets the combos drop down at once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridAlarmas = new DataGridView();
            this.btnAceptar = new Button();
            this.btnCancelar = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridAlarmas)).BeginInit();
            this.SuspendLayout();

            DataGridViewComboBoxColumn columnaDO = new DataGridViewComboBoxColumn();
            columnaDO.HeaderText = "Activación DO";
            if (configuracion != null)
                columnaDO.Items.AddRange(configuracion.EnumeracionPosiblesActivacionDO.ToArray());
            columnaDO.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            this.gridAlarmas.Columns.Add("Magnitud", "Magnitud");
            this.gridAlarmas.Columns.Add("Minimo", "Mínimo");
            this.gridAlarmas.Columns.Add("Maximo", "Máximo");
            this.gridAlarmas.Columns.Add("Estado", "Estado");
            this.gridAlarmas.Columns.Add("Unidad", "Unidad");
            if (configuracion != null)
                this.gridAlarmas.Columns.Add(columnaDO);
            this.gridAlarmas.Columns[colMagnitud].ReadOnly = true;
            this.gridAlarmas.Columns[colEstado].ReadOnly = true;
            this.gridAlarmas.Columns[colEstado].Width = 200;
            this.gridAlarmas.Location = new Point(12, 12);
            this.gridAlarmas.Size = new Size(760, 240);
            this.gridAlarmas.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridAlarmas.Name = "gridAlarmas";
            this.gridAlarmas.AllowUserToAddRows = false;
            this.gridAlarmas.AllowUserToDeleteRows = false;
            this.gridAlarmas.AllowUserToResizeRows = false;
            this.gridAlarmas.RowHeadersVisible = false;
            this.gridAlarmas.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.gridAlarmas.EditMode = DataGridViewEditMode.EditOnEnter;

            this.btnAceptar.Location = new Point(616, 262);
            this.btnAceptar.Size = new Size(75, 25);
            this.btnAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);

            this.btnCancelar.Location = new Point(697, 262);
            this.btnCancelar.Size = new Size(75, 25);
            this.btnCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.DialogResult = DialogResult.Cancel;

            this.ClientSize = new Size(784, 299);
            this.Controls.Add(this.gridAlarmas);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.AcceptButton = this.btnAceptar;
            this.CancelButton = this.btnCancelar;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "UIConfiguracionAlarma";
            this.Text = "Configuración de alarmas";
            ((System.ComponentModel.ISupportInitialize)(this.gridAlarmas)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
