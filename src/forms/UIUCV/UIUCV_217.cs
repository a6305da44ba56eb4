using System;
using System.IO.Ports;
using System.Windows.Forms;

using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;
using Correctoras.Properties;

namespace Correctoras.src.forms.UIUCV
{
    /// <summary>
    /// Ventana principal de la UCV-217 firmware 1.00: la de la UCV-117 2.00 con el modelo UCV_217
    /// (CRC16, login con la contraseña de administrador) y su pantalla de prueba de históricos.
    /// </summary>
    public class UIUCV_217 : UIUCV_117_Ver02
    {
        public UIUCV_217(string port, string password, bool tabajarSinConexion)
            : base(port, password, tabajarSinConexion)
        {
        }

        protected override void crearCorrectora(bool trabajarSinConexion)
        {
            this.Modelo = new UCV_217("COM1", 9600, 8, Parity.None, StopBits.One, trabajarSinConexion);
            Correctora.appDirectory();
            this.crearHandlers();
        }

        public override void cargarConfiguracionInicial()
        {
            this.Modelo.CargarXml(Resources.UCV217);
            this.Modelo.forzarSincronizacion();
        }

        protected override void menuPruebaHistoricosClick(object sender, EventArgs e)
        {
            new PantallaPruebaDescargaHistoricosUCV217(this.Modelo as UCV_217).Show();
        }
    }
}
