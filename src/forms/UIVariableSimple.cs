/*
 * Shows one VariableSimple as a single grid row of description, value and unit, added during
 * construction. When the grid's second column is a checkbox column the value cell gets a bool;
 * otherwise it gets the text from representacion(). Subclasses can override representacion(), and
 * Representacion() exposes the same text publicly.
 */
using System;
using System.Windows.Forms;
using Correctoras.src.core;

namespace Correctoras.src.forms
{
    public class UIVariableSimple : UIVariable
    {
        private VariableSimple var;

        public UIVariableSimple(VariableSimple var, UICorrectora ui)
            : base(var, ui)
        {
            this.var = var;
            DataGridViewCheckBoxColumn checkColumn = null;
            DataGridViewColumn column = Correctora.GridEditoresDeVariables.Columns[1];
            if (Correctora.GridEditoresDeVariables.Columns.Count >= 2 && column is DataGridViewCheckBoxColumn)
            {
                checkColumn = (DataGridViewCheckBoxColumn)column;
            }
            if (checkColumn != null)
            {	// si la columna en la cual se pretende colocar el contenido es de tipo CheckBox
                // Only the exact text "Si" checks the box; a null Dato gives "Ninguno" and so an
                // unchecked cell.
                bool val = representacion().Equals("Si"); //realiza la comparación de cadenas, regresa verdadero si son iguales
                Correctora.GridEditoresDeVariables.Rows.Add(
                    var.Descripcion, val, var.Unidad);
            }
            else {
                Correctora.GridEditoresDeVariables.Rows.Add(
                    var.Descripcion, representacion(), var.Unidad);
            }
        }

        public int MaximoLargo
        {
            get
            {
                return Utilidades.maximaLongitud(var);
            }
        }

        protected virtual string representacion()
        {
            string re = "";

            // A null Dato never reaches interpretar and is shown as "Ninguno" instead.
            if (((VariableSimple)Modelo).Dato == null)
            {
                re = "Ninguno";
            }
            else
            {
                re = ((VariableSimple)Modelo).interpretar(((VariableSimple)Modelo).Dato);
            }

            return re;
        }

        /// <summary>
        /// Public wrapper so outside code gets the same text, including any subclass override.
        /// </summary>
        public string Representacion()
        {
            return representacion();
        }
    }
}
