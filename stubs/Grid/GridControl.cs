// Stand-in for the commercial grid library: the grid control. It hosts a WinForms DataGridView
// (docked Fill, reachable through Grid) and hands data, mouse and painting to its main view.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid;

public enum ColumnSortMode { Default, Value, DisplayText, Custom }

public class GridControl : Control, ISupportInitialize
{
    /// <summary>The handle of "no row".</summary>
    public const int InvalidRowHandle = int.MinValue;

    private readonly GridDataView mGrid;
    private object mDataSource;
    private BaseView mMainView;
    private int mInit;

    public GridControl()
    {
        mGrid = new GridDataView { Dock = DockStyle.Fill };
        Controls.Add(mGrid);
        // The menu is wired to the DataGridView, which is what the user right-clicks.
        ContextMenuStripChanged += (s, e) => mGrid.ContextMenuStrip = ContextMenuStrip;
    }

    protected override Size DefaultSize => new Size(400, 200);

    /// <summary>The DataGridView that shows the rows; tests may drive it as a user would.</summary>
    public DataGridView Grid => mGrid;

    public RangeCollection<RepositoryItem> RepositoryItems { get; } = new();
    public RangeCollection<BaseView> ViewCollection { get; } = new();
    public ToolTipController ToolTipController { get; set; }
    public BaseView FocusedView => mMainView;
    internal bool Initializing => mInit > 0;

    /// <summary>Usually a BindingSource; its ListChanged keeps the rows up to date.</summary>
    public object DataSource
    {
        get => mDataSource;
        set
        {
            if (ReferenceEquals(value, mDataSource)) return;
            if (mDataSource is IBindingList old) old.ListChanged -= OnListChanged;
            mDataSource = value;
            if (value is IBindingList list) list.ListChanged += OnListChanged;
            mMainView?.OnDataChanged();
        }
    }

    internal IList DataList => mDataSource as IList ?? (mDataSource as IListSource)?.GetList();

    public BaseView MainView
    {
        get => mMainView;
        set
        {
            if (value == mMainView) return;
            mMainView = value;
            value?.Attach(this);
        }
    }

    private void OnListChanged(object sender, ListChangedEventArgs e) => mMainView?.OnListChanged(e);

    public void BeginInit() => mInit++;

    public void EndInit()
    {
        if (mInit > 0 && --mInit == 0) mMainView?.OnLayoutChanged();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && mDataSource is IBindingList list) list.ListChanged -= OnListChanged;
        base.Dispose(disposing);
    }
}

/// <summary>
/// The DataGridView inside a GridControl. Clicks on cells, cell painting and the start of
/// editing go to the view, which does focus, selection, editing and drawing itself; keyboard,
/// scrolling and headers stay WinForms'.
/// </summary>
internal class GridDataView : DataGridView
{
    internal GridView View;
    private bool mOwnMouse;

    public GridDataView()
    {
        AllowUserToAddRows = false;
        AllowUserToDeleteRows = false;
        AllowUserToResizeRows = false;
        AllowUserToOrderColumns = false;
        SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        ShowCellToolTips = false;
        ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
        BackgroundColor = SystemColors.Window;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        HitTestInfo hit = HitTest(e.X, e.Y);
        mOwnMouse = View != null && hit.Type == DataGridViewHitTestType.Cell;
        if (!mOwnMouse)
        {
            base.OnMouseDown(e);
            return;
        }
        if (CanFocus && !ContainsFocus) Focus();
        View.OnCellMouseDown(hit.RowIndex, hit.ColumnIndex, e.Button, ModifierKeys);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (!mOwnMouse)
        {
            base.OnMouseUp(e);
            return;
        }
        mOwnMouse = false;
        HitTestInfo hit = HitTest(e.X, e.Y);
        if (hit.Type == DataGridViewHitTestType.Cell) View.OnCellMouseUp(hit.RowIndex, hit.ColumnIndex, e.Button);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        View?.OnGridMouseMove(e.Location);
    }

    protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
    {
        View?.PaintCell(e);
        if (!e.Handled) base.OnCellPainting(e);
    }

    /// <summary>Enter and Escape in an open cell editor go to the editor (post or cancel), not to row navigation.</summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
        if (View?.ActiveEditor != null && (keyData == Keys.Enter || keyData == Keys.Escape)) return false;
        return base.ProcessDialogKey(keyData);
    }

    protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
    {
        if (View == null) base.OnCellBeginEdit(e);
        else View.OnDgvBeginEdit(e);
    }

    protected override void OnCurrentCellChanged(EventArgs e)
    {
        base.OnCurrentCellChanged(e);
        View?.OnDgvCurrentCellChanged();
    }

    protected override void OnSelectionChanged(EventArgs e)
    {
        base.OnSelectionChanged(e);
        View?.OnDgvSelectionChanged();
    }

    protected override void OnScroll(ScrollEventArgs e)
    {
        base.OnScroll(e);
        View?.PlaceEditor();
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);
        View?.PlaceEditor();
    }
}
