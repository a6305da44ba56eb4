/*
 * Analog output modes: Deshabilitada is 0x00 and the default, and the other two choose a flow
 * value.
 */
namespace Correctoras.src.core.enums
{
    public enum TipoSalidaAnalogica
    {
        Deshabilitada = 0x00,
        CaudalCorregido = 0x01,
        CaudalSinCorregir = 0x02
    }
}
