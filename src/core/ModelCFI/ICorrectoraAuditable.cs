/*
 * This is the contract the CFI audit report dialog uses. It covers events for the start, end,
 * cancellation and errors of a historical download, paged event and alarm lists, and hooks that
 * run before and after a function, keyed by function number. It also has the calls that read
 * history and build the report.
 */
namespace Correctoras.src.core.ModelCFI
{
    /// <summary>
    /// Lo que usa el diálogo de reporte auditable de los CFI (forms/UICFI103/UIReporteAuditable): CFI_103 y CFI_117.
    /// </summary>
    public interface ICorrectoraAuditable
    {
        event Correctora.EventoDeHistorico OnInicioDescarga;
        event Correctora.EventoDeHistorico OnFinDescargaHistorico;
        event Correctora.EventoDeHistorico OnCancelarDescargaHistorico;
        event Correctora.ErrorReporteAuditable OnErrorAuditable;
        string Nombre { get; }
        VariableLista Eventos { get; }
        VariableLista Alarmas { get; }
        short PaginaEventos { get; }
        short PaginaAlarmas { get; }
        /// <summary>
        /// Hooks are registered per function number, and each add has a matching remove that takes
        /// the same number and handler.
        /// </summary>
        void agregarAntesDeEjecFuncion(byte numero, BeforeExecFuncHandler handler);
        void agregarDespuesDeEjecFuncion(byte numero, AfterExecFuncHandler handler);
        void quitarAntesDeEjecFuncion(byte numero, BeforeExecFuncHandler handler);
        void quitarDespuesDeEjecFuncion(byte numero, AfterExecFuncHandler handler);
        bool leerRegistrosHistoricosDiarios(short desde, short hasta);
        bool leerRegistrosHistoricosHorarios(short desde, short hasta);
        void cancelarDescargaHistorico();
        void leerEventos(short pagina);
        void leerAlarmas(short pagina);
        Reporte reporteAuditable();
        void confeccionarAuditable(Reporte r);
    }
}
