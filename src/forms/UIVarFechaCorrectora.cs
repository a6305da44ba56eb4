/*
 * Displays the device date float as dd/MM/yyyy when the Utilidades check accepts it; otherwise the
 * base representation is used.
 */
using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Fecha de la correctora (dato float mmddaa) mostrada como fecha.
    /// </summary>
    public class UIVarFechaCorrectora : UIVariableSimple
    {
        public UIVarFechaCorrectora(VariableSimple var, UICorrectora ui)
            : base(var, ui)
        {
        }

        protected override string representacion()
        {
            object dato = ((VariableSimple)Modelo).Dato;
            // The null check comes before the cast, and the cast unboxes, so Dato must hold a
            // boxed float.
            if (dato == null || !Utilidades.esValidaFecha((float)dato))
                return base.representacion();
            return Utilidades.convertirFecha2DateTime((float)dato).ToString("dd/MM/yyyy");
        }
    }
}
