/*
 * Pressure sensor kinds: Relativo takes the implicit value 0 and is the default, and Absoluto is
 * 0xFF.
 */
namespace Correctoras.src.core.enums
{
    public enum TipoSensorPresion
    {
        Relativo,
        Absoluto = 0xFF
    }
}
