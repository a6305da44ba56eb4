/*
 * Funcion exposes wire function codes as byte constants, each cast from a CodigoFuncion member, so
 * the enum stays the single source of each value. Being compile-time constants, they can be used
 * where enum-to-byte casts cannot, such as switch labels over a received byte. Several constant
 * names differ from the enum member they carry, so look up the right-hand side to see which code a
 * name sends.
 */
using Correctoras.src.core.enums;

namespace Correctoras.src.core.Funciones
{
    /// <summary>
    /// Números de función usados por el CVT-117 (constantes, para poder usarse como etiquetas de case).
    /// Los códigos mayores a 0xF1 no viajan al equipo: CVT_117.ejecutarFuncion los reasigna al código real.
    /// </summary>
    public static class Funcion
    {
        /// <summary>
        /// The cast is a constant expression, so it is checked when compiling: a CodigoFuncion
        /// value outside 0–255 fails the build instead of wrapping to a wrong byte.
        /// </summary>
        public const byte Login = (byte)CodigoFuncion.Login;
        public const byte EscribirConfiguracion = (byte)CodigoFuncion.EscribirConfiguracion;
        public const byte LeerConfiguracion = (byte)CodigoFuncion.LeerConfiguracion;
        public const byte EscribirCromatografia = (byte)CodigoFuncion.EscribirCromatografia;
        public const byte LeerCromatografia = (byte)CodigoFuncion.LeerCromatografia;
        /// <summary>
        /// The name is shorter than the enum member it carries, LeerActualesInstantaneos, so
        /// searching by the enum name will not find uses of this constant.
        /// </summary>
        public const byte LeerActuales = (byte)CodigoFuncion.LeerActualesInstantaneos;
        public const byte EscribirConfiguracionPuertos = (byte)CodigoFuncion.EscribirConfigPuerto;
        public const byte LeerConfiguracionPuertos = (byte)CodigoFuncion.LeerConfigPuerto;
        /// <summary>
        /// The name says Cambiar while the code it carries is EscribirFechaHoraEquipo, the write
        /// counterpart of LeerFechaYhora.
        /// </summary>
        public const byte CambiarFechaYhora = (byte)CodigoFuncion.EscribirFechaHoraEquipo;
        public const byte LeerFechaYhora = (byte)CodigoFuncion.LeerFechaHoraEquipo;
        public const byte EscribirCalbTemp = (byte)CodigoFuncion.EscribirCalibTemperatura;
        public const byte LeerCalbTemp = (byte)CodigoFuncion.LeerCalibracionTemperatura;
        public const byte EscribirCalbPress = (byte)CodigoFuncion.EscribirCalibPresion;
        public const byte LeerCalbPress = (byte)CodigoFuncion.LeerCalibracionPresion;

        // Presión auxiliar: grupo "Cero y span" (CalbPressAux) y grupo "Calib. Presión Auxiliar" (PresAux).
        public const byte EscribirCalbPressAux = (byte)CodigoFuncion.EscribirCeroSpanPressAux;
        public const byte LeerCalbPressAux = (byte)CodigoFuncion.LeerCeroSpanPressAux;
        /// <summary>
        /// The names are crossed relative to the enum: the CalbPressAux pair carries the CeroSpan
        /// codes, and this PresAux pair carries the CalibPressAux codes.
        /// </summary>
        public const byte EscribirPresAux = (byte)CodigoFuncion.EscribirCalibPressAux;
        public const byte LeerPresAux = (byte)CodigoFuncion.LeerCalibPressAux;

        public const byte EscribirConfiguracionAlarmasDeContactosRed = (byte)CodigoFuncion.EscribirAsociacionAlarmas;
        /// <summary>
        /// The write without a number uses the separate EscribirContactoAgenda code, next to the
        /// per-slot writes 1 to 5.
        /// </summary>
        public const byte EscribirDatosDeContactoConfigSmsRed = (byte)CodigoFuncion.EscribirContactoAgenda;
        public const byte EscribirDatosDeContactoConfigSmsRed1 = (byte)CodigoFuncion.EscribirContactoAgenda1;
        public const byte EscribirDatosDeContactoConfigSmsRed2 = (byte)CodigoFuncion.EscribirContactoAgenda2;
        public const byte EscribirDatosDeContactoConfigSmsRed3 = (byte)CodigoFuncion.EscribirContactoAgenda3;
        public const byte EscribirDatosDeContactoConfigSmsRed4 = (byte)CodigoFuncion.EscribirContactoAgenda4;
        public const byte EscribirDatosDeContactoConfigSmsRed5 = (byte)CodigoFuncion.EscribirContactoAgenda5;
        /// <summary>
        /// Reads exist only per slot, one code for each of contacts 1 to 5, with no unnumbered
        /// variant.
        /// </summary>
        public const byte LeerDatosDeContacto1Red = (byte)CodigoFuncion.LeerContactoAgenda1;
        public const byte LeerDatosDeContacto2Red = (byte)CodigoFuncion.LeerContactoAgenda2;
        public const byte LeerDatosDeContacto3Red = (byte)CodigoFuncion.LeerContactoAgenda3;
        public const byte LeerDatosDeContacto4Red = (byte)CodigoFuncion.LeerContactoAgenda4;
        public const byte LeerDatosDeContacto5Red = (byte)CodigoFuncion.LeerContactoAgenda5;
        /// <summary>
        /// APN settings come in two slots, S1 and S2, each with its own write and read code.
        /// </summary>
        public const byte EscribirDatosApn1Red = (byte)CodigoFuncion.EscribirConfigAPN_S1;
        public const byte EscribirDatosApn2Red = (byte)CodigoFuncion.EscribirConfigAPN_S2;
        public const byte LeerDatosApn1Red = (byte)CodigoFuncion.LeerConfigAPN_S1;
        public const byte LeerDatosApn2Red = (byte)CodigoFuncion.LeerConfigAPN_S2;
        public const byte EscribirConfiguracionModemGPRS = (byte)CodigoFuncion.EscribirConfigGPRS;
        public const byte LeerConfiguracionModemGPRS = (byte)CodigoFuncion.LeerConfigGPRS;

        public const byte LeerSalidasDigitales = (byte)CodigoFuncion.LeerConfigSalidaSTD;
        /// <summary>
        /// The NO-suffixed constants map to the ACT members, and the unsuffixed ones map to STD.
        /// </summary>
        public const byte LeerSalidasDigitalesNO = (byte)CodigoFuncion.LeerConfigSalidaACT;
        public const byte EscribirSalidasDigitales = (byte)CodigoFuncion.EscribirConfigSalidaSTD;
        public const byte EscribirSalidasDigitalesNO = (byte)CodigoFuncion.EscribirConfigSalidaACT;
        public const byte LeerConfigAlarmas = (byte)CodigoFuncion.LeerConfigAlarmas;
        public const byte EscribirConfigAlarmas = (byte)CodigoFuncion.EscribirConfigAlarmas;
        public const byte LeerVariablesDisplay = (byte)CodigoFuncion.LeerConfigDisplay;
        public const byte EscribirVariablesDisplay = (byte)CodigoFuncion.EscribirConfigDisplay;
        /// <summary>
        /// Only a write code is declared for the totalizers in this class, and it maps to
        /// EscribirTotalizados.
        /// </summary>
        public const byte EscribirTotalizadores = (byte)CodigoFuncion.EscribirTotalizados;
    }
}
