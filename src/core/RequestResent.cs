/*
 * Callback signature that reports a resent request with its function byte and retry count.
 */
namespace Correctoras.src.core
{
    public delegate void RequestResent(byte funcion, int retries);
}
