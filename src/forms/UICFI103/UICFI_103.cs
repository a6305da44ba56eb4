/*
 * Builds the CFI-103 model and drives it from the window. It hooks the model's login and
 * history-progress events to the window and registers the status texts for each function code. It
 * then adds temperature, pressure and differential pressure entries to the calibration menu, each
 * with freeze, unfreeze, calibrate and verify actions. Calibration lasts for one modal dialog: a
 * handler tied to the curve's write function is registered before the dialog opens and removed
 * after it closes. While it is registered, a write promotes the edited curve and archives the
 * replaced values as the previous ones. Downloads of the two chromatography history groups go to
 * dedicated model reads, and every other group goes to the base class.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;

namespace Correctoras.src.forms.UICFI103
{
    /// <summary>
    /// Ventana principal del CFI-103 firmware 2.5 (placa orificio: temperatura, presión y presión diferencial).
    /// </summary>
    public class UICFI_103 : UICFI
    {
        /// <summary>
        /// Only the differential pressure item is declared here; the temperature and pressure
        /// freeze items are base-class fields. crearMagnitudes creates this item.
        /// </summary>
        protected ToolStripMenuItem menuPresionDiferencialCongelada;

        public UICFI_103(string puerto, string password, bool trabajarSinConexion)
            : base(puerto, password, trabajarSinConexion)
        {
        }

        protected override void crearCorrectora(bool trabajarSinConexion)
        {
            // The model is created with fixed serial settings and the offline flag. Handlers are
            // attached right after, so they bind to this exact model instance.
            this.Modelo = new CFI_103("COM1", 9600, 8, Parity.None, StopBits.One, trabajarSinConexion);
            Correctora.appDirectory();
            this.crearHandlers();
        }

        protected override void crearHandlers()
        {
            // These subscriptions run before base.crearHandlers. All three history reads report to
            // the same progress display.
            CFI_103 c = (CFI_103)this.Modelo;
            c.OnPrimerLogin += new Correctora.PrimerLogin(this.onLogin);
            c.ProgresHistDiario += new Secuencia.Progreso(this.mostrarProgreso);
            c.ProgresHistHorario += new Secuencia.Progreso(this.mostrarProgreso);
            c.ProgresHistCroma += new Secuencia.Progreso(this.mostrarProgreso);
            base.crearHandlers();
            this.mensajes("presión diferencial", 36, 0);
            // The code 26 paired with this text is the same write function that calibrar receives
            // for the differential pressure curve below.
            this.mensajes("calibración de presión diferencial", 27, 26);
            this.mensajes("cero y span de temperatura", 33, 32);
            this.mensajes("cero y span de presión", 31, 30);
            this.mensajes("cero y span de presión diferencial", 29, 28);
            this.mensajes("puerto maestro", 35, 34);
            // This overload gives one function code an in-progress text and a completion text,
            // here for freezing differential pressure.
            this.mensajes(24, "Congelando presión diferencial...", "Presión diferencial congelada.");
            this.mensajes(25, "Descongelando presión diferencial...", "Presión diferencial descongelada.");
        }

        protected override void crearMenuReportes()
        {
            // The menu gets a single entry, which opens the audit report modally over this window.
            this.menuReportes.DropDownItems.Add("Reporte auditable...", null, (s, e) => new UIReporteAuditable((CFI_103)this.Modelo).ShowDialog(this));
        }

        /// <summary>
        /// Cada magnitud se congela en su último valor leído.
        /// </summary>
        protected override void crearMagnitudes()
        {
            CFI_103 c = (CFI_103)this.Modelo;
            this.menuPresionDiferencialCongelada = new ToolStripMenuItem("Congelar Presión diferencial");
            // The item is inserted at index 2 of the calibration menu, so it sits among the
            // existing entries rather than at the end.
            this.menuCalibracion.DropDownItems.Insert(2, this.menuPresionDiferencialCongelada);
            // Each magnitude gets a frozen-state getter and a freeze action that freezes at the
            // current reading. It also gets the calibrate action with its curve-write function
            // code (16, 18 or 26) and the verify action.
            this.agregarMagnitud(this.menuTemperaturaCongelada, "Temperatura", () => c.TemperaturaCongelada,
                () => c.congelarTemperatura(c.TemperaturaValor), c.descongelarTemperatura,
                () => this.calibrar(c.CalibracionTemperatura, 16, cal => new UICalibracionTemperatura(cal, c)),
                () => this.verificar(c.CalibracionTemperatura, cal => new UIVerificTemperatura(cal, c)));
            this.agregarMagnitud(this.menuPresionCongelada, "Presión", () => c.PresionCongelada,
                () => c.congelarPresion(c.PresionValor), c.descongelarPresion,
                () => this.calibrar(c.CalibracionPresion, 18, cal => new UICalibracionPresion(cal, c)),
                () => this.verificar(c.CalibracionPresion, cal => new UIVerificPresion(cal, c)));
            this.agregarMagnitud(this.menuPresionDiferencialCongelada, "Presión diferencial", () => c.PresionDiferencialCongelada,
                () => c.congelarPresionDiferencial(c.PresionDiferencialValor), c.descongelarPresionDiferencial,
                () => this.calibrar(c.CalibracionPresionDiferencial, 26, cal => new UICalibracionPresionDiferencial(cal, c)),
                () => this.verificar(c.CalibracionPresionDiferencial, cal => new UIVerificPresionDiferencial(cal, c)));
        }

        /// <summary>
        /// Los diálogos trabajan sobre una copia de la curva actual; al escribirla (función escritura)
        /// la copia pasa a ser la curva actual y la que había queda como anterior.
        /// </summary>
        private void calibrar(CalibracionHistorica historica, byte escritura, Func<Calibracion, Form> dialogo)
        {
            // The curve is captured once. The dialog edits it, and the write handler later
            // compares it with whatever Primera holds at that moment.
            Calibracion curva = historica.Primera;
            // The lambda ignores the function number and model it receives and acts only on the
            // captured history and curve.
            BeforeExecFuncHandler pasarCurva = (n, c) => actualizarCurva(historica, curva);
            // The handler must be registered before ShowDialog, because the write happens while
            // the modal dialog is open.
            this.Modelo.agregarAntesDeEjecFuncion(escritura, pasarCurva);
            this.SeleccionarGrupo(historica.Grupo);
            dialogo(curva).ShowDialog(this);
            // After the dialog closes, the handler is removed, so later executions of the same
            // write function no longer touch the history.
            this.Modelo.quitarAntesDeEjecFuncion(escritura, pasarCurva);
        }

        private static void actualizarCurva(CalibracionHistorica historica, Calibracion curva)
        {
            Calibracion actual = historica.Primera;
            bool cambio = false;
            // The loop walks only the current curve's points and flags a change if any value or
            // ADC differs. For example, a new value at point 3 alone makes cambio true.
            for (int i = 0; i < actual.Items.Count; i++)
                cambio |= actual.valor(i) != curva.valor(i) || actual.adc(i) != curva.adc(i);
            // Rewriting an identical curve leaves the history alone, so the stored previous values
            // are not overwritten with equal ones.
            if (!cambio) return;
            // All points of the outgoing curve are archived, even unchanged ones, before the new
            // curve replaces it.
            for (int i = 0; i < actual.Items.Count; i++)
            {
                historica.setValorAnterior(i, actual.valor(i));
                historica.setAdcAnterior(i, actual.adc(i));
            }
            historica.Primera = curva;
        }

        private void verificar(CalibracionHistorica historica, Func<Calibracion, Form> dialogo)
        {
            this.SeleccionarGrupo(historica.Grupo);
            // Verification works on the current curve directly and registers no write handler.
            dialogo(historica.Primera).ShowDialog(this);
        }

        protected override void GrupoDescargarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            CFI_103 c = (CFI_103)this.Modelo;
            Grupo g = uiGrupo.Modelo;
            // A match needs both the facility name and the group name. The whole range from record
            // 0 to the count minus 1 is then requested.
            if (g.Facil.Nombre.Equals("Históricos") && g.Nombre.Equals("Diarios Cromatografía"))
                c.leerRegistrosCromaDiarios(0, CFI_103.CantidadRegHistDiarios - 1);
            else if (g.Facil.Nombre.Equals("Históricos") && g.Nombre.Equals("Horarios Cromatografía"))
                c.leerRegistrosCromaHorarios(0, CFI_103.CantidadRegHistHorarios - 1);
            else
                base.GrupoDescargarClicked(uiGrupo, uiCorrectora);
        }
    }
}
