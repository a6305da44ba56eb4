/*
 * Date-and-time group view that takes the group's first variable as the date and its second as the
 * time. It wraps them in dedicated date and time editors instead of the generic simple-variable
 * wrapper.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using Correctoras.src.core;




#endregion


namespace Correctoras.src.forms
{
    public class UIGrupoFechaHora : UIGrupoDeSimples
    {
        #region variables de Miembro
        #endregion
        #region Constructores
        public UIGrupoFechaHora(Grupo g, UICorrectora ui)
            : base(g, ui)
        {
            System.Console.WriteLine();
        }
        #endregion
        #region Métodos públicos

        /// <summary>
        /// Expects at least two simple variables in that order.
        /// </summary>
        public override void cargarItems()
        {
            VariableSimple vsFecha = ((VariableSimple)Modelo.Variables[0]);
            VariableSimple vsHora = ((VariableSimple)Modelo.Variables[1]);

            UIVarFechaCorrectora varFecha = new UIVarFechaCorrectora(vsFecha, Correctora);
            UIVarHoraCorrectora varHora = new UIVarHoraCorrectora(vsHora, Correctora);
            agregarVariable(varFecha);
            agregarVariable(varHora);

        }

        #endregion

        #region Metodos Privados y protegidos
        #endregion

    }
}
