/*
 * Checkbox grid column whose header tooltip starts as the header text and can be replaced through
 * the write-only ColumnDescription.
 */
using System.Windows.Forms;

namespace Correctoras.src.forms.Custom
{
    public class CusDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public string ColumnDescription
        {
            set
            {
                setColumnDescription(value);
            }
        }

        public CusDataGridViewCheckBoxColumn() :
            base()
        {
            // Copies HeaderText only here, so later changes to HeaderText leave the tooltip
            // unchanged.
            this.HeaderCell.ToolTipText = this.HeaderText;
        }

        private void setColumnDescription(string text)
        {
            this.HeaderCell.ToolTipText = text;
        }
    }
}
