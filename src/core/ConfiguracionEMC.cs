/*
 * Declares callback signatures that take a function number, response bytes and a Correctora, plus
 * two parameterless notices for an invalid function group and a connection error, and the
 * ErrorConfiguracion codes.
 */
using Correctoras.src.core.enums;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;
using Correctoras.src.core.ModelUCV.Alarmas;
using Correctoras.src.core.ModelUCV.Calib;
using Correctoras.src.core.Unidades;

namespace Correctoras.src.core
{
    public delegate bool FuncionHandler(byte numero, byte[] respuesta, Correctora c);
    public delegate void FunctionGroupInvalid();
    public delegate void BeforeExecFuncHandler(byte numero, Correctora c);
    public delegate void AfterExecFuncHandler(byte numero, byte[] respuesta, Correctora c);
    public delegate void ConnectionErrorHandler();

    public enum ErrorConfiguracion
    {
        Ninguno,
        ErrorCreacion,
        NoExisteVariable,
        NoExisteFacilidad,
        NoExisteGrupo,
        ErrorTipoDato,
        ErrorNoExiste,
        InvalidoFacilidades,
        InvalidoGrupos,
        InvalidoVariables,
        /// <summary>
        /// XmlError is pinned to 16 while the members above run from 0 to 9, so integers 10 to 15
        /// cast to this enum match no named member.
        /// </summary>
        XmlError = 16
    }
}
