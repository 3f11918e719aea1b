// Stand-in for the commercial grid library: grid columns, their options and sort information.
using System.Collections;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns;

public class OptionsColumn
{
    public bool AllowEdit { get; set; } = true;
    public bool AllowFocus { get; set; } = true;
    public bool ReadOnly { get; set; }
    public bool AllowMove { get; set; } = true;
    public bool AllowSize { get; set; } = true;
    public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    public bool FixedWidth { get; set; }
}

/// <summary>
/// One column of a GridView: it shows the row object's property named FieldName. Only visible
/// columns are shown, in VisibleIndex order; GroupIndex >= 0 groups (orders) rows by it.
/// </summary>
public class GridColumn : Component
{
    private string mFieldName = "";
    private string mCaption;
    private bool mVisible = true;
    private int mVisibleIndex = -1;
    private int mWidth = 75;
    private int mGroupIndex = -1;
    private RepositoryItem mColumnEdit;

    internal GridView View;

    public string Name { get; set; } = "";
    public OptionsColumn OptionsColumn { get; } = new();
    public AppearanceObject AppearanceCell { get; } = new();
    public FormatInfo DisplayFormat { get; } = new();
    public ShowButtonModeEnum ShowButtonMode { get; set; }
    public ColumnSortMode SortMode { get; set; }
    /// <summary>
    /// This stub defaults SortOrder to Ascending, while the grid library's columns default to None,
    /// which means unsorted.
    /// </summary>
    public ColumnSortOrder SortOrder { get; set; } = ColumnSortOrder.Ascending;

    public string FieldName { get => mFieldName; set { mFieldName = value ?? ""; Changed(); } }
    public string Caption { get => mCaption; set { mCaption = value; Changed(); } }
    public int Width { get => mWidth; set { mWidth = value; Changed(); } }
    public RepositoryItem ColumnEdit { get => mColumnEdit; set { mColumnEdit = value; Changed(); } }

    public bool Visible
    {
        get => mVisible;
        // Setting Visible to true here keeps VisibleIndex as it is, which is -1 for a column never
        // shown. The grid library instead gives the column a visible index.
        set
        {
            mVisible = value;
            if (!value) mVisibleIndex = -1;
            Changed();
        }
    }

    public int VisibleIndex
    {
        get => mVisibleIndex;
        set
        {
            mVisibleIndex = value;
            mVisible = value >= 0;
            Changed();
        }
    }

    public int GroupIndex
    {
        get => mGroupIndex;
        set
        {
            if (mGroupIndex == value) return;
            mGroupIndex = value;
            View?.OnGroupingChanged();
        }
    }

    internal void SetGroupIndexCore(int index) => mGroupIndex = index;
    private void Changed() => View?.OnLayoutChanged();

    public override string ToString() => string.IsNullOrEmpty(mCaption) ? mFieldName : mCaption;
}

public class GridColumnCollection : CollectionBase
{
    private readonly GridView mView;

    internal GridColumnCollection(GridView view) { mView = view; }

    public GridColumn this[int index] => (GridColumn)List[index];

    /// <summary>The column bound to the given field name, or null.</summary>
    public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);

    public GridColumn ColumnByFieldName(string fieldName) => List.Cast<GridColumn>().FirstOrDefault(c => c.FieldName == fieldName);
    public GridColumn ColumnByName(string name) => List.Cast<GridColumn>().FirstOrDefault(c => c.Name == name);
    public int Add(GridColumn column) => List.Add(column);
    public int IndexOf(GridColumn column) => List.IndexOf(column);

    public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) List.Add(c); }

    protected override void OnInsertComplete(int index, object value)
    {
        ((GridColumn)value).View = mView;
        mView.OnLayoutChanged();
    }

    protected override void OnRemoveComplete(int index, object value)
    {
        ((GridColumn)value).View = null;
        mView.OnLayoutChanged();
    }

    protected override void OnClear() { foreach (GridColumn c in List) c.View = null; }
    protected override void OnClearComplete() => mView.OnLayoutChanged();
}

public class GridColumnSortInfo
{
    public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
    {
        Column = column;
        SortOrder = sortOrder;
    }

    public GridColumn Column { get; }
    public ColumnSortOrder SortOrder { get; }
}
