/*
 * Main window for the UCV-217. It reuses the UCV-117 Ver02 window but builds a UCV_217 model and
 * loads its initial configuration from an embedded XML resource. It opens the UCV-217 history test
 * screen and removes the auxiliary-pressure freeze item that the inherited menu adds. Password
 * variables get a dedicated editor, and unit changes are copied into the model's unit fields.
 */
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
            // No frame-validation argument is passed, unlike the UCV_117_Ver01 construction.
            this.Modelo = new UCV_217("COM1", 9600, 8, Parity.None, StopBits.One, trabajarSinConexion);
            Correctora.appDirectory();
            this.crearHandlers();
        }

        public override void cargarConfiguracionInicial()
        {
            this.Modelo.CargarXml(Resources.UCV217);
            // After the XML is loaded, the model is forced to synchronize.
            this.Modelo.forzarSincronizacion();
        }

        protected override void menuPruebaHistoricosClick(object sender, EventArgs e)
        {
            new PantallaPruebaDescargaHistoricosUCV217(this.Modelo as UCV_217).Show();
        }

        protected override void crearMenuCalibracion()
        {
            base.crearMenuCalibracion();
            // The base call inserts the item first, so it can be removed here.
            this.menuCalibracion.DropDownItems.Remove(this.menuPresionAuxCongelada);
        }

        protected override void editandoVarible(UIVariableSimple v, UICorrectora c)
        {
            VariableSimple vs = (VariableSimple)v.Modelo;
            UCV_217 corr = (UCV_217)this.Modelo;
            // The "Contraseña" group uses an editor limited to 8 characters, and the value is
            // assigned only when the changes are accepted.
            if (vs.Grupo.Nombre.Equals("Contraseña"))
            {
                UIEditorPassword edit = new UIEditorPassword((string)vs.Dato, 8);
                edit.ShowDialog(this);
                if (edit.CambiosAceptados)
                    vs.Dato = edit.ValorModificado;
            }
            else if (this.editarVariable(vs) && vs.Grupo.Nombre.Equals("Sistema Unidades"))
            {
                corr.UnidadesDePresion = (byte)corr.varUnidadDePresion.Dato;
                corr.UnidadesDeTemperatura = (byte)corr.varUnidadDeTemperatura.Dato;
                corr.UnidadesDeVolumen = (byte)corr.varUnidadDeVolumen.Dato;
            }
            // Runs in every branch, including a cancelled edit.
            this.recargarGrupoEnEditor(vs.Grupo);
        }
    }
}
