/*
 * Alarm configuration contract holding a base unit and a current unit, each changed through its
 * own method.
 */
using Correctoras.src.core.Unidades;

namespace Correctoras.src.core.ModelUCV.interfaces
{
    public interface IConfigAlarma
    {
        Unidad UnidadBase { get; }
        Unidad UnidadActual { get; }

        void AsignarUnidadBase(Unidad unidad);
        void ReasignarUnidadActual(Unidad unidad);
    }
}
