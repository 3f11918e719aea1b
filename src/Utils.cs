/*
 * Static helpers for the LIN filter views: yes/no prompts before removing entries, preparing an
 * Edit context menu from a view's commands, and collecting the configured filter objects behind
 * the grid rows the user selected. Both selection helpers turn row handles into row objects
 * through GetDataTableRowFromGridRowHandle and drop any row that is not an IConfiguredFilter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Vector.CANalyzer.LIN.FilterBlock.Strings;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    internal sealed class Utils
    {
        #region Private Constructor

        /// <summary>
        /// The private constructor stops instantiation; every member is static.
        /// </summary>
        private Utils()
        {
        }

        #endregion

        #region Initialization of WinForms ContextMenus

        /// <summary>
        /// Returns true only when the user answers Yes in the dialog owned by window.
        /// </summary>
        internal static bool GetUserConfimationForDeletion(IWin32Window window)
        {
            return DialogResult.Yes ==
                   MessageBox.Show(window, LFBStrings.TEXT_MSG_REMOVE_ENTRY, LFBStrings.TEXT_FORM_TITLE,
                                   MessageBoxButtons.YesNo);
        }

        internal static bool GetUserConfimationForDeletionAll(IWin32Window window)
        {
            return DialogResult.Yes ==
                   MessageBox.Show(window, LFBStrings.TEXT_MSG_REMOVE_ALL_ENTRIES, LFBStrings.TEXT_FORM_TITLE,
                                   MessageBoxButtons.YesNo);
        }

        internal static void InitializeContextMenuEdit(IFilterControlView view, ContextMenuStrip menuStrip,
                                                       CancelEventArgs e)
        {
            var commands = new List<IMenuCommand>();
            view.GetCommands(commands, CommandMenuType.ContextMenu, CommandMenuGroup.Edit);
            // When the view has no Edit commands, the event is cancelled, so no empty menu
            // appears.
            if (commands.Count == 0)
            {
                e.Cancel = true;
                return;
            }
            // Cancel is cleared explicitly so the menu still opens even if the arguments arrived
            // already cancelled.
            e.Cancel = false;

            MenuCommands.InitializeContextMenu(menuStrip, commands);
        }

        #endregion

        #region GridView Helpers

        private static IConfiguredFilter GetDataTableRowFromGridRowHandle(GridView gridView, int rowHandle)
        {
            // The as-cast gives null when the handle has no row or the row is not an
            // IConfiguredFilter, and the callers skip such nulls.
            return gridView.GetRow(rowHandle) as IConfiguredFilter;
        }

        internal static List<IConfiguredFilter> GetSelectedOrFocusedGridRowItems(GridView gridView)
        {
            var retValue = new List<IConfiguredFilter>();
            var selectedRowHandles = gridView.GetSelectedRows();
            // With nothing selected, the focused row is used instead, so a single focused entry
            // can still be acted on.
            if (selectedRowHandles.Length == 0)
            {
                selectedRowHandles = new[] {gridView.FocusedRowHandle};
            }
            foreach (var selectedRowHandle in selectedRowHandles)
            {
                var selectedRowHandleItem = GetDataTableRowFromGridRowHandle(gridView, selectedRowHandle);
                if (selectedRowHandleItem != null)
                {
                    retValue.Add(selectedRowHandleItem);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Unlike GetSelectedOrFocusedGridRowItems, this has no focused-row fallback and returns an
        /// empty list when nothing is selected.
        /// </summary>
        internal static List<IConfiguredFilter> GetSelectedGridRowItems(GridView gridView)
        {
            var retValue = new List<IConfiguredFilter>();
            foreach (var selectedRowHandle in GetSelectedRowHandlesInternal(gridView))
            {
                var selectedRowHandleItem = GetDataTableRowFromGridRowHandle(gridView, selectedRowHandle);
                if (selectedRowHandleItem != null)
                {
                    retValue.Add(selectedRowHandleItem);
                }
            }
            return retValue;
        }

        private static ICollection<int> GetSelectedRowHandlesInternal(GridView gridView)
        {
            // A null view yields an empty collection, so GetSelectedGridRowItems returns an empty
            // list instead of throwing.
            if (gridView == null)
            {
                return new List<int>();
            }

            var retValues = new Dictionary<int, int>();
            foreach (var selectedRow in gridView.GetSelectedRows())
            {
                // Negative handles are skipped because DevExpress uses them for group rows.
                // Storing the handles as dictionary keys also removes duplicates.
                if (selectedRow >= 0)
                {
                    retValues[selectedRow] = selectedRow;
                }
            }
            return retValues.Keys;
        }

        #endregion

        #region Data

        internal static uint MAIN_LFB_HELP_ID = 32110;
        #endregion
    }
}
