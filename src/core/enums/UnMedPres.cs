/*
 * Pressure units coded 0x00 to 0x03, with Bar as 0x00 and the default value.
 */
namespace Correctoras.src.core.enums
{
    public enum UnMedPres { Bar = 0x00, Psi = 0x01, KgC2 = 0x02, Kpa = 0x03 };
}
