/*
 * Checks the start dialog that collects model, firmware, port, password and the offline choice,
 * the offline UCV-117 2.00 window, and that connecting through Program opens a window that logs in
 * for each listed model. Unnamed controls are reached by type and position through control, so
 * these tests depend on the order of each form's Controls collection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.forms;
using Correctoras.src.forms.UIUCV;
using Xunit;

namespace Correctoras.Tests
{
    public class VentanasTests
    {
        private static T control<T>(Control padre, int orden = 0) where T : Control
        {
            // Takes the orden-th direct child of type T; ElementAt throws when there are fewer.
            return padre.Controls.OfType<T>().ElementAt(orden);
        }

        private static SeleccionarPuertoSinConexion dialogoInicial(string equipo, string firmware, string puerto, string clave, bool sinConexion)
        {
            SeleccionarPuertoSinConexion dialogo = new SeleccionarPuertoSinConexion();
            dialogo.agregarEquipo(equipo, firmware);
            dialogo.EquipoDefault = equipo;
            dialogo.FirmwareDefault = firmware;
            // Combo box 2, the first text box and the first check box hold the port, password and
            // offline flag, as the asserts of the first test confirm.
            control<ComboBox>(dialogo, 2).Text = puerto;
            control<TextBox>(dialogo).Text = clave;
            control<CheckBox>(dialogo).Checked = sinConexion;
            // Show must come before any PerformClick, because Button.PerformClick does nothing on
            // a control that cannot be selected.
            dialogo.Show();
            return dialogo;
        }

        [Fact]
        public void DialogoInicialEntregaLoQueElUsuarioEligio()
        {
            SeleccionarPuertoSinConexion dialogo = new SeleccionarPuertoSinConexion();
            dialogo.agregarEquipo("UCV-117", "1.03");
            dialogo.agregarEquipo("UCV-117", "2.00");
            dialogo.agregarEquipo("CFI-117", "3.1");
            dialogo.EquipoDefault = "UCV-117";
            dialogo.FirmwareDefault = "2.00";
            control<ComboBox>(dialogo, 2).Text = "/dev/ttyUSB3";
            control<TextBox>(dialogo).Text = "clave";
            control<CheckBox>(dialogo).Checked = true;
            object conectado = null;
            dialogo.onConectar += s => conectado = s;
            dialogo.Show();

            // The first Button accepts: it raises onConectar with the dialog and sets Result to
            // Accept.
            control<Button>(dialogo).PerformClick();

            Assert.Same(dialogo, conectado);
            Assert.Equal(SeleccionarPuertoSinConexion.ResultType.Accept, dialogo.Result);
            Assert.Equal("UCV-117", dialogo.EquipoSeleccionado);
            Assert.Equal("2.00", dialogo.FirmwareSeleccionado);
            Assert.Equal("/dev/ttyUSB3", dialogo.Puerto);
            Assert.Equal("clave", dialogo.Password);
            Assert.True(dialogo.TrabajarSinConexion);
            dialogo.Dispose();
        }

        [Fact]
        public void VentanaSinConexionMuestraLaConfiguracionPorDefecto()
        {
            // With true as the third argument and no port or password, presion.Dato is still
            // expected to hold a value that the grid shows.
            using (UIUCV_117_Ver02 ventana = new UIUCV_117_Ver02("", "", true))
            {
                VariableSimple presion = ((UCV_117)ventana.Modelo).PresionAtmosferica;
                TreeNode grupo = Pantallas.nodo(ventana, presion.Grupo);

                grupo.TreeView.SelectedNode = grupo;
                // Selecting the group node does not fill the grid at once, so the test waits up to
                // 15 s for rows.
                Pantallas.esperar(() => ventana.GridEditoresDeVariables.Rows.Count > 0, 15000);

                Assert.NotNull(presion.Dato);
                Assert.Contains(ventana.GridEditoresDeVariables.Rows.Cast<DataGridViewRow>(),
                    f => f.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.Value) == presion.interpretar(presion.Dato)));
            }
        }

        [Theory]
        [InlineData("UCV-117", "1.03")]
        [InlineData("UCV-117", "1.05")]
        [InlineData("UCV-117", "2.00")]
        [InlineData("CFI-117", "3.1")]
        [InlineData("CVT-117", "1.00")]
        [InlineData("UCV-217", "1.00")]
        [InlineData("CFI-103", "2.5")]
        public void ConectarAbreLaVentanaDelEquipoQueIniciaSesion(string equipo, string firmware)
        {
            using (Equipo simulado = new Equipo(equipo + " " + firmware))
            {
                SeleccionarPuertoSinConexion dialogo = dialogoInicial(equipo, firmware, simulado.Puerto, Equipo.Clave, false);
                control<Button>(dialogo).PerformClick();
                bool logueado = false;
                Timer reloj = new Timer { Interval = 100 };
                DateTime limite = DateTime.Now.AddSeconds(20);
                reloj.Tick += (s, e) =>
                {
                    // Polls every 100 ms for the first main window. Closing it once the model
                    // reports a logged-in user, or after 20 s, ends the wait below.
                    UICorrectora ventana = Application.OpenForms.OfType<UICorrectora>().FirstOrDefault();
                    if (ventana == null) return;
                    logueado = ventana.Modelo.HayUsuarioLogueado;
                    if (logueado || DateTime.Now > limite)
                    {
                        reloj.Stop();
                        ventana.Close();
                    }
                };
                reloj.Start();

                // The private static Program.selectPort_onConectar is invoked by reflection. The
                // asserts rely on it returning only after the timer has closed the window.
                MethodInfo onConectar = typeof(UICorrectora).Assembly.GetType("Correctoras.Program")
                    .GetMethod("selectPort_onConectar", BindingFlags.NonPublic | BindingFlags.Static);
                onConectar.Invoke(null, new object[] { dialogo });

                Assert.True(logueado);
                // The start dialog is expected to stay visible after the main window closes.
                Assert.True(dialogo.Visible);
                dialogo.Dispose();
            }
        }
    }
}
