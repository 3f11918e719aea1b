// Stand-in for the commercial grid library: cell state and hit information of the grid view.
using System;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

[Flags]
public enum GridRowCellState { Default = 0, Focused = 1, Selected = 2, FocusedCell = 4, GridFocused = 8 }

public class GridCellInfo
{
    public int RowHandle { get; internal set; }
    public GridColumn Column { get; internal set; }
    public GridRowCellState State { get; internal set; }
    public BaseEditViewInfo ViewInfo { get; internal set; }
}

public class GridHitInfo
{
    public bool InRowCell { get; internal set; }
    public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
    public GridColumn Column { get; internal set; }
}
