using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Se invoca al pintar cada celda del editor de variables, con la variable que muestra su fila.
    /// </summary>
    public delegate void DibujadorVariable(Variable v, DataGridViewRow selectedRow, DataGridViewCellPaintingEventArgs e);
}
