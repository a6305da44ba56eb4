using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Grupo de valores instantáneos (sólo lectura): se descargan del equipo, no se envían.
    /// </summary>
    public class UIGrupoActualesInstantaneos : UIGrupoDeSimples
    {
        public UIGrupoActualesInstantaneos(Grupo g, UICorrectora ui)
            : base(g, ui)
        {
        }
    }
}
