/*
 * Specializes the daily history download dialog for hourly records. Each override swaps in the
 * hourly version of a value the base dialog uses: the title, a date format with hours and minutes,
 * the record count, hour-based rounding and stepping, the last downloaded and last recorded
 * pointer dates, the target list and the date-to-index translation, all taken from the model.
 * Progress reaches the dialog through the model's hourly per-date progress event.
 */
using System;
using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;

namespace Correctoras.src.forms.UIUCV
{
    /// <summary>
    /// Diálogo que elige qué históricos horarios descargar; igual al de diarios, por horas.
    /// </summary>
    public class UIHistHorariosVer02 : UIHistDiariosVer02
    {
        public UIHistHorariosVer02(UCV_117_Ver02 c) : base(c)
        {
        }

        protected override string Titulo => "Descargar históricos horarios";
        protected override string FormatoFecha => "dd/MM/yyyy HH:mm";
        protected override int CantidadRegistros => UCV_117.CantidadRegHistHorarios;
        /// <summary>
        /// Date drops the time and the hour is added back, so 14:37:52 becomes 14:00:00.
        /// </summary>
        protected override DateTime redondear(DateTime fecha) { return fecha.Date.AddHours(fecha.Hour); }
        protected override DateTime siguienteRegistro(DateTime fecha) { return fecha.AddHours(1); }
        protected override DateTime UltimoDescargado => this.correctora.FechaRegistroUltimoPunteroHorarioDescargado;
        protected override DateTime UltimoGrabado => this.correctora.FechaRegistroUltimoPunteroHorarioGrabado;
        protected override VariableLista Historico => this.correctora.HistoricoHorarios;
        protected override int traducir(DateTime fecha) { return this.correctora.traducirHorario(fecha); }

        protected override void suscribirProgreso(bool suscribir)
        {
            // The same progresoDescarga handler is added or removed, so calling with false undoes
            // an earlier call with true.
            if (suscribir)
                this.correctora.ProgresHistHorarioPorFecha += this.progresoDescarga;
            else
                this.correctora.ProgresHistHorarioPorFecha -= this.progresoDescarga;
        }
    }
}
