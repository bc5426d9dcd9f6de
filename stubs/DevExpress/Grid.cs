// Stand-in for the DevExpress grid (commercial, served by no registry): the grid is a
// DataGridView that shows the rows of its DataSource/DataMember in its main view's columns.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        private GridView mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            BorderStyle = BorderStyle.None;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            ScrollBars = ScrollBars.Vertical;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersHeight = 20;
        }

        public GridView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                value.GridControl = this;
                Columns.AddRange(value.Columns.ToArray());
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : DataGridViewTextBoxColumn
    {
        public GridColumn()
        {
            DisplayFormat = new FormatInfo(DefaultCellStyle);
        }

        public string Caption
        {
            get { return HeaderText; }
            set { HeaderText = value; }
        }

        public string FieldName { set { DataPropertyName = value; } }
        public FormatInfo DisplayFormat { get; }
        public int GroupIndex { get; set; } = -1;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum RowVisibleState { Hidden, Visible, Partially }

    public class GridView
    {
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public GridControl GridControl { get; set; }
        public int RowCount => GridControl.Rows.Count;

        protected GridViewInfo ViewInfo => new GridViewInfo(GridControl);

        /// <summary>
        /// In this stub the visible index is returned unchanged. In DevExpress, group rows make
        /// visible indexes and row handles differ.
        /// </summary>
        public int GetVisibleRowHandle(int rowVisibleIndex) => rowVisibleIndex;

        public RowVisibleState IsRowVisible(int rowHandle)
        {
            int top = GridControl.ColumnHeadersHeight - GridControl.VerticalScrollingOffset;
            for (int i = 0; i < rowHandle; i++)
            {
                top += GridControl.Rows[i].Height;
            }
            int bottom = top + GridControl.Rows[rowHandle].Height;
            int height = GridControl.ClientSize.Height;
            if (top >= GridControl.ColumnHeadersHeight && bottom <= height)
            {
                return RowVisibleState.Visible;
            }
            return bottom <= GridControl.ColumnHeadersHeight || top >= height ? RowVisibleState.Hidden : RowVisibleState.Partially;
        }

        /// <summary>
        /// In this stub this only repaints, whereas DevExpress RefreshData reloads the view's data
        /// from its source.
        /// </summary>
        public void RefreshData() => GridControl.Invalidate();

        /// <summary>
        /// Rows are not grouped here: they are sorted by the grouped column, so that each group's
        /// rows stand together.
        /// </summary>
        public void ExpandAllGroups()
        {
            GridColumn group = Columns.Find(c => c.GroupIndex == 0);
            if (group != null)
            {
                GridControl.Sort(group, ListSortDirection.Ascending);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewRects
    {
        public Rectangle EmptyRows;
    }

    public class GridViewInfo
    {
        private readonly GridControl grid;

        public GridViewInfo(GridControl grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// This stub ignores the graphics and level arguments and returns the row's current height,
        /// where DevExpress measures the row.
        /// </summary>
        public int CalcRowHeight(Graphics graphics, int rowHandle, int level) => grid.Rows[rowHandle].Height;

        public GridViewRects ViewRects
        {
            get
            {
                Rectangle client = grid.ClientRectangle;
                int top = System.Math.Min(client.Bottom, grid.ColumnHeadersHeight + grid.Rows.GetRowsHeight(DataGridViewElementStates.Visible));
                return new GridViewRects { EmptyRows = Rectangle.FromLTRB(0, top, client.Right, client.Bottom) };
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : GridView { }
    public class BandedGridColumn : GridColumn { }
    public class GridBand { }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutView { }
}
