/*
 * Frame check kinds: LRC takes value 0 and is the default, and CRC16 is 1.
 */
namespace Correctoras.src.core.enums
{
    public enum TipoValidTrama { LRC, CRC16 };
}
