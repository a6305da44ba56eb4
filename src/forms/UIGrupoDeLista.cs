/*
 * Fills the UICorrectora's shared grid from a group whose first variable is a VariableLista.
 * cargarColumnas adds one non-sortable column per list column, each sized by anchoDeColumna, and
 * cargarItems adds one row per item, formatting each value with texto. The context menu always
 * offers download and cancel. It offers edit (and send, if there is a write function) only for
 * editable groups, and page navigation only when there is more than one page. Edit, page and
 * cancel clicks are not handled here: they are raised as events to subscribers. Menu items are
 * re-enabled on each popup from the busy and login state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Grupo cuya única variable es una lista (eventos, alarmas, históricos, calibraciones...):
    /// una columna por columna de la lista y una fila por entrada.
    /// </summary>
    public class UIGrupoDeLista : UIGrupo
    {
        /// <summary>
        /// Shared signature for the four menu events; handlers receive this group and its
        /// UICorrectora.
        /// </summary>
        public delegate void GrupoListaClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora);

        #region manejadores de eventos publicos
        public event GrupoListaClicked OnEditar;
        public event GrupoListaClicked OnPaginaSiguiente;
        public event GrupoListaClicked OnPaginaAnterior;
        public event GrupoListaClicked OnCancelar;
        #endregion

        #region Menu Contextual
        public const string MenuEditarTexto = "Editar";
        public const string MenuPaginaAnteriorTexto = "Página anterior";
        public const string MenuPaginaSiguienteTexto = "Página siguiente";
        public const string MenuCancelarTexto = "Cancelar";
        #endregion

        #region Constructores
        public UIGrupoDeLista(Grupo g, UICorrectora ui)
            : base(g, ui)
        {
        }
        #endregion

        #region Propiedades
        public VariableLista Lista
        {
            // The list must be the group's first variable; otherwise the cast throws
            // InvalidCastException.
            get { return (VariableLista)this.Modelo.Variables[0]; }
        }
        #endregion

        #region Métodos virtuales
        public override void cargarColumnas()
        {
            DataGridView grid = this.Correctora.GridEditoresDeVariables;
            string[] columnas = this.Lista.Columnas;
            // Columns[i] refers to the column just added only when the grid starts with no
            // columns, because the loop index is used both for the new column's name and for the
            // width and sort settings.
            for (int i = 0; i < columnas.Length; i++)
            {
                grid.Columns.Add("col_" + i.ToString(), columnas[i]);
                grid.Columns[i].Width = this.anchoDeColumna(i);
                grid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        public override void cargarItems()
        {
            DataGridView grid = this.Correctora.GridEditoresDeVariables;
            foreach (object[] item in this.Lista.Items)
                grid.Rows.Add(Array.ConvertAll(item, texto));
        }

        protected override int anchoDeColumna(int numero)
        {
            // The width must fit the header and every cell in that column. The longest text,
            // padded with five spaces, is measured in pixels with the grid's own font.
            List<string> strings = new List<string>();
            strings.Add(this.Lista.Columnas[numero]);
            foreach (object[] item in this.Lista.Items)
                strings.Add(texto(item[numero]));
            return TextRenderer.MeasureText(stringMasLargo(strings.ToArray()) + "     ",
                this.Correctora.GridEditoresDeVariables.Font).Width;
        }

        protected override ContextMenu menuContextual()
        {
            List<MenuItem> mis = new List<MenuItem>();
            mis.Add(new MenuItem(MenuDescargaTexto, new EventHandler(this.DescargarClick)));
            if (this.Modelo.Editable)
            {
                if (this.Modelo.TengoFuncEscritura)
                    mis.Add(new MenuItem(MenuEnviarTexto, new EventHandler(this.EnviarClick)));
                // Editing needs only an editable group, whereas Enviar also needs a write
                // function.
                mis.Add(new MenuItem(MenuEditarTexto, (s, e) => lanzar(OnEditar)));
            }
            if (this.Lista.PaginasTotales > 1)
            {
                mis.Add(new MenuItem(MenuPaginaAnteriorTexto, (s, e) => lanzar(OnPaginaAnterior)));
                mis.Add(new MenuItem(MenuPaginaSiguienteTexto, (s, e) => lanzar(OnPaginaSiguiente)));
            }
            mis.Add(new MenuItem(MenuCancelarTexto, (s, e) => lanzar(OnCancelar)));

            ContextMenu menu = new ContextMenu(mis.ToArray());
            // Enabled states are recomputed on every Popup rather than when the menu is built, so
            // they reflect the device as it is when the menu opens.
            menu.Popup += new EventHandler(menuContextualDisplayed);
            return menu;
        }
        #endregion

        #region Métodos privados y protegidos
        void menuContextualDisplayed(object sender, EventArgs e)
        {
            Correctora c = this.Correctora.Modelo;
            foreach (MenuItem mi in (sender as ContextMenu).MenuItems)
            {
                // Items are matched by their text, so the menu texts must stay distinct. Editar
                // needs only a non-busy device and no login. Cancelar is enabled only while the
                // device is busy. Every other item (download, send, pages) needs a logged-in user
                // and a non-busy device.
                if (mi.Text == MenuEditarTexto)
                    mi.Enabled = !c.Ocupada;
                else if (mi.Text == MenuCancelarTexto)
                    mi.Enabled = c.Ocupada;
                else
                    mi.Enabled = c.HayUsuarioLogueado && !c.Ocupada;
            }
        }

        void lanzar(GrupoListaClicked evento)
        {
            // Without a subscriber the click is ignored.
            if (evento != null)
                evento(this, this.Correctora);
        }

        static string texto(object valor)
        {
            // Dates use a fixed day/month/year format. Floats and doubles keep up to four decimals
            // and drop trailing zeros, using the current culture's separator: 2.5f gives "2.5" and
            // 1.23456 gives "1.2346". Any other value goes through Convert.ToString, which turns
            // null into an empty string.
            if (valor is DateTime)
                return ((DateTime)valor).ToString("dd/MM/yyyy HH:mm:ss");
            if (valor is float || valor is double)
                return Convert.ToDouble(valor).ToString("0.####");
            return Convert.ToString(valor);
        }
        #endregion
    }
}
