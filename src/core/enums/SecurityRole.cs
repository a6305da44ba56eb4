/*
 * Security roles: Operador is 0x00 and the default, Administrador 0x01, and Invalido 0x03.
 */
namespace Correctoras.src.core.enums
{
    public enum SecurityRole
    {
        Operador = 0x00,
        Administrador = 0x01,
        Invalido = 0x03
    }
}
