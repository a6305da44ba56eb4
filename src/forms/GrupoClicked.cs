/*
 * Declares two delegate types with the same signature, taking a UIGrupo and a UICorrectora and
 * returning nothing.
 */
namespace Correctoras.src.forms
{
    public delegate void DescargarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora);

    public delegate void EnviarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora);
}
