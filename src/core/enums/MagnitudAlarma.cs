/*
 * Quantities an alarm can refer to, coded 0x00 to 0x07 with no gaps, so Presion is the default
 * value.
 */
using System.ComponentModel;

namespace Correctoras.src.core.enums
{
    public enum MagnitudAlarma
    {
        /// <summary>
        /// Each Description attribute holds display text, which is read through
        /// System.ComponentModel or reflection rather than the member name.
        /// </summary>
        [Description("Presión")]
        Presion = 0x00,
        [Description("Temperatura")]
        Temperatura = 0x01,
        [Description("Qstd")]
        Qstd = 0x02,
        [Description("Qact")]
        Qact = 0x03,
        [Description("Volúmen Diario")]
        VolDiario = 0x04,
        [Description("Volúmen Horario")]
        VolHorario = 0x05,
        [Description("Presión Auxiliar")]
        PresAuxiliar = 0x06,
        [Description("Entrada DI")]
        EntradaDI = 0x07
    };
}
