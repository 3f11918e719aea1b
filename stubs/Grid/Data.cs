// Stand-in for the commercial grid library: selection events and sort order.
using System;
using System.ComponentModel;

namespace DevExpress.Data;

public enum ColumnSortOrder { None, Ascending, Descending }

public class SelectionChangedEventArgs : EventArgs
{
    public CollectionChangeAction Action { get; } = CollectionChangeAction.Refresh;
}

public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
