// Stand-in for the commercial grid library: the grid view and its event data and options. Rows,
// focus, selection and grouping are kept here; the DataGridView of the GridControl shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid;

/// <summary>
/// The stub's grid view keeps its own row order, focus and selection, and mirrors them onto a
/// WinForms DataGridView, which only displays them. Opening the view, setting its grid or ending an
/// init rebuilds the columns; a data or grouping change re-reads the list. The row order is a
/// stable sort of data-source indices by the grouped columns first, then the sorted ones. Focus and
/// selection follow their row objects across a reload. Mouse and keyboard changes reported by the
/// DataGridView are applied back through the same focus and selection paths. The mSync flag stops
/// the view's own pushes from echoing back as user changes.
/// </summary>
public enum DrawFocusRectStyle { CellFocus, RowFocus, None }

public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

public class CustomRowCellEditEventArgs : EventArgs
{
    public int RowHandle { get; internal set; }
    public GridColumn Column { get; internal set; }
    public RepositoryItem RepositoryItem { get; set; }
}

public class RowCellStyleEventArgs : EventArgs
{
    public int RowHandle { get; internal set; }
    public GridColumn Column { get; internal set; }
    public AppearanceObject Appearance { get; internal set; }
}

public class CustomColumnSortEventArgs : EventArgs
{
    public GridColumn Column { get; internal set; }
    public object Value1 { get; internal set; }
    public object Value2 { get; internal set; }
    public int Result { get; set; }
    public bool Handled { get; set; }
}

public class GridOptionsBehavior
{
    public EditorShowMode EditorShowMode { get; set; }
    public bool ImmediateUpdateRowPosition { get; set; } = true;
}

public class GridOptionsCustomization
{
    public bool AllowFilter { get; set; } = true;
    public bool AllowQuickHideColumns { get; set; } = true;
    public bool AllowColumnMoving { get; set; } = true;
}

public class GridOptionsMenu
{
    public bool EnableColumnMenu { get; set; } = true;
    public bool EnableFooterMenu { get; set; } = true;
    public bool EnableGroupPanelMenu { get; set; } = true;
}

public class GridOptionsSelection
{
    public bool MultiSelect { get; set; }
    public bool EnableAppearanceFocusedCell { get; set; } = true;
    public bool EnableAppearanceFocusedRow { get; set; } = true;
}

public class GridOptionsView
{
    public bool EnableAppearanceEvenRow { get; set; }
    public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    public bool ShowGroupPanel { get; set; } = true;
    public bool ShowIndicator { get; set; } = true;
    public bool ShowColumnHeaders { get; set; } = true;
    public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
    public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
}

public class GridViewAppearances
{
    public AppearanceObject EvenRow { get; } = new();
    public AppearanceObject HideSelectionRow { get; } = new();
    public AppearanceObject HorzLine { get; } = new();
    public AppearanceObject VertLine { get; } = new();
}

/// <summary>
/// A table view over the GridControl's data source. Row handle = position in the shown order,
/// data source index = position in the list; a column's GroupIndex orders (groups) the rows.
/// Focus and selection are kept here and pushed to the DataGridView, which only shows them.
/// </summary>
public partial class GridView : BaseView
{
    private const int Invalid = int.MinValue; // GridControl.InvalidRowHandle

    private GridControl mGrid;
    private List<int> mOrder = new();        // handle -> data source index
    private List<object> mRows = new();   // handle -> row object, as last read
    private readonly List<GridColumn> mShown = new(); // DataGridView column -> column
    private readonly SortedSet<int> mSelected = new();
    private readonly HashSet<GridColumn> mMultiEdit = new();
    private int mFocused = Invalid, mAnchor = Invalid, mDownRow = Invalid, mInit, mGroupCount;
    private GridColumn mFocusedColumn, mDownColumn;
    private bool mSync;

    public GridView()
    {
        Columns = new GridColumnCollection(this);
        SortInfo.Changed = () => GroupCount = mGroupCount;
    }

    public GridColumnCollection Columns { get; }
    public RangeCollection<GridColumnSortInfo> SortInfo { get; } = new();
    public GridOptionsBehavior OptionsBehavior { get; } = new();
    public GridOptionsCustomization OptionsCustomization { get; } = new();
    public GridOptionsMenu OptionsMenu { get; } = new();
    public GridOptionsSelection OptionsSelection { get; } = new();
    public GridOptionsView OptionsView { get; } = new();
    public GridViewAppearances Appearance { get; } = new();
    public string PaintStyleName { get; set; }
    public DrawFocusRectStyle FocusRectStyle { get; set; }
    public ShowButtonModeEnum ShowButtonMode { get; set; }

    public event RowCellCustomDrawEventHandler CustomDrawCell;
    public event RowCellStyleEventHandler RowCellStyle;
    public event CustomRowCellEditEventHandler CustomRowCellEdit;
    public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
    public event SelectionChangedEventHandler SelectionChanged;
    public event CancelEventHandler ShowingEditor;
    public event FocusedRowChangedEventHandler FocusedRowChanged;
    public event FocusedColumnChangedEventHandler FocusedColumnChanged;
    public event CustomColumnSortEventHandler CustomColumnSort;
    public event InvalidValueExceptionEventHandler InvalidValueException;

    public GridControl GridControl
    {
        get => mGrid;
        set { if (value != null) Attach(value); }
    }

    private bool IsReady => mGrid != null && mInit == 0 && !mGrid.Initializing;
    private IList List => mGrid?.DataList;
    private DataGridView Dgv => mGrid?.Grid;
    private bool IsValid(int h) => h >= 0 && h < mOrder.Count && mOrder[h] < (List?.Count ?? 0);
    private object RowAt(int h) => h >= 0 && h < mRows.Count ? mRows[h] : null;
    private int IndexOfRow(object row) => row == null ? -1 : mRows.FindIndex(r => ReferenceEquals(r, row));
    private GridColumn ColumnAt(int index) => index >= 0 && index < mShown.Count ? mShown[index] : null;
    private bool IsFocusable(GridColumn c) => c != null && mShown.Contains(c) && c.OptionsColumn.AllowFocus;

    public override void BeginInit() => mInit++;

    public override void EndInit()
    {
        if (mInit > 0 && --mInit == 0) OnLayoutChanged();
    }

    internal override void Attach(GridControl grid)
    {
        if (grid == mGrid) return;
        mGrid = grid;
        ((GridDataView)grid.Grid).View = this;
        if (grid.MainView != this) grid.MainView = this;
        OnLayoutChanged();
    }

    internal override void OnLayoutChanged()
    {
        if (!IsReady) return;
        ApplyGroupCount();
        RebuildColumns();
    }

    internal void OnGroupingChanged() { if (IsReady) Reload(); }
    internal override void OnDataChanged() { if (IsReady) Reload(); }

    internal override void OnListChanged(ListChangedEventArgs e)
    {
        if (!IsReady) return;
        if (e.ListChangedType == ListChangedType.ItemChanged && mOrder.Count == (List?.Count ?? 0)) RefreshRow(mOrder.IndexOf(e.NewIndex));
        else Reload();
    }

    internal void AddMultiEditColumns(IEnumerable<GridColumn> columns) => mMultiEdit.UnionWith(columns.Where(c => c != null));

    /// <summary>Shows the visible columns in VisibleIndex order, then the rows.</summary>
    private void RebuildColumns()
    {
        DataGridView g = Dgv;
        HideEditor();
        mSync = true;
        try
        {
            g.Rows.Clear();
            g.Columns.Clear();
            mShown.Clear();
            g.MultiSelect = OptionsSelection.MultiSelect;
            g.RowHeadersVisible = OptionsView.ShowIndicator;
            g.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            bool horz = OptionsView.ShowHorizontalLines != DefaultBoolean.False, vert = OptionsView.ShowVerticalLines != DefaultBoolean.False;
            g.CellBorderStyle = horz && vert ? DataGridViewCellBorderStyle.Single : horz ? DataGridViewCellBorderStyle.SingleHorizontal
                : vert ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            if (Appearance.HorzLine.Options.UseBackColor && Appearance.HorzLine.BackColor.A == 255) g.GridColor = Appearance.HorzLine.BackColor;
            foreach (GridColumn c in Columns.Cast<GridColumn>().Where(c => c.Visible)
                .OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ThenBy(c => Columns.IndexOf(c)))
            {
                g.Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = c.Name,
                    HeaderText = c.ToString(),
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    Width = Math.Max(5, c.Width),
                    FillWeight = Math.Max(1, c.Width),
                    AutoSizeMode = c.OptionsColumn.FixedWidth ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill,
                    Resizable = c.OptionsColumn.AllowSize ? DataGridViewTriState.True : DataGridViewTriState.False,
                });
                mShown.Add(c);
            }
        }
        finally
        {
            mSync = false;
        }
        if (!IsFocusable(mFocusedColumn)) SetFocusedColumnCore(mShown.FirstOrDefault(c => c.OptionsColumn.AllowFocus), false);
        Reload();
    }

    /// <summary>Re-reads the list and re-orders the rows; focus and selection follow their row objects.</summary>
    private void Reload()
    {
        if (!IsReady) return;
        object focusedRow = RowAt(mFocused);
        List<object> selectedRows = mSelected.Select(RowAt).ToList();
        int oldFocused = mFocused;
        int[] oldSelected = mSelected.ToArray();
        HideEditor();
        // Grouping in this stub only puts the grouped columns first among the sort keys, so every
        // handle is a data row; DevExpress instead inserts group rows that have negative handles.
        mOrder = ComputeOrder();
        IList list = List;
        mRows = mOrder.Select(i => list[i]).ToList();
        int n = mOrder.Count, focused = IndexOfRow(focusedRow);
        mFocused = focused >= 0 ? focused : n == 0 ? Invalid : Math.Max(0, Math.Min(oldFocused, n - 1));
        mSelected.Clear();
        mSelected.UnionWith(selectedRows.Select(IndexOfRow).Where(h => h >= 0));
        if (mAnchor >= n) mAnchor = Invalid;
        FillGrid();
        if (oldFocused != mFocused || !ReferenceEquals(focusedRow, RowAt(mFocused)))
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs { PrevFocusedRowHandle = oldFocused, FocusedRowHandle = mFocused });
        if (!oldSelected.SequenceEqual(mSelected)) RaiseSelectionChanged();
    }

    /// <summary>Data source indices ordered by the grouped columns, then the sorted ones (stable).</summary>
    private List<int> ComputeOrder()
    {
        IList list = List;
        List<int> order = Enumerable.Range(0, list?.Count ?? 0).ToList();
        List<GridColumn> keys = Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex)
            .Concat(SortInfo.Select(s => s.Column).Where(c => c != null && c.GroupIndex < 0 && Columns.IndexOf(c) >= 0)).ToList();
        if (keys.Count == 0 || order.Count < 2) return order;
        object[][] values = keys.Select(k => order.Select(i => SafeValue(list[i], k)).ToArray()).ToArray();
        order.Sort((a, b) =>
        {
            for (int k = 0; k < keys.Count; k++)
            {
                int r = CompareValues(keys[k], values[k][a], values[k][b]);
                if (r != 0) return keys[k].SortOrder == ColumnSortOrder.Descending ? -r : r;
            }
            return a.CompareTo(b);
        });
        return order;
    }

    private int CompareValues(GridColumn column, object v1, object v2)
    {
        if (column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
        {
            var e = new CustomColumnSortEventArgs { Column = column, Value1 = v1, Value2 = v2 };
            CustomColumnSort(this, e);
            if (e.Handled) return e.Result;
        }
        if (v1 == null || v2 == null) return v1 == null ? (v2 == null ? 0 : -1) : 1;
        if (v1 is IComparable c && v1.GetType() == v2.GetType()) return c.CompareTo(v2);
        return string.Compare(v1.ToString(), v2.ToString(), StringComparison.CurrentCulture);
    }

    private void ApplyGroupCount()
    {
        for (int i = 0; i < SortInfo.Count; i++)
        {
            GridColumn c = SortInfo[i].Column;
            if (c == null) continue;
            c.SortOrder = SortInfo[i].SortOrder;
            if (i < mGroupCount) c.SetGroupIndexCore(i);
        }
    }

    /// <summary>
    /// The row object's property named by FieldName, read through its runtime type, else through one
    /// of its interfaces (the list's item type is usually an internal interface of the project).
    /// </summary>
    private PropertyDescriptor FindProperty(object row, string field)
    {
        if (row == null || string.IsNullOrEmpty(field)) return null;
        PropertyDescriptor pd = TypeDescriptor.GetProperties(row)[field];
        foreach (Type t in row.GetType().GetInterfaces())
            pd = pd ?? TypeDescriptor.GetProperties(t)[field];
        return pd;
    }

    private object SafeValue(object row, GridColumn column)
    {
        try
        {
            return FindProperty(row, column.FieldName)?.GetValue(row);
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static string DisplayText(object value) => Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";

    private void SetValue(object row, GridColumn column, object value)
    {
        PropertyDescriptor pd = FindProperty(row, column.FieldName);
        if (pd == null || pd.IsReadOnly) throw new InvalidOperationException("The field '" + column.FieldName + "' cannot be written.");
        pd.SetValue(row, ConvertTo(value, pd.PropertyType));
    }

    /// <summary>Strings (and other values) are converted to the property's type; a fitting object is kept as it is.</summary>
    private static object ConvertTo(object value, Type type)
    {
        if (value == null || type.IsInstanceOfType(value)) return value;
        if (type == typeof(string)) return DisplayText(value);
        Type target = Nullable.GetUnderlyingType(type) ?? type;
        TypeConverter converter = TypeDescriptor.GetConverter(target);
        if (value is string s && converter.CanConvertFrom(typeof(string))) return converter.ConvertFromString(null, CultureInfo.CurrentCulture, s);
        if (converter.CanConvertFrom(value.GetType())) return converter.ConvertFrom(value);
        return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
    }

    public int RowCount => mOrder.Count;
    public object GetRow(int rowHandle) => IsValid(rowHandle) ? List[mOrder[rowHandle]] : null;
    public int GetDataSourceRowIndex(int rowHandle) => IsValid(rowHandle) ? mOrder[rowHandle] : Invalid;

    public int GetRowHandle(int dataSourceIndex)
    {
        int h = mOrder.IndexOf(dataSourceIndex);
        return h < 0 ? Invalid : h;
    }

    public object GetRowCellValue(int rowHandle, GridColumn column)
    {
        object row = GetRow(rowHandle);
        return column == null ? null : FindProperty(row, column.FieldName)?.GetValue(row);
    }

    /// <summary>Negative when there is no row; setting an invalid handle is ignored.</summary>
    public int FocusedRowHandle
    {
        get => mFocused;
        set { if (IsValid(value)) SetFocusedRowCore(value, true); }
    }

    public GridColumn FocusedColumn
    {
        get => mFocusedColumn;
        set { if (value == null || IsFocusable(value)) SetFocusedColumnCore(value, true); }
    }

    private void SetFocusedRowCore(int h, bool push)
    {
        if (h == mFocused || !TryCloseEditor()) return;
        int old = mFocused;
        mFocused = h;
        if (push) PushState();
        else Invalidate();
        FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs { PrevFocusedRowHandle = old, FocusedRowHandle = h });
    }

    private void SetFocusedColumnCore(GridColumn column, bool push)
    {
        if (column == mFocusedColumn || !TryCloseEditor()) return;
        GridColumn old = mFocusedColumn;
        mFocusedColumn = column;
        if (push) PushState();
        else Invalidate();
        FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs { PrevFocusedColumn = old, FocusedColumn = column });
    }

    public bool IsRowSelected(int rowHandle) =>
        OptionsSelection.MultiSelect ? mSelected.Contains(rowHandle) : rowHandle == mFocused && IsValid(rowHandle);

    /// <summary>The selected rows; without MultiSelect, the focused row.</summary>
    public int[] GetSelectedRows() =>
        OptionsSelection.MultiSelect ? mSelected.ToArray() : IsValid(mFocused) ? new[] { mFocused } : new int[0];

    public void SelectRow(int rowHandle)
    {
        if (OptionsSelection.MultiSelect && IsValid(rowHandle) && mSelected.Add(rowHandle)) SelectionDone();
    }

    public void SelectAll()
    {
        if (!OptionsSelection.MultiSelect || mSelected.Count == RowCount) return;
        mSelected.UnionWith(Enumerable.Range(0, RowCount));
        SelectionDone();
    }

    public void ClearSelection()
    {
        if (mSelected.Count == 0) return;
        mSelected.Clear();
        SelectionDone();
    }

    private void SelectionDone()
    {
        PushState();
        RaiseSelectionChanged();
    }

    private void RaiseSelectionChanged()
    {
        Invalidate();
        SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
    }

    /// <summary>
    /// This is empty in this stub, unlike DevExpress, where it expands every group row; here
    /// grouping creates no group rows, so there is nothing to expand.
    /// </summary>
    public void ExpandAllGroups() { }

    public void ClearGrouping()
    {
        foreach (GridColumn c in Columns) c.SetGroupIndexCore(-1);
        GroupCount = 0;
    }

    public int GroupCount
    {
        get => Columns.Cast<GridColumn>().Count(c => c.GroupIndex >= 0);
        set
        {
            mGroupCount = value;
            ApplyGroupCount();
            OnGroupingChanged();
        }
    }

    public int TopRowIndex
    {
        get => Dgv == null || Dgv.RowCount == 0 ? 0 : Math.Max(0, Dgv.FirstDisplayedScrollingRowIndex);
        set
        {
            if (Dgv == null || Dgv.RowCount == 0) return;
            try
            {
                Dgv.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(value, Dgv.RowCount - 1));
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    public void MakeRowVisible(int rowHandle, bool invalidate)
    {
        // The invalidate argument is ignored in this stub, whereas DevExpress uses it to decide
        // whether the view is redrawn. Here an undisplayed row is simply scrolled to the top
        // through TopRowIndex.
        if (Dgv != null && rowHandle >= 0 && rowHandle < Dgv.RowCount && !Dgv.Rows[rowHandle].Displayed) TopRowIndex = rowHandle;
    }

    public void RefreshData() => Reload();
    public void Invalidate() => Dgv?.Invalidate();

    public void RefreshRow(int rowHandle)
    {
        if (Dgv == null || !IsValid(rowHandle) || rowHandle >= Dgv.RowCount) return;
        FillRow(rowHandle);
        Dgv.InvalidateRow(rowHandle);
    }

    public GridHitInfo CalcHitInfo(Point pt)
    {
        var info = new GridHitInfo();
        if (Dgv == null) return info;
        DataGridView.HitTestInfo t = Dgv.HitTest(pt.X - Dgv.Left, pt.Y - Dgv.Top);
        info.Column = ColumnAt(t.ColumnIndex);
        if (t.Type == DataGridViewHitTestType.Cell && IsValid(t.RowIndex))
        {
            info.RowHandle = t.RowIndex;
            info.InRowCell = true;
        }
        return info;
    }

    /// <summary>Does what a left click on the cell does (Ctrl or Shift held if given).</summary>
    public void ClickCell(int rowHandle, GridColumn column, Keys modifiers = Keys.None)
    {
        MouseDownCore(rowHandle, column, MouseButtons.Left, modifiers);
        MouseUpCore(rowHandle, column, MouseButtons.Left);
    }

    internal void OnCellMouseDown(int row, int column, MouseButtons button, Keys modifiers) => MouseDownCore(row, ColumnAt(column), button, modifiers);
    internal void OnCellMouseUp(int row, int column, MouseButtons button) => MouseUpCore(row, ColumnAt(column), button);

    internal void OnGridMouseMove(Point location) =>
        mGrid?.ToolTipController?.OnMouseMove(mGrid, Dgv, new Point(location.X + Dgv.Left, location.Y + Dgv.Top));

    private bool OpensOnMouseDown => OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown || OptionsBehavior.EditorShowMode == EditorShowMode.Default;

    /// <summary>
    /// Focuses the row, updates the selection (plain click: this row only, Ctrl: toggle, Shift:
    /// range; a click into a multi-edit column of a selected row keeps the selection), focuses
    /// the column and, in MouseDown mode, opens the editor.
    /// </summary>
    private void MouseDownCore(int h, GridColumn column, MouseButtons button, Keys modifiers)
    {
        mDownRow = Invalid;
        mDownColumn = null;
        if (!IsValid(h) || !TryCloseEditor()) return;
        bool ctrl = (modifiers & Keys.Control) != 0, shift = (modifiers & Keys.Shift) != 0;
        bool keep = mSelected.Contains(h) && (button == MouseButtons.Right || mMultiEdit.Contains(column));
        SetFocusedRowCore(h, false);
        if (OptionsSelection.MultiSelect)
        {
            int[] before = mSelected.ToArray();
            if (ctrl && !mSelected.Remove(h)) mSelected.Add(h);
            if (shift && IsValid(mAnchor))
            {
                mSelected.Clear();
                mSelected.UnionWith(Enumerable.Range(Math.Min(mAnchor, h), Math.Abs(mAnchor - h) + 1));
            }
            else if (!ctrl && !keep)
            {
                mSelected.Clear();
                mSelected.Add(h);
            }
            if (!shift) mAnchor = h;
            if (!before.SequenceEqual(mSelected)) RaiseSelectionChanged();
        }
        if (IsFocusable(column)) SetFocusedColumnCore(column, false);
        PushState();
        if (button != MouseButtons.Left || ctrl || shift) return;
        mDownRow = h;
        mDownColumn = column;
        if (OpensOnMouseDown) OpenByMouse(h, column);
    }

    private void MouseUpCore(int h, GridColumn column, MouseButtons button)
    {
        bool same = h == mDownRow && column == mDownColumn;
        mDownRow = Invalid;
        mDownColumn = null;
        if (same && button == MouseButtons.Left && mEditor == null && !OpensOnMouseDown) OpenByMouse(h, column);
    }

    /// <summary>Pushes focus and selection to the DataGridView.</summary>
    private void PushState()
    {
        DataGridView g = Dgv;
        if (g == null || g.RowCount == 0 || g.ColumnCount == 0) return;
        mSync = true;
        try
        {
            int c = Math.Max(0, mShown.IndexOf(mFocusedColumn));
            if (mFocused >= 0 && mFocused < g.RowCount && (g.CurrentCell?.RowIndex != mFocused || g.CurrentCell.ColumnIndex != c))
                g.CurrentCell = g.Rows[mFocused].Cells[c];
            for (int h = 0; h < g.RowCount; h++)
                if (g.Rows[h].Selected != IsRowSelected(h)) g.Rows[h].Selected = IsRowSelected(h);
        }
        catch (SystemException ex) when (ex is InvalidOperationException || ex is ArgumentOutOfRangeException)
        {
            // the DataGridView refuses a re-entrant change of its current cell (or, under Mono,
            // fails to scroll while it has no room); focus and selection stay ours
        }
        finally
        {
            mSync = false;
        }
        g.Invalidate();
    }

    private void FillGrid()
    {
        mSync = true;
        try
        {
            Dgv.Rows.Clear();
            if (Dgv.ColumnCount > 0 && mOrder.Count > 0)
            {
                Dgv.RowCount = mOrder.Count;
                for (int h = 0; h < mOrder.Count; h++) FillRow(h);
            }
        }
        finally
        {
            mSync = false;
        }
        PushState();
    }

    private void FillRow(int h)
    {
        DataGridViewCellCollection cells = Dgv.Rows[h].Cells;
        for (int c = 0; c < mShown.Count; c++) cells[c].Value = DisplayText(SafeValue(GetRow(h), mShown[c]));
    }

    /// <summary>The user moved the current cell with the keyboard.</summary>
    internal void OnDgvCurrentCellChanged()
    {
        DataGridViewCell cell = Dgv.CurrentCell;
        if (mSync || cell == null || !IsValid(cell.RowIndex)) return;
        SetFocusedRowCore(cell.RowIndex, false);
        if (IsFocusable(ColumnAt(cell.ColumnIndex))) SetFocusedColumnCore(ColumnAt(cell.ColumnIndex), false);
    }

    internal void OnDgvSelectionChanged()
    {
        if (mSync || !OptionsSelection.MultiSelect) return;
        var now = new SortedSet<int>(Dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).Where(IsValid));
        if (now.SetEquals(mSelected)) return;
        mSelected.Clear();
        mSelected.UnionWith(now);
        RaiseSelectionChanged();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            HideEditor();
            Flush();
            mErrors?.Dispose();
        }
        base.Dispose(disposing);
    }
}
