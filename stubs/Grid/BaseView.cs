// Stand-in for the commercial grid library: the view base class, view enums and focus events.
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base;

public enum ShowFilterPanelMode { Default, ShowAlways, Never }
public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

public class FocusedRowChangedEventArgs : EventArgs
{
    public int PrevFocusedRowHandle { get; internal set; }
    public int FocusedRowHandle { get; internal set; }
}

public class FocusedColumnChangedEventArgs : EventArgs
{
    public GridColumn PrevFocusedColumn { get; internal set; }
    public GridColumn FocusedColumn { get; internal set; }
}

public abstract class BaseView : Component, ISupportInitialize
{
    public string Name { get; set; }
    public abstract void BeginInit();
    public abstract void EndInit();
    internal abstract void Attach(GridControl grid);
    internal abstract void OnDataChanged();
    internal abstract void OnListChanged(ListChangedEventArgs e);
    internal abstract void OnLayoutChanged();
}
