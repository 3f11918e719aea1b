using System;
using System.Collections.Generic;
using System.Linq;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Filter Block Helper
    /// </summary>
    internal class Helper
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Helper()
        {
            // no operation
        }

        /// <summary>
        /// Get GridDisplayText For Lin Frame Filter
        /// </summary>
        /// <param name="item">Lin Frame Filter</param>
        /// <returns>Grid Display Text</returns>
        internal static string GetDisplayText(IConfiguredFrameFilter item)
        {
            if (item == null)
            {
                return "-";
            }

           
            // An empty name falls back to the frame ID text, but a null name is returned as null,
            // so the grid cell shows nothing rather than the ID.
            if(item.Name != null && item.Name.Length == 0)
            {
                    return item.LINFrameIDString;
            }
            return item.Name;
        }

        /// <summary>
        /// Get LIN Frame Filter From GridRow
        /// </summary>
        /// <param name="gridView">Lin Bus Data Grid View</param>
        /// <param name="rowHandle">Lin Bus Data from datatable</param>
        /// <returns>Lin Bus Data</returns>
        private static IConfiguredFilter GetDataTableRowFromGridRowHandle(DevExpress.XtraGrid.Views.Grid.GridView gridView, int rowHandle)
        {
            return gridView.GetRow(rowHandle) as IConfiguredFilter;
        }

        /// <summary>
        /// Get all selected and focused rows (if there are any) .
        /// The focused row is a row the user has clicked last.
        /// If a user only selects rows via CTRL+Interval the GridView.FocusedRowHandle will be -1 
        /// Because this method is called in the DeleteExecute as well we need this case.
        /// </summary>
        internal static List<IConfiguredFilter> GetSelectedAndFocusedGridRowItems(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            List<IConfiguredFilter> linBusDatItems = new List<IConfiguredFilter>();

            foreach (int rowHandle in GetSelectedAndFocusedRowHandlesInternal(gridView))
            {
                IConfiguredFilter item = GetDataTableRowFromGridRowHandle(gridView, rowHandle);
                // Rows whose object is not an IConfiguredFilter are left out, so the list can be
                // shorter than the handle count.
                if (item != null)
                {
                    linBusDatItems.Add(item);
                }
            }
            return linBusDatItems;
        }

        /// <summary>
        /// Get Number of Selected Rows
        /// </summary>
        /// <param name="gridView">Grid View</param>
        /// <returns>Row Count</returns>
        internal static int GetSelectedRowsCount(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            ICollection<int> handleList = GetSelectedRowHandlesInternal(gridView);
            // This counts only selected rows. The focused row is not included.
            return handleList.Count;
        }

        /// <summary>
        /// Called *before* somethings gets deleted. Calculate on basis of *current*
        /// state which handle will be focused when deletion is done.
        /// When FocusedRowHandle == -1 there are two options:
        ///  1. No entry in the grid was selected at all
        ///  2. More than one entry in the grid was selected
        /// (Unfortunately, the celebrated method GridView.GetSelectedRows() decides to return -1 for all *selected*
        ///  rows when FocusedRowHandle is -1.)
        /// </summary>
        /// <returns>New target handle.</returns>
        internal static int GetTargetHandleAfterDeletion(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            // Starts at -1 so an empty selection leaves it unchanged. Otherwise the loop keeps the
            // highest selected handle.
            int focusedHandle = -1;
            ICollection<int> handlesSelected = GetSelectedRowHandlesInternal(gridView);
            foreach (int selHandle in handlesSelected)
            {
                focusedHandle = (selHandle > focusedHandle) ? selHandle : focusedHandle;
            }

            // If the only selected row is the first one, row 0 keeps focus. When nothing is
            // selected, focusedHandle stays at -1 and falls through to the general formula, which
            // gives -1 + 1 - 0 = 0.
            if (focusedHandle == 0)
            {
                return 0;
            }
            if (focusedHandle == gridView.RowCount - 1)
            {
                // The last row is selected, so focus moves to the row just above the deleted
                // block. For example, 10 rows with 8 and 9 selected gives 10 - 1 - 2 = 7.
                return gridView.RowCount - 1 - handlesSelected.Count;
            }
            else
            {
                // In all other cases focus last line following selected lines after
                // deletion to preserve structure (which is couple of successive lines
                // *not* containing an error)
                return focusedHandle + 1 - handlesSelected.Count;
            }
        }


        /// <summary>
        /// Get all selected and focused rows (if there are any) .
        /// The focused row is a row the user has clicked last.
        /// If a user only selects rows via CTRL+Interval the GridView.FocusedRowHandle will be -1 
        /// Because this method is called in the DeleteExecuteint he FltError and FltWarn as well we need this case.
        /// </summary>
        private static ICollection<int> GetSelectedAndFocusedRowHandlesInternal(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            if (null == gridView)
            {
                // A null view gives an empty collection instead of throwing, so counts are 0 and
                // item lists are empty.
                return new List<int>();
            }
            // The dictionary is used as a set, so a row that is both selected and focused appears
            // once.
            Dictionary<int, int> handleSet = new Dictionary<int, int>();

            // Add the selected rows
            foreach (int handle in gridView.GetSelectedRows())
            {
                // Negative handles are skipped, since GetSelectedRows can return -1 entries and
                // group rows use negative handles. Only data rows go into the result.
                if (handle >= 0)
                {
                    // Add the handle to the dictionary. As a value the same handle is used
                    // So we can recover the value from key *or* value of the dictionary
                    handleSet[handle] = handle;
                }
            }

            // If there is a focused row add it as well. If this row is already selected it will be in the dictionary already.
            if (gridView.FocusedRowHandle >= 0)
            {
                handleSet[gridView.FocusedRowHandle] = gridView.FocusedRowHandle;
            }
            // The result has no guaranteed order. Callers must not rely on the returned handles
            // being sorted.
            return handleSet.Keys;
        }

        internal static ICollection<int> GetSelectedAndFocusedRowsHandles(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            return GetSelectedAndFocusedRowHandlesInternal(gridView);
        }

        /// <summary>
        /// Get selected rows
        /// </summary>
        /// <param name="gridView">Grid view</param>
        private static ICollection<int> GetSelectedRowHandlesInternal(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            if (null == gridView)
            {
                return new List<int>();
            }
            Dictionary<int, int> handleSet = new Dictionary<int, int>();

            // Add the selected rows
            foreach (int handle in gridView.GetSelectedRows())
            {
                if (handle >= 0)
                {
                    // Add the handle to the dictionary. As a value the same handle is used
                    // So we can recover the value from key *or* value of the dictionary
                    handleSet[handle] = handle;
                }
            }

            return handleSet.Keys;
        }

        public static String GetHexDecNumberAsText(UInt32 value, bool isHexMode)
        {
            if (isHexMode == true)
            {
                string prefix = "0x";
                // Hex output uses uppercase digits and no padding, for example 255 gives "0xFF".
                string valStr = prefix + value.ToString(("X"));
                return valStr;
            }
            else
            {
                return value.ToString();
            }
        }

        public static int GetHexDecNumberFromText(String text, bool isHexMode)
        {
            try
            {
                System.Globalization.NumberStyles style = isHexMode ? System.Globalization.NumberStyles.HexNumber : System.Globalization.NumberStyles.Integer;

                // check for '0x'
                string numberText = text.Trim();
                // A "0x" prefix switches to hex even in decimal mode, so "0x1A" always parses as
                // 26.
                if (numberText.StartsWith("0x", StringComparison.OrdinalIgnoreCase) == true)
                {
                    style = System.Globalization.NumberStyles.HexNumber;
                    numberText = numberText.Substring(2, numberText.Length - 2);
                }

                // Leading and trailing whitespace was already trimmed, and a leading sign is
                // rejected in hex mode.
                uint val = uint.Parse(numberText, style);

                // Values above int.MaxValue wrap to negative numbers. For example, "0xFFFFFFFF"
                // returns -1, the same as the error result.
                return (int)val;
            }
            catch (FormatException)
            {
                // -1 signals unparseable input to callers. A null text throws
                // NullReferenceException here, which this method does not catch.
                return -1;
            }
            catch (OverflowException)
            {
                return -1;
            }
        }
    }
}
