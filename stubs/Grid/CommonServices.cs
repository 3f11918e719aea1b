// Stand-in for the commercial grid library: its companion helpers (multi-row editing, tool tips).
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Vector.Common.DevExpress;

public class XtraToolTipController : global::DevExpress.Utils.ToolTipController
{
}

/// <summary>Makes an edit posted in one of the given columns apply to every selected row too.</summary>
public class XtraGridMultiSelectEditService
{
    public XtraGridMultiSelectEditService(GridView view, GridColumn[] columns) => view.AddMultiEditColumns(columns);
}
