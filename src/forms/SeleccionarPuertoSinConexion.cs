/*
 * Collects the device and firmware pair, the serial port, the password and the offline choice
 * before a session starts. Device names map to their firmware lists in a dictionary that mirrors
 * the device combo; choosing a device refills the firmware combo, and the preferred defaults are
 * reapplied each time a pair or a default changes. Connecting checks the required fields, sets
 * Result to Accept, hides the form and raises onConectar; closing sets Cancel and either raises
 * onCerrar or closes the form itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Ventana inicial: equipo y firmware, puerto serie, contraseña o trabajo sin conexión.
    /// Al conectar se oculta y avisa con onConectar; quien la usa la vuelve a mostrar al terminar.
    /// </summary>
    public class SeleccionarPuertoSinConexion : Form
    {
        public enum ResultType { Accept, Cancel }

        public delegate void Conectar(object sender);
        public delegate void Cerrar(object sender);

        #region manejadores de eventos publicos
        public event Conectar onConectar;
        public event Cerrar onCerrar;
        #endregion

        #region variables de Miembro
        private ComboBox cmbEquipo, cmbFirmware, cmbPuerto;
        private TextBox txtPassword;
        private CheckBox chkSinConexion;
        private Button btnConectar, btnCerrar;

        /// <summary>
        /// Each key is also an item of cmbEquipo, added in the same order; each list holds a
        /// device's firmwares with no duplicates.
        /// </summary>
        private Dictionary<string, List<string>> firmwares = new Dictionary<string, List<string>>();
        private string equipoDefault, firmwareDefault;
        #endregion

        #region Constructores
        public SeleccionarPuertoSinConexion()
        {
            // Result starts as Cancel, so closing the form any way other than Conectar leaves it
            // at Cancel.
            this.Result = ResultType.Cancel;
            this.InitializeComponent();
            // The port combo is editable, so Puerto reads its text and also accepts a name that is
            // not in this list.
            this.cmbPuerto.Items.AddRange(Utilidades.puertosSeries());
            if (this.cmbPuerto.Items.Count > 0)
                this.cmbPuerto.SelectedIndex = 0;
        }
        #endregion

        #region Propiedades
        public ResultType Result { get; private set; }

        public string EquipoSeleccionado
        {
            get { return Convert.ToString(this.cmbEquipo.SelectedItem); }
        }

        public string FirmwareSeleccionado
        {
            get { return Convert.ToString(this.cmbFirmware.SelectedItem); }
        }

        public string Puerto
        {
            get { return this.cmbPuerto.Text.Trim(); }
        }

        public string Password
        {
            get { return this.txtPassword.Text; }
        }

        public bool TrabajarSinConexion
        {
            get { return this.chkSinConexion.Checked; }
        }

        public string EquipoDefault
        {
            get { return this.equipoDefault; }
            // Reapplying the selection at once means the default takes effect whether it is set
            // before or after the agregarEquipo calls, since agregarEquipo also calls
            // seleccionarDefault.
            set { this.equipoDefault = value; this.seleccionarDefault(); }
        }

        public string FirmwareDefault
        {
            get { return this.firmwareDefault; }
            set { this.firmwareDefault = value; this.seleccionarDefault(); }
        }
        #endregion

        #region Métodos Públicos
        /// <summary>
        /// Agrega un par equipo / firmware a los que se pueden elegir.
        /// </summary>
        public void agregarEquipo(string equipo, string firmware)
        {
            if (!this.firmwares.ContainsKey(equipo))
            {
                this.firmwares.Add(equipo, new List<string>());
                this.cmbEquipo.Items.Add(equipo);
            }
            if (!this.firmwares[equipo].Contains(firmware))
                this.firmwares[equipo].Add(firmware);
            // The first pair added selects index 0, which raises SelectedIndexChanged and loads
            // the firmwares; later calls reload them directly because the selected device's list
            // may have just grown.
            if (this.cmbEquipo.SelectedIndex < 0)
                this.cmbEquipo.SelectedIndex = 0;
            else
                this.cargarFirmwares();
            this.seleccionarDefault();
        }
        #endregion

        #region Métodos privados
        private void seleccionarDefault()
        {
            // Selecting the default device raises SelectedIndexChanged, which reloads the firmware
            // combo before the firmware default is looked up in it.
            if (this.equipoDefault != null && this.firmwares.ContainsKey(this.equipoDefault))
                this.cmbEquipo.SelectedItem = this.equipoDefault;
            if (this.firmwareDefault != null && this.cmbFirmware.Items.Contains(this.firmwareDefault))
                this.cmbFirmware.SelectedItem = this.firmwareDefault;
        }

        private void cargarFirmwares()
        {
            // A firmware that the new device also has stays selected; otherwise the last one is
            // chosen. For example, switching to a device with "1.02" and "1.03" when neither was
            // selected picks "1.03".
            object actual = this.cmbFirmware.SelectedItem;
            this.cmbFirmware.Items.Clear();
            List<string> lista;
            if (this.firmwares.TryGetValue(this.EquipoSeleccionado, out lista))
                this.cmbFirmware.Items.AddRange(lista.ToArray());
            if (actual != null && this.cmbFirmware.Items.Contains(actual))
                this.cmbFirmware.SelectedItem = actual;
            else if (this.cmbFirmware.Items.Count > 0)
                this.cmbFirmware.SelectedIndex = this.cmbFirmware.Items.Count - 1;
        }

        private void sincronizarControles()
        {
            // Offline work disables the port and password fields, but their values stay readable
            // through Puerto and Password.
            this.cmbPuerto.Enabled = !this.TrabajarSinConexion;
            this.txtPassword.Enabled = !this.TrabajarSinConexion;
        }

        private void btnConectar_Click(object sender, EventArgs e)
        {
            if (this.cmbEquipo.SelectedIndex < 0 || this.cmbFirmware.SelectedIndex < 0)
            {
                MessageBox.Show("Elija el equipo y su firmware.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The port is only required when working online; the device and firmware are always
            // required.
            if (!this.TrabajarSinConexion && this.Puerto.Length == 0)
            {
                MessageBox.Show("Indique el puerto serie.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Result = ResultType.Accept;
            // The form is hidden, not closed, so the caller that handles onConectar can show it
            // again when the session ends.
            this.Visible = false;
            if (this.onConectar != null)
                this.onConectar(this);
        }

        private void btnCerrar_Click(object sender, EventArgs e)
        {
            this.Result = ResultType.Cancel;
            // With no onCerrar subscriber the form closes itself.
            if (this.onCerrar != null)
                this.onCerrar(this);
            else
                this.Close();
        }

        private void etiqueta(string texto, int y)
        {
            Label l = new Label();
            l.Text = texto;
            l.AutoSize = true;
            // The +3 offset lowers each label so it lines up with the control placed at the same
            // y.
            l.Location = new Point(12, y + 3);
            this.Controls.Add(l);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.etiqueta("Equipo:", 12);
            this.etiqueta("Firmware:", 40);
            this.etiqueta("Puerto:", 68);
            this.etiqueta("Contraseña:", 96);

            this.cmbEquipo = new ComboBox();
            this.cmbEquipo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEquipo.SetBounds(95, 12, 170, 21);
            this.cmbEquipo.SelectedIndexChanged += (s, e) => this.cargarFirmwares();

            this.cmbFirmware = new ComboBox();
            this.cmbFirmware.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFirmware.SetBounds(95, 40, 170, 21);

            this.cmbPuerto = new ComboBox();
            this.cmbPuerto.DropDownStyle = ComboBoxStyle.DropDown;
            this.cmbPuerto.SetBounds(95, 68, 170, 21);

            this.txtPassword = new TextBox();
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.SetBounds(95, 96, 170, 20);

            this.chkSinConexion = new CheckBox();
            this.chkSinConexion.Text = "Trabajar sin conexión";
            this.chkSinConexion.AutoSize = true;
            this.chkSinConexion.Location = new Point(95, 126);
            this.chkSinConexion.CheckedChanged += (s, e) => this.sincronizarControles();

            this.btnConectar = new Button();
            this.btnConectar.Text = "Conectar";
            this.btnConectar.SetBounds(95, 158, 80, 25);
            this.btnConectar.Click += new EventHandler(btnConectar_Click);

            this.btnCerrar = new Button();
            this.btnCerrar.Text = "Cerrar";
            this.btnCerrar.SetBounds(185, 158, 80, 25);
            this.btnCerrar.Click += new EventHandler(btnCerrar_Click);

            this.Controls.AddRange(new Control[] { this.cmbEquipo, this.cmbFirmware, this.cmbPuerto, this.txtPassword,
                this.chkSinConexion, this.btnConectar, this.btnCerrar });
            this.AcceptButton = this.btnConectar;
            this.CancelButton = this.btnCerrar;
            this.ClientSize = new Size(280, 195);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Seleccionar puerto";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
