/*
 * Concrete CFI-117 window: it creates the CFI_117 model with fixed serial settings and adds
 * progress and first-login handlers plus texts for its own alarm and digital-output functions. It
 * also offers an auditable report and declares temperature and pressure as freezable magnitudes.
 * Calibrating either one opens UICalibracion with its read and write function numbers and a
 * callback that copies the live ADC value from the model; only pressure has a verification dialog.
 */
using System.IO.Ports;

using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;

namespace Correctoras.src.forms.UICFI117
{
    /// <summary>
    /// Ventana principal del CFI-117 firmware 3.1.
    /// </summary>
    public class UICFI_117 : UICFI
    {
        public UICFI_117(string puerto, string password, bool trabajarSinConexion)
            : base(puerto, password, trabajarSinConexion)
        {
        }

        protected override void crearCorrectora(bool trabajarSinConexion)
        {
            // The model is set before crearHandlers, which casts this.Modelo.
            this.Modelo = new CFI_117("COM1", 9600, 8, Parity.None, StopBits.One, trabajarSinConexion);
            Correctora.appDirectory();
            this.crearHandlers();
        }

        protected override void crearHandlers()
        {
            // Model-specific handlers are attached before base.crearHandlers adds the shared ones.
            CFI_117 c = (CFI_117)this.Modelo;
            c.OnPrimerLogin += new Correctora.PrimerLogin(this.onLogin);
            c.ProgresHistDiario += new Secuencia.Progreso(this.mostrarProgreso);
            c.ProgresHistHorario += new Secuencia.Progreso(this.mostrarProgreso);
            base.crearHandlers();
            // Read/write function pairs specific to this model, added after the shared texts.
            this.mensajes("configuración de alarmas", 66, 67);
            this.mensajes("salida digital de volumen corregido", 48, 54);
            this.mensajes("salida digital de volumen no corregido", 49, 55);
        }

        protected override void crearMenuReportes()
        {
            // Each click opens a new modal auditable report on the current model.
            this.menuReportes.DropDownItems.Add("Reporte auditable...", null, (s, e) => new UICFI103.UIReporteAuditable((CFI_117)this.Modelo).ShowDialog(this));
        }

        protected override void crearMagnitudes()
        {
            CFI_117 c = (CFI_117)this.Modelo;
            // Temperature: read function 7 feeds the live ADC, function 16 writes the curve, and
            // verification is null.
            this.agregarMagnitud(this.menuTemperaturaCongelada, "Temperatura", () => c.TemperaturaCongelada, c.congelarTemperatura, c.descongelarTemperatura,
                () => this.calibrar(c.CalibracionTemperatura, 7, 16, "temperatura", delegate(out ushort ad) { ad = c.TemperaturaAD; }), null);
            // Pressure: read function 8 and write function 18; verification selects the
            // calibration group and then opens the pressure verification dialog.
            this.agregarMagnitud(this.menuPresionCongelada, "Presión", () => c.PresionCongelada, c.congelarPresion, c.descongelarPresion,
                () => this.calibrar(c.CalibracionPresion, 8, 18, "presión", delegate(out ushort ad) { ad = c.PresionAD; }),
                () =>
                {
                    this.SeleccionarGrupo(c.CalibracionPresion.Grupo);
                    new UIVerificPresion(c.CalibracionPresion, c).ShowDialog(this);
                });
        }

        /// <summary>
        /// Curva de calibración de la magnitud congelada: ADC en vivo con la función lectura, curva escrita con escritura.
        /// </summary>
        private void calibrar(Calibracion cal, byte lectura, byte escritura, string magnitud, UICalibracion.ValorRecibido valorAD)
        {
            // The main editor shows the calibration group being edited; the dialog is modal, so
            // this returns only after it closes.
            this.SeleccionarGrupo(cal.Grupo);
            UICalibracion frm = new UICalibracion(cal, this.Modelo, lectura, escritura);
            // UICalibracion calls valorAD after each read reply to fetch the ADC count.
            frm.OnValorRecibido += valorAD;
            frm.Text = "Calibración de " + magnitud + "...";
            frm.ShowDialog(this);
        }
    }
}
