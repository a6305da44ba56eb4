using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Grupo de variables Si/No (p. ej. las que se muestran en el display): el valor se ve como casilla.
    /// </summary>
    public class UIGrupoDisplayVariables : UIGrupoDeSimples
    {
        public UIGrupoDisplayVariables(Grupo g, UICorrectora ui)
            : base(g, ui)
        {
        }

        public override void cargarColumnas()
        {
            base.cargarColumnas();
            DataGridView grid = this.Correctora.GridEditoresDeVariables;
            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
            check.Name = grid.Columns[1].Name;
            check.Width = grid.Columns[1].Width;
            check.SortMode = DataGridViewColumnSortMode.NotSortable;
            grid.Columns.RemoveAt(1);
            grid.Columns.Insert(1, check);
        }
    }
}
