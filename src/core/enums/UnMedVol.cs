/*
 * Volume units: M3 is 0x00 and the default value, and Pie3 is coded 0x10.
 */
namespace Correctoras.src.core.enums
{
    public enum UnMedVol { M3 = 0x00, Pie3 = 0x10 };
}
