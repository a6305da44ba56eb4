/*
 * Starts the Windows Forms application with a port and device selection form as its main form and
 * lists the device and firmware pairs it offers. The selection form raises onConectar and
 * onCerrar. On connect, the chosen pair selects a UICorrectora subclass, which is built with the
 * port, password and offline flag and shown modally. When that window closes, the selection form
 * is shown again unless the window set ForceExit, in which case the selection form is closed.
 */
using System;
using System.Windows.Forms;

using Correctoras.src.forms;
using Correctoras.src.forms.UIUCV;
using Correctoras.src.forms.UCV;
using Correctoras.src.forms.UICFI117;

namespace Correctoras {
    static class Program {
        public const string APP_NAME = "DalvaRa";

        private static void selectPort_onCerrar(object sender) {
            SeleccionarPuertoSinConexion selectPort = (SeleccionarPuertoSinConexion)sender;
            selectPort.Close();
        }

        private static void selectPort_onConectar(object sender) {
            SeleccionarPuertoSinConexion selectPort = (SeleccionarPuertoSinConexion)sender;
            // Any result other than Accept returns at once and changes nothing.
            if(selectPort.Result != SeleccionarPuertoSinConexion.ResultType.Accept) return;

            UICorrectora mainForm = null;

            string equipo = selectPort.EquipoSeleccionado;
            string firmware = selectPort.FirmwareSeleccionado;

            // string.Equals here is an exact, case-sensitive comparison, so each pair must match
            // the one registered in Main. An unlisted pair leaves mainForm null: no window opens
            // and the selection form is made visible again.
            if (equipo.Equals("UCV-117") && firmware.Equals("1.03")) {
                mainForm = new src.forms.UCV.UIUCV_117(selectPort.Puerto, selectPort.Password, selectPort.TrabajarSinConexion);
            } else if (equipo.Equals("UCV-117") && firmware.Equals("1.05")) {
                mainForm = new src.forms.UIUCV.UIUCV_117_Ver01(selectPort.Puerto, selectPort.Password, selectPort.TrabajarSinConexion);
            } else if (equipo.Equals("UCV-117") && firmware.Equals("2.00")) {
                mainForm = new src.forms.UIUCV.UIUCV_117_Ver02(selectPort.Puerto, selectPort.Password, selectPort.TrabajarSinConexion);
            } else if (equipo.Equals("CFI-117") && firmware.Equals("3.1")) {
                mainForm = new UICFI_117(selectPort.Puerto, selectPort.Password, selectPort.TrabajarSinConexion);
            } else if (equipo.Equals("CVT-117") && firmware.Equals("1.00")) {
                mainForm = new UICVT_117(selectPort.Puerto, selectPort.Password, selectPort.TrabajarSinConexion);
            } else if (equipo.Equals("UCV-217") && firmware.Equals("1.00")) {
                mainForm = new UIUCV_217(selectPort.Puerto, selectPort.Password, selectPort.TrabajarSinConexion);
            } else if (equipo.Equals("CFI-103") && firmware.Equals("2.5")) {
                mainForm = new src.forms.UICFI103.UICFI_103(selectPort.Puerto, selectPort.Password, selectPort.TrabajarSinConexion);
            }

            if (mainForm != null) {
                // ShowDialog blocks until the device window closes, so the check below sees its
                // final ForceExit value.
                mainForm.ShowDialog();
            }

            if (mainForm == null || mainForm.ForceExit == false) {
                selectPort.Visible = true;
            } else {
                selectPort.Close();
            }
        }

        [STAThread]
        static void Main(string[] args) {

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SeleccionarPuertoSinConexion selectPort = new SeleccionarPuertoSinConexion();
            
            selectPort.onConectar += new SeleccionarPuertoSinConexion.Conectar(selectPort_onConectar);
            selectPort.onCerrar += new SeleccionarPuertoSinConexion.Cerrar(selectPort_onCerrar);

            selectPort.Text = "Correctoras - Loggin...";
            // Each pair added here needs a matching branch in selectPort_onConectar, or choosing
            // it opens no window.
            selectPort.agregarEquipo("UCV-117", "1.03");
            selectPort.agregarEquipo("UCV-117", "1.05");
            selectPort.agregarEquipo("UCV-117", "2.00");
            selectPort.agregarEquipo("CFI-117", "3.1");
            selectPort.agregarEquipo("CVT-117", "1.00");
            selectPort.agregarEquipo("UCV-217", "1.00");
            selectPort.agregarEquipo("CFI-103", "2.5");
            selectPort.EquipoDefault = "CFI-103";
            selectPort.FirmwareDefault = "2.5";

            // The selection form is the main form here, so closing it, through onCerrar or after
            // ForceExit, ends the message loop and the application.
            Application.Run(selectPort);
        }
    }
}
