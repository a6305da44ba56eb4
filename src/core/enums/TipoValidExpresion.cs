/*
 * Validation kinds for input expressions, numbered implicitly from 0, so Ninguna is the default.
 */
using System.Windows.Forms;
using Correctoras.src.core;

namespace Correctoras.src.core.enums
{
    public enum TipoValidExpresion { Ninguna, Reloj24Horas, IPv4, AsigContAlarma, Dns };
}
