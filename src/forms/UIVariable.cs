/*
 * Base for the form-side wrappers of a Variable. It keeps the model and the owning UICorrectora
 * passed to the constructor, and exposes that correctora's editor grid so subclasses can add their
 * rows to it.
 */
using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    public abstract class UIVariable
    {
        public const string AssemblyName = "Correctoras";
        private UICorrectora uiCorrectora;
        private Variable model;

        public UIVariable(Variable v, UICorrectora ui)
        {
           model = v;
           uiCorrectora = ui;
        }
        public Variable Modelo
        {
            get { return model; }
        }

        public UICorrectora Correctora
        {
            get { return uiCorrectora; }
        }
        public DataGridView EditoresDeVariables
        {
            get { return Correctora.GridEditoresDeVariables; }
        }
    }// fin claes UIVariable
}
