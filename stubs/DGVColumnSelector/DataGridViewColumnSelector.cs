/*
 * Stand-in for DGVColumnSelector (DataGridViewColumnSelector), a source-only component that no
 * package registry serves. A right click on a column header of the grid opens a checked list of
 * its columns; ticking or unticking one shows or hides that column. The list is at most MaxHeight
 * pixels high and Width pixels wide. A grid has one selector at a time: a new one replaces the
 * grid's earlier one, so callers may make one on every refresh.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DGVColumnSelector
{
    public class DataGridViewColumnSelector
    {
        private static readonly ConditionalWeakTable<DataGridView, DataGridViewColumnSelector> Attached = new ConditionalWeakTable<DataGridView, DataGridViewColumnSelector>();

        public int MaxHeight = 300;
        public int Width = 200;

        private readonly DataGridView grid;

        public DataGridViewColumnSelector(DataGridView grid)
        {
            this.grid = grid;
            DataGridViewColumnSelector earlier;
            if (Attached.TryGetValue(grid, out earlier))
            {
                grid.CellMouseClick -= earlier.Grid_CellMouseClick;
                Attached.Remove(grid);
            }
            Attached.Add(grid, this);
            grid.CellMouseClick += Grid_CellMouseClick;
        }

        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.RowIndex != -1)
            {
                return;
            }
            CheckedListBox list = new CheckedListBox();
            list.CheckOnClick = true;
            list.BorderStyle = BorderStyle.None;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                list.Items.Add(column.HeaderText, column.Visible);
            }
            list.ItemCheck += (s, args) => grid.Columns[args.Index].Visible = args.NewValue == CheckState.Checked;
            list.Width = Width;
            list.Height = Math.Min(MaxHeight, list.ItemHeight * Math.Max(list.Items.Count, 1) + 4);

            ToolStripControlHost host = new ToolStripControlHost(list);
            host.Padding = Padding.Empty;
            host.Margin = Padding.Empty;
            host.AutoSize = false;
            host.Size = list.Size;
            ToolStripDropDown popup = new ToolStripDropDown();
            popup.Padding = Padding.Empty;
            popup.Items.Add(host);
            popup.Closed += (s, args) => popup.Dispose();
            popup.Show(grid, grid.PointToClient(Control.MousePosition));
        }
    }
}
