/*
 * Port kinds: RS232 is coded 0x00 and is the default, and RS485 is 0x01.
 */
namespace Correctoras.src.core.enums
{
    public enum TipoDePuerto
    {
        RS232 = 0x00,
        RS485 = 0x01,
    };
}
