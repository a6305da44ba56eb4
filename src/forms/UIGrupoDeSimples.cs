/*
 * Group view for plain variables laid out in the corrector's editor grid. It wraps each simple
 * variable of the group in a UI object and sizes two or three grid columns to their widest text:
 * description, value, and unit when any variable has one. It also builds the group's context menu,
 * which offers download always and send only for editable groups. Each time the menu opens, its
 * items are enabled only for a logged-in user on a corrector that is not busy. Lookup by model
 * searches the wrapped list, so it finds only variables added through cargarItems or
 * agregarVariable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Correctoras.src;
using Correctoras.src.core;

namespace Correctoras.src.forms
{
    public class UIGrupoDeSimples : UIGrupo
    {
        #region variables de Miembro

        private List<UIVariableSimple> uivarsimples;

        #endregion

        #region Constructores
        public UIGrupoDeSimples(Grupo g, UICorrectora ui)
            : base(g, ui)
        {
            uivarsimples = new List<UIVariableSimple>();
        }
        #endregion

        #region Métodos Públicos



        public bool tengoVariable(VariableSimple var)
        {
            return (this.variable(var) != null);
        }

        /// <summary>
        /// Linear search that returns the first wrapper whose model compares equal to v (CompareTo
        /// yields 0), or null when none does; tengoVariable relies on that null.
        /// </summary>
        public UIVariableSimple variable(VariableSimple v)
        {
            UIVariableSimple vs = null;
            foreach (UIVariableSimple uivs in uivarsimples)
            {
                if (uivs.Modelo.CompareTo(v) == 0)
                {
                    vs = uivs;
                    break;
                }
            }
            return vs;
        }
        #endregion


        #region Métodos virtuales

        /// <summary>
        /// Sets each column's width and sort mode by index i, so it assumes the grid holds no
        /// columns before this call. The column count comes from whether any variable has a unit.
        /// </summary>
        public override void cargarColumnas()
        {
            int numeroColumnas = this.obtenerNumeroColumnas();
            for (int i = 0; i < numeroColumnas; i++)
            {
                this.Correctora.GridEditoresDeVariables.Columns.Add("col_" + i.ToString(), "");
                this.Correctora.GridEditoresDeVariables.Columns[i].Width = this.anchoDeColumna(i);
                this.Correctora.GridEditoresDeVariables.Columns[i].SortMode =
                              DataGridViewColumnSortMode.NotSortable;
            }

        }
        /// <summary>
        /// Entries of other variable kinds are skipped; crearVariable is the hook subclasses use to
        /// wrap each simple variable differently.
        /// </summary>
        public override void cargarItems()
        {
            foreach (Variable v in this.Modelo.Variables)
            {
                VariableSimple vs = v as VariableSimple;
                if (vs != null)
                {
                    UIVariableSimple uivs = crearVariable(vs);

                    uivarsimples.Add(uivs);
                }
            }
        }
        protected virtual UIVariableSimple crearVariable(VariableSimple vs)
        {
            
            return new UIVariableSimple(vs, this.Correctora);
        }
        /// <summary>
        /// Null wrappers are ignored rather than added to the list.
        /// </summary>
        protected virtual void agregarVariable(UIVariableSimple uiv)
        {
            if (uiv != null)
            uivarsimples.Add(uiv);
        }


        #endregion

        #region Métodos privados y protegidos.
        /// <summary>
        /// Número de columnas: tres si alguna variable tiene unidad, dos en otro caso
        /// </summary>
        /// <returns></returns>
        int obtenerNumeroColumnas()
        {
            int numeroColumnas = 2;

            foreach (VariableSimple vs in this.Modelo.Variables)
            {
                if (vs.Unidad != null && vs.Unidad.Length != 0)
                {
                    numeroColumnas = 3;
                    break;
                }
            }
            return numeroColumnas;
        }
        /// <summary>
        /// Collects one column's text for every variable, showing unset values as "Ninguno". It
        /// then measures the longest text plus seven spaces of padding in the grid's font. Any
        /// number outside 0 to 2 leaves the list empty, so the width is that of the padding alone.
        /// </summary>
        protected override int anchoDeColumna(int numero)
        {
            List<string> strings = new List<string>();
            switch (numero)
            {
                case 0:// descripcion
                    foreach (VariableSimple v in this.Modelo.Variables)
                    {
                        strings.Add(v.Descripcion);
                    }
                    break;
                case 1: // valor
                    foreach (VariableSimple v in this.Modelo.Variables)
                        if (v.Dato == null)
                            strings.Add("Ninguno");
                        else
                            strings.Add(v.interpretar(v.Dato));
                    break;
                case 2: // unidad
                    foreach (VariableSimple v in this.Modelo.Variables)
                    {
                        strings.Add(v.Unidad);
                    }
                    break;
            }

            return TextRenderer.MeasureText(stringMasLargo(
                      strings.ToArray()) + "       ",
                      this.Correctora.GridEditoresDeVariables.Font).Width;
        }

        protected override ContextMenu menuContextual()
        {
            MenuItem miDescargar = new MenuItem(MenuDescargaTexto, new
          EventHandler(this.DescargarClick));

            MenuItem miEnviar = new MenuItem(MenuEnviarTexto, new
         EventHandler(this.EnviarClick));
            List<MenuItem> mis = new List<MenuItem>();
            mis.Add(miDescargar);
            if (Modelo.Editable) mis.Add(miEnviar);
 

          
            ContextMenu menu = new ContextMenu(mis.ToArray());
            menu.Popup += new EventHandler(menuContextualDisplayed);
            return menu;
        }

        /// <summary>
        /// Runs on every popup, so enabling follows the current login and busy state rather than
        /// the state when the menu was built.
        /// </summary>
        void menuContextualDisplayed(object sender, EventArgs e)
        {
            foreach (MenuItem mi in (sender as ContextMenu).MenuItems)
            {
                mi.Enabled = Correctora.Modelo.HayUsuarioLogueado;
                mi.Enabled = !Correctora.Modelo.Ocupada && mi.Enabled;
            }
        }
        #endregion



        /// <summary>
        /// Raised through onVariableEditada, which skips the call when nothing is subscribed.
        /// </summary>
        public delegate void GrupoEditado(UIGrupoDeSimples uiGrupo, UIVariableSimple uiVariableSimple, UICorrectora uiCorrector, string nuevoValor);

        public event GrupoEditado onGrupoEditado;

        /// <summary>
        /// Este es el controlador que invoca el correspondiente handler del delegado
        /// (en caso de que esté suscrito).
        /// Para ello, comprueba primero que exista y después
        /// usa propiamente el delegado.
        /// </summary>
        /// <param name="uiVariableSimple"></param>
        /// <param name="uiCorrectora"></param>
        /// <param name="nuevoValor"></param>
        void onVariableEditada(UIVariableSimple uiVariableSimple, UICorrectora uiCorrectora,string nuevoValor)
        {
            if (onGrupoEditado != null)
            {//compruebo que esta suscrito
                onGrupoEditado(this, uiVariableSimple, uiCorrectora,nuevoValor);
            }
        }

        
    }

}
