/*
 * Main window for the UCV-117 variant with an auxiliary pressure channel. crearCorrectora builds a
 * UCV_117_Ver01 model with LRC frame validation and then registers handlers. Those handlers show
 * status text for the auxiliary pressure functions before and after each one runs. The calibration
 * menu gains a toggle to freeze auxiliary pressure. While that pressure is frozen, the start,
 * verify and group-edit actions open the auxiliary dialogs; otherwise they fall back to the base
 * behavior. leerActuales also reads auxiliary pressure.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelUCV;
using Correctoras.src.forms.UCV;

namespace Correctoras.src.forms.UIUCV
{
    /// <summary>
    /// Ventana principal del UCV-117 firmware 1.05: la del 1.03 más la presión auxiliar
    /// (congelado, calibración, verificación, cero y span).
    /// </summary>
    public class UIUCV_117_Ver01 : UIUCV_117
    {
        /// <summary>
        /// Created and inserted in crearMenuCalibracion; its check state and text are refreshed by
        /// syncMenusCongelado.
        /// </summary>
        protected ToolStripMenuItem menuPresionAuxCongelada;

        public UIUCV_117_Ver01()
        {
        }

        public UIUCV_117_Ver01(string puerto, string password, bool trabajarSinConexion)
            : base(puerto, password, trabajarSinConexion)
        {
        }

        protected override void crearCorrectora(bool trabajarSinConexion)
        {
            this.Modelo = new UCV_117_Ver01("COM1", 9600, 8, Parity.None, StopBits.One, trabajarSinConexion, TipoValidTrama.LRC);
            Correctora.appDirectory();
            // The model must be assigned before this call, because the handlers are registered on
            // this.Modelo.
            this.crearHandlers();
        }

        protected override void crearHandlers()
        {
            base.crearHandlers();
            // The base handlers are kept. Number 29 is not in this list, and 31 has no case of its
            // own in textoPresionAux, so it gets the default text.
            foreach (byte f in new byte[] { 24, 25, 26, 27, 28, 30, 31 })
            {
                this.Modelo.agregarAntesDeEjecFuncion(f, this.antesDeFuncionPresionAux);
                this.Modelo.agregarDespuesDeEjecFuncion(f, this.despuesDeFuncionPresionAux);
            }
        }

        protected void antesDeFuncionPresionAux(byte numero, Correctora c)
        {
            // Before the call the status label shows the in-progress text, for example "Congelando
            // presión auxiliar..." for 24.
            this.cambiarEtiquetaEstado(textoPresionAux(numero, true));
        }

        protected void despuesDeFuncionPresionAux(byte numero, byte[] respuesta, Correctora c)
        {
            // After the call, sincronizado receives the completed text; the response bytes are not
            // used here.
            this.sincronizado(textoPresionAux(numero, false));
        }

        private static string textoPresionAux(byte numero, bool antes)
        {
            switch (numero)
            {
                case 24: return antes ? "Congelando presión auxiliar..." : "Presión auxiliar congelada.";
                case 25: return antes ? "Descongelando presión auxiliar..." : "Presión auxiliar descongelada.";
                case 26: return antes ? "Escribiendo calibración de presión auxiliar..." : "Calibración de presión auxiliar guardada.";
                case 27: return antes ? "Leyendo calibración de presión auxiliar..." : "Calibración de presión auxiliar sincronizada.";
                case 28: return antes ? "Leyendo presión auxiliar..." : "Presión auxiliar sincronizada.";
                case 30: return antes ? "Escribiendo cero y span de presión auxiliar..." : "Cero y span de presión auxiliar guardados.";
                // Reached by 31 and by any number without its own case.
                default: return antes ? "Leyendo cero y span de presión auxiliar..." : "Cero y span de presión auxiliar sincronizados.";
            }
        }

        protected override void crearMenuCalibracion()
        {
            base.crearMenuCalibracion();
            // Each click flips the freeze state according to the model's current
            // PresionAuxCongelada value.
            this.menuPresionAuxCongelada = new ToolStripMenuItem("Congelar Presión Auxiliar", null, (s, e) =>
            {
                UCV_117_Ver01 c = (UCV_117_Ver01)this.Modelo;
                if (c.PresionAuxCongelada) c.descongelarPresionAux(); else c.congelarPresionAux();
            });
            // Placed just after the pressure freeze item. If that item is absent, IndexOf returns
            // -1 and the new item goes to position 0.
            this.menuCalibracion.DropDownItems.Insert(this.menuCalibracion.DropDownItems.IndexOf(this.menuPresionCongelada) + 1,
                this.menuPresionAuxCongelada);
        }

        protected override ToolStripMenuItem[] menusCongelado()
        {
            return new ToolStripMenuItem[] { this.menuPresionAuxCongelada, this.menuTemperaturaCongelada, this.menuPresionCongelada };
        }

        protected override void syncMenusCongelado()
        {
            base.syncMenusCongelado();
            // The base syncs the other freeze items first; this one shows "Presión Auxiliar
            // congelada" while frozen and "Congelar Presión Auxiliar" otherwise.
            marcarCongelado(this.menuPresionAuxCongelada, ((UCV_117)this.Modelo).PresionAuxCongelada,
                "Presión Auxiliar congelada", "Congelar Presión Auxiliar");
        }

        protected override void menuIniciarCalibracionClick(object sender, EventArgs e)
        {
            UCV_117_Ver01 c = (UCV_117_Ver01)this.Modelo;
            // With auxiliary pressure not frozen, the base decides which calibration to start.
            if (!c.PresionAuxCongelada)
            {
                base.menuIniciarCalibracionClick(sender, e);
                return;
            }
            // The group is selected before the modal dialog opens. syncGruposActual runs only
            // after ShowDialog returns, so the calibration edits are reflected.
            this.SeleccionarGrupo(c.CalibracionPresionAux.Grupo);
            new UICalibracionPresionAux(c.CalibracionPresionAux, c).ShowDialog(this);
            this.syncGruposActual();
        }

        protected override void menuVerificarCalibracionClick(object sender, EventArgs e)
        {
            UCV_117_Ver01 c = (UCV_117_Ver01)this.Modelo;
            if (!c.PresionAuxCongelada)
            {
                base.menuVerificarCalibracionClick(sender, e);
                return;
            }
            this.SeleccionarGrupo(c.CalibracionPresionAux.Grupo);
            // Unlike the start action, verification does not resync the groups afterwards.
            new UIVerificPresionAux(c.CalibracionPresionAux, c).ShowDialog(this);
        }

        protected override void GrupoEditarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            UCV_117_Ver01 c = (UCV_117_Ver01)this.Modelo;
            // The base edit runs first. The auxiliary calibration editor is added only when both
            // the easy-view name and the group name match.
            base.GrupoEditarClicked(uiGrupo, uiCorrectora);
            if (uiGrupo.Modelo.Facil.Nombre.Equals("Presión Auxiliar") && uiGrupo.Modelo.Nombre.Equals("Calib. Presión Auxiliar"))
                this.editarCalibracion(c.PresionAuxCongelada, "presión auxiliar", () => new UICalibracionPresionAux(c.CalibracionPresionAux, c));
        }

        protected override void leerActuales()
        {
            // Auxiliary pressure is read after the base values, using the same frame validation
            // type.
            base.leerActuales();
            ((UCV_117_Ver01)this.Modelo).leerPresionAux(this.Modelo.TipoValidacionTrama);
        }
    }
}
