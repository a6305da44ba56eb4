/*
 * Four IConfigAlarma holders, for flow, pressure, temperature and volume alarms, with identical
 * bodies. Each keeps two units: UnidadBase, set by AsignarUnidadBase, and UnidadActual, set by
 * ReasignarUnidadActual. ConfiguracionAlarma uses each pair to convert alarm limits from the base
 * unit into the current unit when rows are added, and back into the base unit when encoding.
 */
using Correctoras.src.core.ModelUCV.interfaces;
using Correctoras.src.core.Unidades;

namespace Correctoras.src.core.ModelUCV.Alarmas
{
    public class ConfigAlarmaCaudal : IConfigAlarma
    {
        /// <summary>
        /// Both units stay null until their setters run, and the setters are independent of each
        /// other; ConfiguracionAlarma's unit-array constructor calls both on every holder right
        /// after creating it.
        /// </summary>
        public Unidad UnidadBase { get; private set; }
        public Unidad UnidadActual { get; private set; }
        public void AsignarUnidadBase(Unidad unidad)
        {
            UnidadBase = unidad;
        }
        public void ReasignarUnidadActual(Unidad unidad)
        {
            UnidadActual = unidad;
        }
    }

    public class ConfigAlarmaPresion : IConfigAlarma
    {
        public Unidad UnidadBase { get; private set; }
        public Unidad UnidadActual { get; private set; }
        public void AsignarUnidadBase(Unidad unidad)
        {
            UnidadBase = unidad;
        }
        public void ReasignarUnidadActual(Unidad unidad)
        {
            UnidadActual = unidad;
        }
    }

    public class ConfigAlarmaTemperatura : IConfigAlarma
    {
        public Unidad UnidadBase { get; private set; }
        public Unidad UnidadActual { get; private set; }
        public void AsignarUnidadBase(Unidad unidad)
        {
            UnidadBase = unidad;
        }
        public void ReasignarUnidadActual(Unidad unidad)
        {
            UnidadActual = unidad;
        }
    }

    public class ConfigAlarmaVolumen : IConfigAlarma
    {
        public Unidad UnidadBase { get; private set; }
        public Unidad UnidadActual { get; private set; }
        public void AsignarUnidadBase(Unidad unidad)
        {
            UnidadBase = unidad;
        }
        public void ReasignarUnidadActual(Unidad unidad)
        {
            UnidadActual = unidad;
        }
    }
}
