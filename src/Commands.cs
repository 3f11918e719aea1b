/*
 * Menu commands that add filters to, or remove them from, the FilterBlockComponent's model. The
 * two database commands open the application's symbol selection dialog limited to LIN with
 * multi-select, and turn each matching selected item into an ECU or frame filter. The raw frame
 * command takes a frame id and channel from its own dialog. The delete command removes the view's
 * selected items after the user confirms. Every command here reports itself as always enabled.
 */
using System;
using System.Collections.Generic;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using Vector.SymbolSelection.Controls;
using Vector.CANalyzer;
using COMdbLib;
using System.Windows.Forms;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// command to add an ECUFilter
    /// </summary>
    internal class CmdAddECUFilter : IMenuCommand
    {
        private FilterBlockComponent mComponent;

        public CmdAddECUFilter(FilterBlockComponent component)
        {
            mComponent = component;
        }

        #region IMenuCommand member

        public string Name
        {
            get { return LFBStrings.CMD_ADD_FROM_DATABASE; }
        }

        public IMenuItemBuilder CreateMenuItemBuilder()
        {
            return new MenuItemBuilder(this);
        }
        #endregion IMenuCommand member

        #region ICommand member

        /// <summary>
        /// Handles Apply clicks while the dialog is still open. When the sender is not the dialog,
        /// nothing is added.
        /// </summary>
        private void SymbolSelectionDialog_DialogApplied(object sender, Vector.SymbolSelection.Controls.DialogAppliedEventArgs e)
        {
            SymbolSelectionDialog dlg = sender as SymbolSelectionDialog;

            if (dlg == null)
                return;

            OnSelectionApplied(dlg.SelectedItems);
        }

        private void OnSelectionApplied(System.Collections.IEnumerable items)
        {
            // The foreach casts each element to SymbolSelectionItem. Only LIN message senders
            // become ECU filters, built from node, database and network name.
            foreach (Vector.CANalyzer.SymbolSelectionItem item in items)
            {
                if (item.BusType == BusType.BusTypeLIN && item.ItemType == SymbolItemType.MessageSender)
                {
                    mComponent.Model.CreateECUFilter(item.NodeName, item.DatabaseName, item.NetworkName);
                }
            }
        } 

        public void Execute(object sender, EventArgs e)
        {
            // The as-cast yields null when the application returns no dialog or another dialog
            // type; the command then does nothing.
            SymbolSelectionDialog dlg = mComponent.ApplicationInterface.Application.GetSymbolSelectionDialog()
                as SymbolSelectionDialog;

            if (dlg == null)
                return;

            dlg.SelectableSymbolTypes = SymbolTypes.SymbolTypeSender;
            dlg.Options.MultiSelect = true;
            dlg.Options.VisibleBusTypes = BusTypes.BusTypeLIN;
            // Subscribed only for the duration of ShowDialog, so selections applied with Apply and
            // the final selection on OK both go through OnSelectionApplied.
            dlg.DialogApplied += new DialogAppliedEventHandler(SymbolSelectionDialog_DialogApplied);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                OnSelectionApplied(dlg.SelectedItems);
            }
            // Removed after the dialog closes. If the application hands out the same dialog
            // instance again, handlers do not pile up across executions.
            dlg.DialogApplied -= new DialogAppliedEventHandler(SymbolSelectionDialog_DialogApplied);
        }
        #endregion ICommand member

        #region IStateHandler member

        public bool Enabled
        {
            get { return true; }
        }
        #endregion IStateHandler member
    }

    /// <summary>
    /// command to add an frame
    /// </summary>
    internal class CmdAddDatabaseFrameFilter : IMenuCommand
    {
        private FilterBlockComponent mComponent;

        public CmdAddDatabaseFrameFilter(FilterBlockComponent component)
        {
            mComponent = component;
        }

        #region IMenuCommand member

        public string Name
        {
            get { return LFBStrings.CMD_ADD_FRAME_FROM_DATABASE; }
        }

        public IMenuItemBuilder CreateMenuItemBuilder()
        {
            return new MenuItemBuilder(this);
        }
        #endregion IMenuCommand member

        #region ICommand member
        private void SymbolSelectionDialog_DialogApplied(object sender, Vector.SymbolSelection.Controls.DialogAppliedEventArgs e)
        {
            SymbolSelectionDialog dlg = sender as SymbolSelectionDialog;

            if (dlg == null)
                return;

            OnSelectionApplied(dlg.SelectedItems);
        }

        private void OnSelectionApplied(System.Collections.IEnumerable items)
        {
            // A null list is ignored and null entries are skipped. Only LIN messages become frame
            // filters, each built from the whole item.
            if (items == null) return;
            foreach (Vector.CANalyzer.SymbolSelectionItem item in items)
            {
                if ((item != null)
                    && (item.BusType == BusType.BusTypeLIN)
                    && (item.ItemType == SymbolItemType.Message))
                {
                    mComponent.Model.CreateDatabaseFrameFilter(item);
                }
            }
        }

        public void Execute(object sender, EventArgs e)
        {
            SymbolSelectionDialog dlg = mComponent.ApplicationInterface.Application.GetSymbolSelectionDialog()
                as SymbolSelectionDialog;

            if (dlg == null) { return; }

            // Same setup as the ECU command, except that messages, not senders, are selectable.
            dlg.SelectableSymbolTypes = SymbolTypes.SymbolTypeMessage;
            dlg.Options.MultiSelect = true;
            dlg.Options.VisibleBusTypes = BusTypes.BusTypeLIN;
            dlg.DialogApplied += new DialogAppliedEventHandler(SymbolSelectionDialog_DialogApplied);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                OnSelectionApplied(dlg.SelectedItems);
            }
            dlg.DialogApplied -= new DialogAppliedEventHandler(SymbolSelectionDialog_DialogApplied);
        }
        #endregion ICommand member

        #region IStateHandler member

        public bool Enabled
        {
            get { return true; }
        }
        #endregion IStateHandler member
    }

    /// <summary>
    /// command to add a raw frame filter
    /// </summary>
    internal class CmdAddRawFrameFilter : IMenuCommand
    {
        private FilterBlockComponent mComponent;

        public CmdAddRawFrameFilter(FilterBlockComponent component)
        {
            mComponent = component;
        }

        #region IMenuCommand member

        public string Name
        {
            get { return LFBStrings.CMD_ADD_FRAME_FILTER; }
        }

        public IMenuItemBuilder CreateMenuItemBuilder()
        {
            return new MenuItemBuilder(this);
        }
        #endregion IMenuCommand member

        #region ICommand member

        public void Execute(object sender, EventArgs e)
        {
            // The using block disposes the dialog whatever its result. A filter is created only on
            // OK, from the frame id and channel the dialog reports.
            using (RawFrameIdDlg dlg = new RawFrameIdDlg(mComponent))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    mComponent.Model.CreateRawFrameFilter(dlg.LINFrameId, dlg.Channel);
                }
            }
        }
        #endregion ICommand member

        #region IStateHandler member

        public bool Enabled
        {
            get { return true; }
        }
        #endregion IStateHandler member
    }

    /// <summary>
    /// Delete a filter
    /// </summary>
    internal class CmdDeleteFilter : IMenuCommand
    {
        private FilterBlockComponent mComponent;
        private IFilterControlView mView;
        /// <summary>
        /// Owner window for the deletion confirmation prompt.
        /// </summary>
        private IWin32Window mWindow;

        public CmdDeleteFilter(FilterBlockComponent component, IFilterControlView view, IWin32Window window)
        {
            mComponent = component;
            mView = view;
            mWindow = window;
        }

        #region IMenuCommand member

        public string Name
        {
            get { return LFBStrings.CMD_REMOVE_SELECTED; }
        }

        public IMenuItemBuilder CreateMenuItemBuilder()
        {
            return new MenuItemBuilder(this);
        }
        #endregion IMenuCommand member

        #region ICommand member

        public void Execute(object sender, EventArgs e)
        {
            // Nothing is deleted unless the user confirms, and the view's selection is read only
            // after that answer.
            if (Utils.GetUserConfimationForDeletion(mWindow))
            {
                mComponent.Model.DeleteFilters(mView.GetSelectedItems(), true);
            }
        }
        #endregion ICommand member

        #region IStateHandler member

        public bool Enabled
        {
            get { return true; }
        }
        #endregion IStateHandler member
    }
}
