/*
 * A Windows Forms user control that lists the ECU filters of the filter model in an upper grid and
 * shows the properties of the selected filter in a lower grid. InitView must run before the
 * control is used: it takes the component, subscribes to model and component events, loads the
 * rows, applies the stored grouping and builds the menu command objects, and DeInitView later
 * undoes the subscriptions and disposes those commands. Model events for created, changed and
 * deleted filters keep the row binding source in step, and every selection change rebuilds the
 * property grid through UpdatePropertiesViewSelectedItem. A filter whose DBConnectionExists is
 * false counts as inactive: enable and disable skip it, the overview text leaves it out, the copy
 * list drops it, and its cells refuse editing. Copy stores references in mFilter2Copy, and paste
 * asks the model to clone them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using Vector.CANalyzer.LIN.FilterBlock.Controls;
using Vector.Common.DevExpress;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using System.Text;
using Vector.CANalyzer.LIN.FilterBlock.Properties;



namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Implements IFilterControlView, so the host asks this control for its menu commands, its
    /// grouping and a one-line overview of the enabled filters.
    /// </summary>
    internal class ECUFilterControl : UserControl, IFilterControlView
    {
        /// <summary>
        /// Supplies the model, the configuration and the channel count; it stays null until
        /// InitView runs.
        /// </summary>
        private FilterBlockComponent mFilterBlockComponent;
        /// <summary>
        /// Holds the grouping choice for this control, so it survives while the view is rebuilt; it
        /// is read through an "as" cast in InitView.
        /// </summary>
        private ECUControlConfiguration mConfig;
        /// <summary>
        /// These eight commands are created in InitView, and GetCommands recomputes their Enabled
        /// flags each time a menu is built.
        /// </summary>
        private CmdGeneralAction mCmdEnableSelected;
        private CmdGeneralAction mCmdDisableSelected;
        private CmdGeneralAction mCmdEnableAll;
        private CmdGeneralAction mCmdDisableAll;
        private CmdGeneralAction mCmdDeleteSelected;
        private CmdGeneralAction mCmdSelectAll;
        private CmdGeneralAction mCmdCopy;
        private CmdGeneralAction mCmdPaste;
        /// <summary>
        /// The default property list, shown whenever there is not exactly one filter to show.
        /// </summary>
        private ECUPropertyDescriptorList mPropertyDescriptor;
        /// <summary>
        /// Filters captured by Copy, held as references and not as clones; they are pruned when the
        /// database or configuration changes and when a filter is deleted.
        /// </summary>
        private List<IConfiguredFilter> mFilter2Copy = new List<IConfiguredFilter>();

        /// <summary>
        /// Created in InitView and installed on the filter grid in place of its default tooltip
        /// controller.
        /// </summary>
        private DevExpress.Utils.ToolTipController mToolTipController;
        /// <summary>
        /// Created in InitView over the Enabled, Direction and Channel columns of the filter grid.
        /// </summary>
        private XtraGridMultiSelectEditService mMultiSelectEditService;

        /// <summary>
        /// Loads the default property rows so the lower grid has content before InitView runs or
        /// any filter is selected.
        /// </summary>
        public ECUFilterControl()
        {
            InitializeComponent();

            mPropertyDescriptor = new ECUPropertyDescriptorList();

            foreach (IFilterProperty property in mPropertyDescriptor.Properties)
            {
                mBindingSourceECUProperties.Add(property);
            }
        }

        /// <summary>
        /// Copies only when at least one selected filter is active; otherwise the earlier copy list
        /// stays as it was. The menu Copy command is enabled under the same condition.
        /// </summary>
        public void OnControlC()
        {
            if (IsAnySelectedItemActive())
            {
                mFilter2Copy = GetSelectedItems();
            }
        }

        /// <summary>
        /// Asks the model to clone whatever is in the copy list at this moment.
        /// </summary>
        public void OnControlV()
        {
            mFilterBlockComponent.Model.CreateClonedFilters(mFilter2Copy);
        }

        /// <summary>
        /// Deletes the selected filters only after the user confirms, the same path the menu delete
        /// command takes.
        /// </summary>
        public void OnDelete()
        {
            if (Utils.GetUserConfimationForDeletion(this))
            {
                this.DeleteSelectedFilters();
            }
        }

        #region IFilterControlView Members

        public ControlType Type
        {
            get { return ControlType.ECUControl; }
        }

        public string DisplayText
        {
            get { return LFBStrings.TEXT_ECU_FILTER; }
        }

        public int ImageIndex
        {
            get { return 1; }
        }

        /// <summary>
        /// For the Edit group it refreshes each command's Enabled flag and then adds the commands.
        /// The context menu gets enable and disable for the selection, the toolbar gets enable and
        /// disable for all, and both get select all, copy, paste and delete. For the View group it
        /// adds the two grouping commands. Any other group returns false.
        /// </summary>
        public bool GetCommands(List<IMenuCommand> commands,
            CommandMenuType menuType, CommandMenuGroup menuGroup)
        {
            if (menuGroup == CommandMenuGroup.Edit)
            {
                // "active" means at least one selected filter has a database connection, and
                // "anyActive" means at least one filter in the whole list has one. Neither looks
                // at the Enabled flag.
                bool active = IsAnySelectedItemActive();
                bool anyActive = GetActiveItems().Any();

                mCmdEnableSelected.Enabled = active;
                mCmdDisableSelected.Enabled = active;
                // Delete only needs a selection, so filters without a database connection can
                // still be removed.
                mCmdDeleteSelected.Enabled = GetSelectedItems().Any();
                mCmdCopy.Enabled = active;
                mCmdSelectAll.Enabled = GetItems().Any();
                mCmdDisableAll.Enabled = anyActive;
                mCmdEnableAll.Enabled = anyActive;
                mCmdPaste.Enabled = mFilter2Copy.Any();

                commands.Add(new CmdAddECUFilter(mFilterBlockComponent));
                commands.Add(MenuCommands.Separator);

                switch (menuType)
                {
                    case CommandMenuType.ContextMenu:
                        commands.Add(mCmdEnableSelected);
                        commands.Add(mCmdDisableSelected);
                        break;

                    case CommandMenuType.ToolBarMenu:
                        commands.Add(mCmdEnableAll);
                        commands.Add(mCmdDisableAll);
                        break;

                    // Other menu types return false, but by then the add-filter command and the
                    // separator are already in the list.
                    default:
                        return false;
                }

                commands.Add(mCmdSelectAll);
                commands.Add(MenuCommands.Separator);
                commands.Add(mCmdCopy);
                commands.Add(mCmdPaste);
                commands.Add(mCmdDeleteSelected);
                return true;
            }
            else if (menuGroup == CommandMenuGroup.View)
            {
                // The grouping commands get this control so they can call SetGroupIndex.
                commands.Add(MenuCommands.Separator);
                commands.Add(new CmdGroupNone(this));
                commands.Add(new CmdGroupChannel(this));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns every row in binding order, connected or not. An item that is not an
        /// IConfiguredFilter goes into the list as null because of the "as" cast.
        /// </summary>
        public List<IConfiguredFilter> GetItems()
        {
            List<IConfiguredFilter> items = new List<IConfiguredFilter>();
            foreach (object item in this.mBindingSourceECUs.List)
            {
                IConfiguredFilter filter = item as IConfiguredFilter;
                items.Add(filter);
            }
            return items;
        }

        /// <summary>
        /// "Active" here means DBConnectionExists is true; a disabled filter with a connection
        /// still counts as active.
        /// </summary>
        public List<IConfiguredFilter> GetActiveItems()
        {
            List<IConfiguredFilter> activeItems = new List<IConfiguredFilter>();
            foreach (object item in mBindingSourceECUs.List)
            {
                IConfiguredECUFilter filter = item as IConfiguredECUFilter;
                if (filter.DBConnectionExists)
                {
                    activeItems.Add(filter);
                }
            }
            return activeItems;
        }

        /// <summary>
        /// Goes through Utils with the filter grid view, so the result follows the view's selection
        /// and focus and not the binding order.
        /// </summary>
        public List<IConfiguredFilter> GetSelectedItems()
        {
            return Utils.GetSelectedOrFocusedGridRowItems(mGridViewECUs);
        }

        /// <summary>
        /// Index 1 groups the filter grid by channel, and any other value removes all grouping. The
        /// value is stored either way, for example 0 clears every column's GroupIndex and saves 0.
        /// </summary>
        public void SetGroupIndex(int index)
        {

            if (index == 1)
            {
                foreach (GridColumn column in this.mGridViewECUs.Columns)
                {
                    // Resetting every column first leaves channel as the only grouping column.
                    column.GroupIndex = -1;
                }
                this.colChannel.GroupIndex = 0;                
            }
            else
            {
                foreach(GridColumn column in mGridViewECUs.Columns)
                {
                    column.GroupIndex = -1;
                }                
            }

            // Stored so that GetGroupIndex and the regrouping after a channel edit use the same
            // value.
            mConfig.GroupIndex = index;

            // Expands the groups so no row stays hidden in a collapsed group after regrouping.
            mGridViewECUs.ExpandAllGroups();
        }

        public int GetGroupIndex()
        {
            return mConfig.GroupIndex;
        }

        /// <summary>
        /// Builds the text in two passes. For enabled, connected filters A on channel 1, B on
        /// channel 2 and C on channel 1, the first pass makes "LIN1 (" and "LIN2 (". The second
        /// pass appends names to reach "LIN1 (A, C, " and "LIN2 (B, ". Trimming and closing give
        /// "LIN1 (A, C); LIN2 (B); ", and the last two characters are then cut. Only items of the
        /// concrete type ECUFilter are counted.
        /// </summary>
        public string GetOverviewText()
        {
            try{
                StringBuilder overview = new StringBuilder();
                List<string> groups = new List<string>();
                List<uint> channels = new List<uint>();

                foreach (object item in this.mBindingSourceECUs.List)
                {
                    ECUFilter filter = item as ECUFilter;
                    // First pass: one group per distinct channel, in order of first appearance.
                    // The lists channels and groups share indices.
                    if (filter != null && filter.Enabled && !channels.Contains(filter.Channel) && filter.DBConnectionExists)
                    {
                        channels.Add(filter.Channel);
                        groups.Add("LIN" + filter.Channel.ToString() + " (");
                    }
                }

                // Returns an empty string when no filter is both enabled and connected.
                if(groups.Count == 0)
	            {
	                return "";
    	        }


                char[] charsToTrim = {','};
                string filterSeparator = ", ";
                
                foreach (object item in this.mBindingSourceECUs.List)
                {
                    ECUFilter filter = item as ECUFilter;
                    if (filter != null && filter.Enabled  && filter.DBConnectionExists)
                    {
                        int groupIndex = 0;
                        // The condition matches the first pass, so every channel met here is
                        // already in channels and the search always ends inside the list.
                        while (filter.Channel != channels[groupIndex])
                        {
                            ++groupIndex;
                        }

                        groups[groupIndex] += filter.Name + filterSeparator;
                    }
                }

                for (int i = 0; i < groups.Count; ++i)
                {
                    string line = groups[i];
                    // Whitespace is trimmed first so the comma of the trailing ", " is the last
                    // character when the commas are trimmed.
                    line = line.TrimEnd();
                    line = line.TrimEnd(charsToTrim);
                    overview.Append(line);
                    overview.Append("); ");
                }


                // delete unnecessary characters at the end
                if (overview.Length > 0)
                {
                    // Removes the "; " after the final group.
                    overview.Length -= 2;
                }

                return overview.ToString();
            }catch(Exception ex)
            {
                // Shows the full exception text to the user, then rethrows with the stack trace
                // intact.
                MessageBox.Show(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// The order of steps matters here. mConfig must be set before SetGroupIndex reads it, the
        /// component must be set before InitInPlaceEditors asks it for the channel count, and rows
        /// must be loaded before grouping is applied. The commands must exist before GetCommands or
        /// DeInitView run.
        /// </summary>
        public void InitView(FilterBlockComponent component)
        {
            mFilterBlockComponent = component;
            mConfig = mFilterBlockComponent.ComponentConfiguration.GetControlConfiguration(ControlType.ECUControl) as ECUControlConfiguration;

            // Each subscription here has a matching removal in DeInitView.
            this.mFilterBlockComponent.Model.OnNewECUFilterCreated +=
                new FilterModel.NewECUFilterHandler(this.Model_OnNewECUFilterCreated);
            this.mFilterBlockComponent.Model.OnFilterPropertyChanged +=
                new FilterModel.FilterPropertyChangedHandler(this.Model_OnFilterPropertyChanged);
            this.mFilterBlockComponent.Model.OnFilterDeleted +=
                new FilterModel.DeleteFilterHandler(this.Model_OnFilterDeleted);
            this.mFilterBlockComponent.OnConfigurationChanged +=
                new EventHandler(this.mComponent_OnConfigurationChanged);
            this.mFilterBlockComponent.OnDatabaseChanged +=
                new EventHandler(this.mComponent_OnDatabaseChanged);
                        
            InitInPlaceEditors();

            ReadECUFilters();
            SetGroupIndex(mConfig.GroupIndex);
            // Clears the selection and then selects the focused row, so exactly one row is
            // selected and the property grid shows it.
            this.mGridViewECUs.ClearSelection();
            this.mGridViewECUs.SelectRow(mGridViewECUs.FocusedRowHandle);

            mGridViewECUProperties.ExpandAllGroups();

            mToolTipController = new Vector.Common.DevExpress.XtraToolTipController();
            this.mGridControlECUs.ToolTipController = mToolTipController;
            this.mToolTipController.GetActiveObjectInfo +=
                new ToolTipControllerGetActiveObjectInfoEventHandler(mToolTipController_GetActiveObjectInfo);

            // The same confirmed delete as OnDelete.
            mCmdDeleteSelected = new CmdGeneralAction(LFBStrings.CMD_REMOVE_SELECTED,
                delegate(object param)
                {
                    if (Utils.GetUserConfimationForDeletion(this))
                    {
                        this.DeleteSelectedFilters();
                    }
                });
            // The enable and disable commands go through SetFilterEnabled, which leaves filters
            // without a database connection unchanged.
            mCmdEnableSelected = new CmdGeneralAction(LFBStrings.CMD_ACTIVATE,
                delegate(object _)
                {
                    SetFilterEnabled(true, this.GetSelectedItems());
                });
            mCmdDisableSelected = new CmdGeneralAction(LFBStrings.CMD_DEACTIVATE,
                delegate(object _)
                {
                    SetFilterEnabled(false, this.GetSelectedItems());

                });
            mCmdEnableAll = new CmdGeneralAction(LFBStrings.CMD_ACTIVATE_ALL,
                delegate(object _)
                {
                    SetFilterEnabled(true, this.GetItems());
                });
            mCmdDisableAll = new CmdGeneralAction(LFBStrings.CMD_DEACTIVATE_ALL,
                delegate(object _)
                {
                    SetFilterEnabled(false, this.GetItems());

                });
            mCmdSelectAll = new CmdGeneralAction(LFBStrings.CMD_SELECT_ALL,
                delegate(object param)
                {
                    this.mGridViewECUs.SelectAll();
                });

            // Captures the selection without checking it. GetCommands keeps this command disabled
            // unless a selected filter is active.
            mCmdCopy = new CmdGeneralAction(LFBStrings.CMD_COPY,
                delegate(object param)
                {
                    mFilter2Copy = this.GetSelectedItems();
                });

            mCmdPaste = new CmdGeneralAction(LFBStrings.CMD_PASTE,
                    delegate(object param)
                    {
                        mFilterBlockComponent.Model.CreateClonedFilters(this.mFilter2Copy);
                    });

            mMultiSelectEditService = new XtraGridMultiSelectEditService(mGridViewECUs, new GridColumn[] { colEnabled, colDirection, colChannel });
        }

        /// <summary>
        /// Requires that InitView has run, because the tooltip controller and the commands are used
        /// without null checks. Removing a newly built delegate works because C# delegates compare
        /// equal by target and method.
        /// </summary>
        public void DeInitView()
        {
            if (mFilterBlockComponent != null)
            {
                this.mFilterBlockComponent.Model.OnNewECUFilterCreated -=
                    new FilterModel.NewECUFilterHandler(this.Model_OnNewECUFilterCreated);
                this.mFilterBlockComponent.Model.OnFilterPropertyChanged -=
                    new FilterModel.FilterPropertyChangedHandler(this.Model_OnFilterPropertyChanged);
                this.mFilterBlockComponent.Model.OnFilterDeleted -=
                    new FilterModel.DeleteFilterHandler(this.Model_OnFilterDeleted);
                this.mFilterBlockComponent.OnConfigurationChanged -=
                    new EventHandler(this.mComponent_OnConfigurationChanged);
                this.mFilterBlockComponent.OnDatabaseChanged -=
                    new EventHandler(this.mComponent_OnDatabaseChanged);
            }

            this.mToolTipController.GetActiveObjectInfo -=
                new ToolTipControllerGetActiveObjectInfoEventHandler(mToolTipController_GetActiveObjectInfo);

            mCmdDeleteSelected.Dispose();
            mCmdEnableSelected.Dispose();
            mCmdDisableSelected.Dispose();
            mCmdEnableAll.Dispose();
            mCmdDisableAll.Dispose();
            mCmdPaste.Dispose();
            mCmdSelectAll.Dispose();
            mCmdCopy.Dispose();

        }

        /// <summary>
        /// Acts only when no other handler has set the info and the pointer is over the filter
        /// grid. Outside a data cell, or over a row that is not a filter, no tooltip is set.
        /// </summary>
        private void mToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null && e.SelectedControl == mGridControlECUs)
            {
                GridView view = this.mGridControlECUs.FocusedView as GridView;
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.InRowCell)
                {
                    IConfiguredECUFilter filter = GetECUByRowHandle(hitInfo.RowHandle);
                    if (filter != null)
                    {
                        // The key combines row handle and column, so the tooltip is treated as a
                        // new object, and refreshed, when the pointer moves to another cell.
                        string objectInfo = hitInfo.RowHandle.ToString() + " - " + hitInfo.Column.ToString();

                        //DB_ObjectLost
                        if (!filter.DBConnectionExists)
                        {
                            string lostConnectionText = Vector.CANalyzer.LIN.FilterBlock.Strings.LFBStrings.STR_OBJECT_LOSTDBCONNECTION;
                            e.Info = new ToolTipControlInfo(objectInfo, lostConnectionText);
                            return;
                        }

                        e.Info = new ToolTipControlInfo(objectInfo, filter.Name);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the row list from the model and keeps only the ECU filters, then refreshes the
        /// property grid for the new selection.
        /// </summary>
        internal void ReadECUFilters()
        {
            mBindingSourceECUs.Clear();

            foreach (IConfiguredLINFilter filter in mFilterBlockComponent.Model.Filters)
            {
                IConfiguredECUFilter ecuFilter = filter as IConfiguredECUFilter;
                if (ecuFilter != null)
                {
                    this.mBindingSourceECUs.Add(filter);
                }
            }

            this.UpdatePropertiesViewSelectedItem();
        }

        /// <summary>
        /// Prunes the copy list so a paste never clones a filter whose database object is gone. It
        /// closes open editors so they do not write values that belong to the old database, then
        /// rebuilds the channel choices.
        /// </summary>
        private void mComponent_OnDatabaseChanged(object sender, EventArgs e)
        {
            ValidateCopiedFiltersList();
            this.mGridViewECUs.CloseEditor(); 
            this.mGridViewECUProperties.CloseEditor();
            UpdateChannelConfiguration();
        }

        private void mComponent_OnConfigurationChanged(object sender, EventArgs e)
        {
            ValidateCopiedFiltersList();
            UpdateChannelConfiguration();
        }

        /// <summary>
        /// The direct cast holds because the list is only filled from this grid, whose rows are ECU
        /// filters.
        /// </summary>
        private void ValidateCopiedFiltersList()
        {
            mFilter2Copy.RemoveAll(delegate(IConfiguredFilter filter)
            {
                return !((IConfiguredECUFilter)filter).DBConnectionExists;
            });
        }

        /// <summary>
        /// Offers the channels 1 to N as strings, so a count of 2 gives "1" and "2" and a count of
        /// 0 leaves the list empty.
        /// </summary>
        private void UpdateChannelConfiguration()
        {
            mInPlaceEditChannel.Items.Clear();
            for (int i = 1; i <= mFilterBlockComponent.GetConfiguredChannels(); ++i)
            {
                mInPlaceEditChannel.Items.Add(i.ToString());
            }
        }

        private void Filters_OnModelDataChanged(object sender, EventArgs e)
        {
            this.UpdatePropertiesViewSelectedItem();
        }

        /// <summary>
        /// Drops the filter from the copy list too, so a later paste cannot clone a deleted filter.
        /// </summary>
        void Model_OnFilterDeleted(object sender, IConfiguredFilter data)
        {
            mFilter2Copy.Remove(data);
            this.mBindingSourceECUs.Remove(data);
            this.UpdatePropertiesViewSelectedItem();
        }


        /// <summary>
        /// Despite its name, it returns the row at any given handle. The result is null when that
        /// row is not an ECU filter.
        /// </summary>
        private IConfiguredECUFilter GetSelectedItem(int focusedRowHandle)
        {
            return this.mGridViewECUs.GetRow(focusedRowHandle) as IConfiguredECUFilter;
        }


        /// <summary>
        /// The target handle is worked out before deletion, because deleting changes the row
        /// handles. This uses the strictly selected rows, not the selected-or-focused set of
        /// GetSelectedItems.
        /// </summary>
        private void DeleteSelectedFilters()
        {
            int rowHandle = Helper.GetTargetHandleAfterDeletion(this.mGridViewECUs);
            this.mFilterBlockComponent.Model.DeleteFilters(Utils.GetSelectedGridRowItems(this.mGridViewECUs), true);

            // A negative handle means there is no row left to move to.
            if (rowHandle >= 0)
            {
                this.mGridViewECUs.SelectRow(rowHandle);
                this.mGridViewECUs.FocusedRowHandle = rowHandle;
            }
        }

        /// <summary>
        /// Refreshes the changed row and the property grid. When the grid is grouped and the
        /// channel changed, the filter may belong in another group, so the view is regrouped.
        /// </summary>
        void Model_OnFilterPropertyChanged(object sender, IConfiguredLINFilter data, string property)
        {
            int index = this.mBindingSourceECUs.IndexOf(data);
            if (index != -1)
            {
                this.mBindingSourceECUs.ResetItem(index);
                this.mGridViewECUs.RefreshRow(this.mGridViewECUs.GetRowHandle(index));
                this.UpdatePropertiesViewSelectedItem();
            }

            // GroupIndex 1 is the only grouping that SetGroupIndex applies, so this check means
            // grouping by channel.
            if (mConfig.GroupIndex >= 1 && property == "Channel")
            {
                ICollection<int> selectedRows = Helper.GetSelectedAndFocusedRowsHandles(mGridViewECUs);

                // Selection is kept only when exactly one row is selected. Handles change when
                // regrouping, so the row is remembered by its data-source index, for example
                // handle 3 maps to index 5, and GetRowHandle(5) finds it again afterwards.
                int oldFocusHandle = -1;
                if (selectedRows.Count == 1)
                {
                    // Get the original data source index before grouping:
                    IEnumerator<int> rowHandleEnumerator = selectedRows.GetEnumerator();
                    rowHandleEnumerator.MoveNext();
                    oldFocusHandle = this.mGridViewECUs.GetDataSourceRowIndex(rowHandleEnumerator.Current);
                }

                // Finally re-group to grid:
                this.mGridViewECUs.ClearGrouping();
                SetGroupIndex(this.mConfig.GroupIndex);
                if (oldFocusHandle != -1)
                {
                    this.mGridViewECUs.ClearSelection();                    
                    this.mGridViewECUs.SelectRow(mGridViewECUs.GetRowHandle(oldFocusHandle));
                }
                UpdatePropertiesViewSelectedItem();

            } 

        }

        /// <summary>
        /// With more than one selected row, the neutral default properties are shown instead of any
        /// single filter's.
        /// </summary>
        private void UpdatePropertiesViewSelectedItem()
        {
            if (Helper.GetSelectedRowsCount(this.mGridViewECUs) > 1)
            {
                this.UpdatePropertiesView(null);
            }
            else
            {
                List<IConfiguredFilter> selectedFilters = this.GetSelectedItems();
                // With zero or one selected row, the first selected or focused filter is shown, or
                // the default list when there is none.
                IConfiguredECUFilter ecuFilter = (selectedFilters.Count > 0) ? (IConfiguredECUFilter)selectedFilters[0] : null;
                this.UpdatePropertiesView(ecuFilter);
            }
        }

        /// <summary>
        /// Saves the scroll position and the focused property row, rebuilds the list, then restores
        /// both by handle so the user keeps their place. With nothing selected, the focused handle
        /// is the one restored.
        /// </summary>
        private void UpdatePropertiesView(IConfiguredECUFilter item)
        {
            int topIndex = mGridViewECUProperties.TopRowIndex;
            int[] selectedProperties = mGridViewECUProperties.GetSelectedRows();
            if(selectedProperties.Length == 0)
            {
                selectedProperties = new int[]{mGridViewECUProperties.FocusedRowHandle};
            }

            this.mBindingSourceECUProperties.Clear();
            if (item != null)
            {
                this.mSelectedFilterName.DisplayText = item.Name;
                foreach (IFilterProperty p in item.GetProperties())
                {
                    this.mBindingSourceECUProperties.Add(p);
                }
            }
            else
            {
                // The header shows "-" when there is no single filter to show.
                this.mSelectedFilterName.DisplayText = "-";
                foreach (IFilterProperty p in mPropertyDescriptor.Properties)
                {
                    this.mBindingSourceECUProperties.Add(p);
                }
            }

            this.mGridViewECUProperties.RefreshData();
            this.mGridViewECUProperties.ExpandAllGroups();
            this.mGridViewECUProperties.Invalidate();

            this.mGridViewECUProperties.FocusedRowHandle = selectedProperties[0];

            if (topIndex >= 0)
            {
                this.mGridViewECUProperties.TopRowIndex = topIndex;
            }
        }

        /// <summary>
        /// Appends the new filter, then scrolls to it, selects only it and focuses it. The last
        /// data index is converted to a row handle because grouping can move the row away from the
        /// end.
        /// </summary>
        void Model_OnNewECUFilterCreated(object sender, IConfiguredECUFilter data)
        {
            this.mBindingSourceECUs.Add(data);

            int lastIndex = this.mBindingSourceECUs.Count - 1;
            this.mGridViewECUs.MakeRowVisible(this.mGridViewECUs.GetRowHandle(lastIndex), false);
            this.mGridViewECUs.ClearSelection();
            this.mGridViewECUs.SelectRow(this.mGridViewECUs.GetRowHandle(lastIndex));
            this.mGridViewECUs.FocusedRowHandle = this.mGridViewECUs.GetRowHandle(lastIndex);

            this.UpdatePropertiesViewSelectedItem();
        }

        /// <summary>
        /// Fills the direction, boolean and channel combo boxes. It needs the component set,
        /// because the channel count comes from it.
        /// </summary>
        internal void InitInPlaceEditors()
        {
            this.mInPlaceEditDirection.Items.Clear();
            this.mInPlaceEditDirection.Items.AddRange(VDirection.GetValues());

            this.mInPlaceEditEventFlag.Items.Clear();
            this.mInPlaceEditEventFlag.Items.AddRange(BoolType.GetValues());

            this.mInPlaceEditChannel.Items.Clear();
            for (int i = 1; i <= mFilterBlockComponent.GetConfiguredChannels(); ++i)
            {
                this.mInPlaceEditChannel.Items.Add(i.ToString());
            }
        }

        private void mGridViewECUs_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            this.UpdatePropertiesViewSelectedItem();
        }

        /// <summary>
        /// Posting right away commits the choice to the bound filter without leaving the cell. Both
        /// grids are posted because this editor is also assigned to cells of the property grid.
        /// </summary>
        private void mInPlaceEditDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.mGridViewECUs.PostEditor();
            this.mGridViewECUProperties.PostEditor();
        }

        private void mInPlaceEditChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.mGridViewECUs.PostEditor();
            this.mGridViewECUProperties.PostEditor();
        }

        /// <summary>
        /// Commits the checkbox state as soon as it changes, in whichever grid holds the editor.
        /// </summary>
        private void mInPlaceEditEnabled_CheckedChanged(object sender, EventArgs e)
        {
           this.mGridViewECUs.PostEditor();
            this.mGridViewECUProperties.PostEditor();
        }

        private void mContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            Utils.InitializeContextMenuEdit(this, mContextMenuStrip, e);
        }

        /// <summary>
        /// The channel column always edits with the channel combo, whose items follow the
        /// configured channel count. Other columns keep their default editors.
        /// </summary>
        private void mGridViewECUs_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (mGridViewECUs.FocusedColumn.Name != this.colChannel.Name)
            {
                return;

            }

            e.RepositoryItem = this.mInPlaceEditChannel;
        }

        /// <summary>
        /// Cells of a filter without a database connection cannot open an editor. If no filter is
        /// found, the event is left as it is.
        /// </summary>
        private void mGridViewECUs_ShowingEditor(object sender, CancelEventArgs e)
        {
            IConfiguredECUFilter filter = GetSelectedItem(this.mGridViewECUs.FocusedRowHandle);
            if (filter == null)
            {
                return;
            }

            // cell editing only if DB is assigned
            if (!filter.DBConnectionExists)
            {
                e.Cancel = true;
            }
        }

        private void mGridViewECUs_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            IConfiguredECUFilter ecuFilter = GetSelectedItem(e.RowHandle);
            if (ecuFilter != null)
            {
                Drawing.DrawECUFilterCell(ecuFilter, e);
            }
        }

        /// <summary>
        /// Only the value column is checked; a read-only property cannot open its editor.
        /// </summary>
        private void mGridViewECUProperties_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (this.mGridViewECUProperties.FocusedColumn.Name != "colValue")
            {
                return;
            }

            // The row handle is turned into a data-source index because grouping by Group reorders
            // the rows.
            IFilterProperty filterProperty = this.mBindingSourceECUProperties[this.mGridViewECUProperties.GetDataSourceRowIndex(this.mGridViewECUProperties.FocusedRowHandle)] as IFilterProperty;

            if (filterProperty != null)
            {
                if (filterProperty.ReadOnly)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Picks the editor from the property itself: the direction combo, the channel combo, or
        /// the boolean combo for any property in the events group. Other writable properties keep
        /// the column's default editor.
        /// </summary>
        private void mGridViewECUProperties_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (this.mGridViewECUProperties.FocusedColumn.Name != "colValue")
            {
                return;
            }
            IFilterProperty filterProperty = this.mBindingSourceECUProperties[this.mGridViewECUProperties.GetDataSourceRowIndex(this.mGridViewECUProperties.FocusedRowHandle)] as IFilterProperty;
            if (filterProperty != null)
            {
                if (!filterProperty.ReadOnly)
                {
                    if (filterProperty.DisplayName.Equals(LFBStrings.TEXT_PROP_NAME_DIRECTION))
                    {
                        e.RepositoryItem = mInPlaceEditDirection;
                    }
                    else if (filterProperty.DisplayName.Equals(LFBStrings.TEXT_PROP_NAME_CHANNEL))
                    {
                        e.RepositoryItem = mInPlaceEditChannel;
                    }
                    else if (filterProperty.Group.Equals(LFBStrings.TEXT_PROP_GROUP_EVENTS))
                    {
                        e.RepositoryItem = mInPlaceEditEventFlag;
                    }
                }
            }
        }

        /// <summary>
        /// The Group column sorts in Custom mode. Reporting every pair as equal leaves each row in
        /// its binding-source order.
        /// </summary>
        private void mGridViewECUProperties_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // needed to keep the initial sort order
            if (e.Column.FieldName == "Group")
            {
                e.Result = 0;
                e.Handled = true;
            }
        }

        private void mGridViewECUProperties_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {

            IFilterProperty filterProperty = mBindingSourceECUProperties[this.mGridViewECUProperties.GetDataSourceRowIndex(e.RowHandle)] as IFilterProperty;
            if (filterProperty != null)
            {
                Drawing.DrawFilterPropertyCell(filterProperty, e);
            }
        }

        /// <summary>
        /// After posting, it raises a property change with an empty property name for the focused
        /// filter. Model_OnFilterPropertyChanged then refreshes that row and the property grid, and
        /// it does not regroup, since the name is not "Channel".
        /// </summary>
        void mInPlaceEditEventFlag_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.mGridViewECUs.PostEditor();
            this.mGridViewECUProperties.PostEditor();

            IConfiguredECUFilter filter = GetSelectedItem(this.mGridViewECUs.FocusedRowHandle);
            if (filter != null)
            {
                mFilterBlockComponent.Model.RaisePropertyChangedEvent(filter, string.Empty);
            }
        }

        /// <summary>
        /// Attached in the designer and detached in Dispose; it sets no style.
        /// </summary>
        private void mGridViewECUs_RowCellStyle(object sender, RowCellStyleEventArgs e) {}

        /// <summary>
        /// Group rows and invalid handles map to a negative data-source index, and those return
        /// null, as an empty list does.
        /// </summary>
        private IConfiguredECUFilter GetECUByRowHandle(int rowHandle)
        {
            int dataSourceRowIndex = this.mGridViewECUs.GetDataSourceRowIndex(rowHandle);
            if (mBindingSourceECUs.Count > 0 && dataSourceRowIndex >= 0)
            {
                return this.mGridViewECUs.GetRow(rowHandle) as IConfiguredECUFilter;
            }
            return null;

        }

        /// <summary>
        /// Columns that can be edited cannot take focus while the focused filter has no database
        /// connection. On a group row the settings stay as they were.
        /// </summary>
        private void mGridViewECUs_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            IConfiguredECUFilter filter = GetECUByRowHandle(mGridViewECUs.FocusedRowHandle);

            if (filter != null)
            {
                colEnabled.OptionsColumn.AllowFocus = filter.DBConnectionExists;
                colDirection.OptionsColumn.AllowFocus = filter.DBConnectionExists;
                colChannel.OptionsColumn.AllowFocus = filter.DBConnectionExists;
            }
        }

        /// <summary>
        /// Checkbox columns open their editor on mouse down, so a single click toggles the value,
        /// while the other columns open on mouse up.
        /// </summary>
        private void mGridViewECUs_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            if (e.FocusedColumn == null)
            {
                return;
            }

            if (e.FocusedColumn.ColumnEdit is RepositoryItemCheckEdit)
            {
                mGridViewECUs.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;
            }
            else
            {
                mGridViewECUs.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
            }
        }

        /// <summary>
        /// Negative handles, such as group rows, give null. The only caller passes
        /// FocusedRowHandle, so the row that is read is the row that was checked.
        /// </summary>
        private IFilterProperty GetPropertyByRowHandle(int rowHandle)
        {
            if (rowHandle < 0)
            {
                return null;
            }


            int dataSourceRowIndex = this.mGridViewECUProperties.GetDataSourceRowIndex(rowHandle);
            if (dataSourceRowIndex >= 0)
            {
                return this.mBindingSourceECUProperties[this.mGridViewECUProperties.GetDataSourceRowIndex(this.mGridViewECUProperties.FocusedRowHandle)] as IFilterProperty;
            }
            return null;
        }

        /// <summary>
        /// A read-only value cell cannot take focus.
        /// </summary>
        private void mGridViewECUProperties_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            IFilterProperty property = GetPropertyByRowHandle(mGridViewECUProperties.FocusedRowHandle);

            if (property != null)
            {
                colValue.OptionsColumn.AllowFocus = !property.ReadOnly;
            }
        }

        /// <summary>
        /// Commits any pending in-place edit of both grids into the bound objects, then closes the
        /// editors.
        /// </summary>
        public void PostEditors()
        {
            mGridViewECUs.PostEditor();
            mGridViewECUs.CloseEditor();
            mGridViewECUProperties.PostEditor();
            mGridViewECUProperties.CloseEditor();
        }


        /// <summary>
        /// Returns true when the selection holds at least one connected filter. For example, with A
        /// and B selected and only B connected, the result is true. When no filter is connected, it
        /// returns before reading the selection.
        /// </summary>
        private bool IsAnySelectedItemActive()
        {
            List<IConfiguredFilter> activeFilters = GetActiveItems();
            if(!activeFilters.Any())
            {
                return false;
            }

            List<IConfiguredFilter> selectedFilters = GetSelectedItems();

            if (!selectedFilters.Any())
            {
                return false;
            }

            return selectedFilters.Exists(delegate(IConfiguredFilter filter)
            {
                return activeFilters.Contains(filter);
            }); 
        }

        /// <summary>
        /// OfType skips null and non-ECU entries, and filters without a connection are left
        /// unchanged. RefreshData repaints the grid because the flags are set directly on the
        /// filters.
        /// </summary>
        private void  SetFilterEnabled(bool enabled, List<IConfiguredFilter> filters)
        {

            IEnumerable<IConfiguredECUFilter> ecuFilters = filters.OfType<IConfiguredECUFilter>();

            foreach (IConfiguredECUFilter configEcuFilter in ecuFilters)
            {
                if (configEcuFilter.DBConnectionExists)
                {
                    configEcuFilter.Enabled = enabled;
                }
            }
            mGridViewECUs.RefreshData();
        }

        /// <summary>
        /// Detaches the handlers wired up by the designer. It also disposes the tooltip controller,
        /// which was created outside the components container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                if (disposing && mToolTipController != null)
                {
                    this.mToolTipController.GetActiveObjectInfo -= new ToolTipControllerGetActiveObjectInfoEventHandler(mToolTipController_GetActiveObjectInfo);
                    this.mToolTipController.Dispose();
                }

                mContextMenuStrip.Opening -= new CancelEventHandler(mContextMenuStrip_Opening);

                mGridViewECUs.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.mGridViewECUs_FocusedRowChanged);
                mGridViewECUs.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(this.mGridViewECUs_SelectionChanged);
                mGridViewECUs.FocusedColumnChanged -= new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.mGridViewECUs_FocusedColumnChanged);

                this.mGridViewECUs.CustomRowCellEditForEditing -= new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.mGridViewECUs_CustomRowCellEditForEditing);
                this.mGridViewECUs.CustomDrawCell -= new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.mGridViewECUs_CustomDrawCell);
                this.mGridViewECUs.RowCellStyle -= new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.mGridViewECUs_RowCellStyle);
                this.mGridViewECUs.ShowingEditor -= new CancelEventHandler(mGridViewECUs_ShowingEditor);

                this.mInPlaceEditEnabled.CheckedChanged -= new EventHandler(mInPlaceEditEnabled_CheckedChanged);
                this.mInPlaceEditDirection.SelectedIndexChanged -= new EventHandler(mInPlaceEditDirection_SelectedIndexChanged);
                this.mInPlaceEditChannel.SelectedIndexChanged -= new EventHandler(mInPlaceEditChannel_SelectedIndexChanged);
                
                this.mGridViewECUProperties.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.mGridViewECUProperties_FocusedRowChanged);
                this.mGridViewECUProperties.CustomRowCellEditForEditing -= new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.mGridViewECUProperties_CustomRowCellEditForEditing);                
                this.mGridViewECUProperties.CustomDrawCell -= new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.mGridViewECUProperties_CustomDrawCell);
                this.mGridViewECUProperties.CustomColumnSort -= new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(mGridViewECUProperties_CustomColumnSort);             
                this.mGridViewECUProperties.ShowingEditor -= new CancelEventHandler(mGridViewECUProperties_ShowingEditor);
                this.mInPlaceEditEventFlag.SelectedIndexChanged -= new EventHandler(mInPlaceEditEventFlag_SelectedIndexChanged);
                
            }
            // Disposes the container the binding sources and context menu were created with.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECUFilterControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mGridControlECUs = new DevExpress.XtraGrid.GridControl();
            this.mBindingSourceECUs = new System.Windows.Forms.BindingSource(this.components);
            this.mGridViewECUs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mInPlaceEditEnabled = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNodeAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDirection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mInPlaceEditDirection = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colChannel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mInPlaceEditChannel = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.mContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mSelectedFilterName = new Vector.CANalyzer.LIN.FilterBlock.Controls.SelectedItemInfoControl();
            this.mGridControlECUproperties = new DevExpress.XtraGrid.GridControl();
            this.mBindingSourceECUProperties = new System.Windows.Forms.BindingSource(this.components);
            this.mGridViewECUProperties = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mInPlaceEditEventFlag = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.mInPlaceEditEnabledCBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridControlECUs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBindingSourceECUs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewECUs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGridControlECUproperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBindingSourceECUProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewECUProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEventFlag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEnabledCBox)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mGridControlECUs);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.mSelectedFilterName);
            this.splitContainer1.Panel2.Controls.Add(this.mGridControlECUproperties);
            // 
            // mGridControlECUs
            // 
            this.mGridControlECUs.ContextMenuStrip = this.mContextMenuStrip;
            this.mGridControlECUs.DataSource = this.mBindingSourceECUs;
            resources.ApplyResources(this.mGridControlECUs, "mGridControlECUs");
            this.mGridControlECUs.MainView = this.mGridViewECUs;
            this.mGridControlECUs.Name = "mGridControlECUs";
            this.mGridControlECUs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.mInPlaceEditDirection,
            this.mInPlaceEditEnabled,
            this.mInPlaceEditChannel});
            this.mGridControlECUs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mGridViewECUs});
            // 
            // mContextMenuStrip
            // 
            this.mContextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mContextMenuStrip, "mContextMenuStrip");
            this.mContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.mContextMenuStrip_Opening);
            // 
            // mBindingSourceECUs
            // 
            this.mBindingSourceECUs.DataSource = typeof(IConfiguredECUFilter);
            // 
            // mGridViewECUs
            // 
            this.mGridViewECUs.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUs.Appearance.EvenRow.BackColor")));
            this.mGridViewECUs.Appearance.EvenRow.Options.UseBackColor = true;
            this.mGridViewECUs.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUs.Appearance.HideSelectionRow.BackColor")));
            this.mGridViewECUs.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUs.Appearance.HideSelectionRow.ForeColor")));
            this.mGridViewECUs.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.mGridViewECUs.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.mGridViewECUs.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUs.Appearance.HorzLine.BackColor")));
            this.mGridViewECUs.Appearance.HorzLine.Options.UseBackColor = true;
            this.mGridViewECUs.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUs.Appearance.VertLine.BackColor")));
            this.mGridViewECUs.Appearance.VertLine.Options.UseBackColor = true;
            this.mGridViewECUs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEnabled,
            this.colName,
            this.colNodeAddress,
            this.colDirection,
            this.colChannel});
            this.mGridViewECUs.GridControl = this.mGridControlECUs;
            this.mGridViewECUs.Name = "mGridViewECUs";
            this.mGridViewECUs.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.mGridViewECUs.OptionsBehavior.ImmediateUpdateRowPosition = false;
            this.mGridViewECUs.OptionsCustomization.AllowFilter = false;
            this.mGridViewECUs.OptionsCustomization.AllowQuickHideColumns = false;
            this.mGridViewECUs.OptionsMenu.EnableColumnMenu = false;
            this.mGridViewECUs.OptionsMenu.EnableFooterMenu = false;
            this.mGridViewECUs.OptionsMenu.EnableGroupPanelMenu = false;
            this.mGridViewECUs.OptionsSelection.MultiSelect = true;
            this.mGridViewECUs.OptionsView.EnableAppearanceEvenRow = true;
            this.mGridViewECUs.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.mGridViewECUs.OptionsView.ShowGroupPanel = false;
            this.mGridViewECUs.OptionsView.ShowIndicator = false;
            this.mGridViewECUs.PaintStyleName = "WindowsXP";
            this.mGridViewECUs.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.mGridViewECUs_CustomDrawCell);
            this.mGridViewECUs.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.mGridViewECUs_RowCellStyle);
            this.mGridViewECUs.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.mGridViewECUs_CustomRowCellEditForEditing);
            this.mGridViewECUs.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.mGridViewECUs_SelectionChanged);
            this.mGridViewECUs.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.mGridViewECUs_ShowingEditor);
            this.mGridViewECUs.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.mGridViewECUs_FocusedRowChanged);
            this.mGridViewECUs.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.mGridViewECUs_FocusedColumnChanged);
            // 
            // colEnabled
            // 
            resources.ApplyResources(this.colEnabled, "colEnabled");
            this.colEnabled.ColumnEdit = this.mInPlaceEditEnabled;
            this.colEnabled.FieldName = "Enabled";
            this.colEnabled.Name = "colEnabled";
            // 
            // mInPlaceEditEnabled
            // 
            resources.ApplyResources(this.mInPlaceEditEnabled, "mInPlaceEditEnabled");
            this.mInPlaceEditEnabled.Name = "mInPlaceEditEnabled";
            this.mInPlaceEditEnabled.CheckedChanged += new System.EventHandler(this.mInPlaceEditEnabled_CheckedChanged);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.ReadOnly = true;
            // 
            // colNodeAddress
            // 
            resources.ApplyResources(this.colNodeAddress, "colNodeAddress");
            this.colNodeAddress.FieldName = "NodeAddress";
            this.colNodeAddress.Name = "colNodeAddress";
            this.colNodeAddress.OptionsColumn.AllowEdit = false;
            this.colNodeAddress.OptionsColumn.AllowFocus = false;
            this.colNodeAddress.OptionsColumn.ReadOnly = true;
            // 
            // colDirection
            // 
            resources.ApplyResources(this.colDirection, "colDirection");
            this.colDirection.ColumnEdit = this.mInPlaceEditDirection;
            this.colDirection.FieldName = "Direction";
            this.colDirection.Name = "colDirection";
            // 
            // mInPlaceEditDirection
            // 
            resources.ApplyResources(this.mInPlaceEditDirection, "mInPlaceEditDirection");
            this.mInPlaceEditDirection.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mInPlaceEditDirection.Buttons"))))});
            this.mInPlaceEditDirection.Name = "mInPlaceEditDirection";
            this.mInPlaceEditDirection.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.mInPlaceEditDirection.SelectedIndexChanged += new System.EventHandler(this.mInPlaceEditDirection_SelectedIndexChanged);
            // 
            // colChannel
            // 
            this.colChannel.AppearanceCell.Options.UseTextOptions = true;
            this.colChannel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colChannel, "colChannel");
            this.colChannel.ColumnEdit = this.mInPlaceEditChannel;
            this.colChannel.FieldName = "Channel";
            this.colChannel.Name = "colChannel";
            // 
            // mInPlaceEditChannel
            // 
            resources.ApplyResources(this.mInPlaceEditChannel, "mInPlaceEditChannel");
            this.mInPlaceEditChannel.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mInPlaceEditChannel.Buttons"))))});
            this.mInPlaceEditChannel.Name = "mInPlaceEditChannel";
            this.mInPlaceEditChannel.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.mInPlaceEditChannel.SelectedIndexChanged += new System.EventHandler(this.mInPlaceEditChannel_SelectedIndexChanged);
            // 
            // mSelectedFilterName
            // 
            resources.ApplyResources(this.mSelectedFilterName, "mSelectedFilterName");
            this.mSelectedFilterName.DisplayText = "-";
            this.mSelectedFilterName.Name = "mSelectedFilterName";
            // 
            // mGridControlECUproperties
            // 
            resources.ApplyResources(this.mGridControlECUproperties, "mGridControlECUproperties");
            this.mGridControlECUproperties.DataBindings.Add(new System.Windows.Forms.Binding("Name", global::Vector.CANalyzer.LIN.FilterBlock.Properties.Settings.Default, "mBindingSourceECUProperties", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.mGridControlECUproperties.DataSource = this.mBindingSourceECUProperties;
            this.mGridControlECUproperties.MainView = this.mGridViewECUProperties;
            this.mGridControlECUproperties.Name = global::Vector.CANalyzer.LIN.FilterBlock.Properties.Settings.Default.mBindingSourceECUProperties;
            this.mGridControlECUproperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.mInPlaceEditEventFlag,
            this.mInPlaceEditEnabledCBox});
            this.mGridControlECUproperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mGridViewECUProperties});
            // 
            // mBindingSourceECUProperties
            // 
            this.mBindingSourceECUProperties.DataSource = typeof(IFilterProperty);
            // 
            // mGridViewECUProperties
            // 
            this.mGridViewECUProperties.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUProperties.Appearance.HideSelectionRow.BackColor")));
            this.mGridViewECUProperties.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUProperties.Appearance.HideSelectionRow.ForeColor")));
            this.mGridViewECUProperties.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.mGridViewECUProperties.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.mGridViewECUProperties.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUProperties.Appearance.HorzLine.BackColor")));
            this.mGridViewECUProperties.Appearance.HorzLine.Options.UseBackColor = true;
            this.mGridViewECUProperties.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewECUProperties.Appearance.VertLine.BackColor")));
            this.mGridViewECUProperties.Appearance.VertLine.Options.UseBackColor = true;
            this.mGridViewECUProperties.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGroup,
            this.colName1,
            this.colValue});
            this.mGridViewECUProperties.GridControl = this.mGridControlECUproperties;
            this.mGridViewECUProperties.GroupCount = 1;
            resources.ApplyResources(this.mGridViewECUProperties, "mGridViewECUProperties");
            this.mGridViewECUProperties.Name = "mGridViewECUProperties";
            this.mGridViewECUProperties.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.mGridViewECUProperties.OptionsBehavior.ImmediateUpdateRowPosition = false;
            this.mGridViewECUProperties.OptionsCustomization.AllowColumnMoving = false;
            this.mGridViewECUProperties.OptionsCustomization.AllowFilter = false;
            this.mGridViewECUProperties.OptionsMenu.EnableColumnMenu = false;
            this.mGridViewECUProperties.OptionsMenu.EnableFooterMenu = false;
            this.mGridViewECUProperties.OptionsMenu.EnableGroupPanelMenu = false;
            this.mGridViewECUProperties.OptionsView.ShowColumnHeaders = false;
            this.mGridViewECUProperties.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.mGridViewECUProperties.OptionsView.ShowGroupPanel = false;
            this.mGridViewECUProperties.OptionsView.ShowIndicator = false;
            this.mGridViewECUProperties.PaintStyleName = "WindowsXP";
            this.mGridViewECUProperties.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colGroup, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.mGridViewECUProperties.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.mGridViewECUProperties_CustomDrawCell);
            this.mGridViewECUProperties.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.mGridViewECUProperties_CustomRowCellEditForEditing);
            this.mGridViewECUProperties.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.mGridViewECUProperties_ShowingEditor);
            this.mGridViewECUProperties.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.mGridViewECUProperties_FocusedRowChanged);
            this.mGridViewECUProperties.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.mGridViewECUProperties_CustomColumnSort);
            // 
            // colGroup
            // 
            resources.ApplyResources(this.colGroup, "colGroup");
            this.colGroup.FieldName = "Group";
            this.colGroup.Name = "colGroup";
            this.colGroup.OptionsColumn.AllowEdit = false;
            this.colGroup.OptionsColumn.AllowFocus = false;
            this.colGroup.OptionsColumn.AllowMove = false;
            this.colGroup.OptionsColumn.AllowSize = false;
            this.colGroup.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colGroup.OptionsColumn.ReadOnly = true;
            this.colGroup.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // colName1
            // 
            resources.ApplyResources(this.colName1, "colName1");
            this.colName1.FieldName = "DisplayName";
            this.colName1.Name = "colName1";
            this.colName1.OptionsColumn.AllowEdit = false;
            this.colName1.OptionsColumn.AllowFocus = false;
            this.colName1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colName1.OptionsColumn.ReadOnly = true;
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // mInPlaceEditEventFlag
            // 
            resources.ApplyResources(this.mInPlaceEditEventFlag, "mInPlaceEditEventFlag");
            this.mInPlaceEditEventFlag.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mInPlaceEditEventFlag.Buttons"))))});
            this.mInPlaceEditEventFlag.Name = "mInPlaceEditEventFlag";
            this.mInPlaceEditEventFlag.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.mInPlaceEditEventFlag.SelectedIndexChanged += new System.EventHandler(this.mInPlaceEditEventFlag_SelectedIndexChanged);
            // 
            // mInPlaceEditEnabledCBox
            // 
            resources.ApplyResources(this.mInPlaceEditEnabledCBox, "mInPlaceEditEnabledCBox");
            this.mInPlaceEditEnabledCBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mInPlaceEditEnabledCBox.Buttons"))))});
            this.mInPlaceEditEnabledCBox.Name = "mInPlaceEditEnabledCBox";
            this.mInPlaceEditEnabledCBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ECUFilterControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ECUFilterControl";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridControlECUs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBindingSourceECUs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewECUs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGridControlECUproperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBindingSourceECUProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewECUProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEventFlag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEnabledCBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Rows of the filter grid; its type is set to IConfiguredECUFilter in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.BindingSource mBindingSourceECUs;
        private System.Windows.Forms.ContextMenuStrip mContextMenuStrip;
        private System.Windows.Forms.SplitContainer splitContainer1;

        private DevExpress.XtraGrid.GridControl mGridControlECUs;
        private DevExpress.XtraGrid.Views.Grid.GridView mGridViewECUs;
        private DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        private RepositoryItemCheckEdit mInPlaceEditEnabled;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private RepositoryItemComboBox mInPlaceEditDirection;
        private DevExpress.XtraGrid.Columns.GridColumn colChannel;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl mGridControlECUproperties;
        private DevExpress.XtraGrid.Views.Grid.GridView mGridViewECUProperties;
        private DevExpress.XtraGrid.Columns.GridColumn colGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colName1;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private RepositoryItemComboBox mInPlaceEditEventFlag;
        /// <summary>
        /// Rows of the property grid: a filter's own properties or the default list.
        /// </summary>
        private System.Windows.Forms.BindingSource mBindingSourceECUProperties;
        /// <summary>
        /// Its items are rebuilt from the configured channel count in InitInPlaceEditors and on
        /// database or configuration changes.
        /// </summary>
        private RepositoryItemComboBox mInPlaceEditChannel;
        private DevExpress.XtraGrid.Columns.GridColumn colNodeAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colDirection;
        private RepositoryItemComboBox mInPlaceEditEnabledCBox;
        /// <summary>
        /// Shows the name of the filter whose properties are listed, or "-".
        /// </summary>
        private SelectedItemInfoControl mSelectedFilterName;


    }
}
