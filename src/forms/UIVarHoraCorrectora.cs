using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Hora de la correctora (dato float hhmmss) mostrada como hora.
    /// </summary>
    public class UIVarHoraCorrectora : UIVariableSimple
    {
        public UIVarHoraCorrectora(VariableSimple var, UICorrectora ui)
            : base(var, ui)
        {
        }

        /// <summary>
        /// Displays the device time float as HH:mm:ss when Utilidades validates it; otherwise the
        /// base text is kept.
        /// </summary>
        protected override string representacion()
        {
            object dato = ((VariableSimple)Modelo).Dato;
            // The null test short-circuits before the unboxing cast, which requires Dato to be a
            // boxed float.
            if (dato == null || !Utilidades.esValidaTiempo((float)dato))
                return base.representacion();
            return Utilidades.convertirHora2DateTime((float)dato).ToString("HH:mm:ss");
        }
    }
}
