/*
 * Shows configured LIN frame filters in a multi-select grid, next to a second grid that lists the
 * properties of the one selected filter, or a default property list when none or several are
 * selected. InitView must run before anything else: it subscribes to the model and component
 * events, loads the control configuration, fills the in-place editors, reads the filters and
 * creates the menu commands. DeInitView undoes the subscriptions and disposes those commands.
 * Model events keep the frames binding source in step with the model, and most paths end in
 * UpdatePropertiesViewSelectedItem so the property grid follows the selection. Copy stores
 * selected filters in a list that paste hands to the model for cloning.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Base;
using Vector.Common.DevExpress;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using Vector.CANalyzer.LIN.FilterBlock.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System.Linq;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.XtraGrid;

namespace Vector.CANalyzer.LIN.FilterBlock
{
  /// <summary>
  /// Implements IFilterControlView for frame filters, reporting ControlType.FrameControl and
  /// supplying the menu commands and overview text for that view.
  /// </summary>
  internal class FrameFilterControl : UserControl, IFilterControlView
  {
    /// <summary>
    /// Set in InitView and the source of the model and the channel count; it stays null until then,
    /// which is why DeInitView checks it.
    /// </summary>
    private FilterBlockComponent mFilterBlockComponent;
    /// <summary>
    /// Frame-control configuration whose GroupIndex is written by SetGroupIndex and read back when
    /// a channel edit forces regrouping.
    /// </summary>
    private FrameControlConfiguration mConfig;
    /// <summary>
    /// The command fields below are created in InitView, and their Enabled flags are recomputed by
    /// GetCommands each time a menu is built.
    /// </summary>
    private CmdGeneralAction mCmdEnableSelected;
    private CmdGeneralAction mCmdDisableSelected;
    private CmdGeneralAction mCmdEnableAll;
    private CmdGeneralAction mCmdDisableAll;
    private CmdGeneralAction mCmdCopy;
    private CmdGeneralAction mCmdSelectAll;
    private CmdGeneralAction mCmdPaste;
    private CmdGeneralAction mCmdDeleteSelected;
    /// <summary>
    /// Default property list shown in the property grid when zero or several filters are selected.
    /// </summary>
    private FramePropertyDescriptorList mPropertyDescriptor;
    /// <summary>
    /// Created in InitView over the Enabled, Channel and ID columns of the frames grid.
    /// </summary>
    private XtraGridMultiSelectEditService mMultiSelectEditService;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private DevExpress.XtraGrid.GridControl mGridControlFrames;
    private DevExpress.XtraGrid.Views.Grid.GridView mGridViewFrames;
    private DevExpress.XtraGrid.GridControl mGridControlFrameProperties;
    private DevExpress.XtraGrid.Views.Grid.GridView mGridViewFrameProperties;
    private System.Windows.Forms.BindingSource mBindingSourceFrames;
    private DevExpress.XtraGrid.Columns.GridColumn colEnabled;
    private DevExpress.XtraGrid.Columns.GridColumn colName;
    private DevExpress.XtraGrid.Columns.GridColumn colChannel;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox mInPlaceEditDirection;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox mInPlaceEditChannel;
    private System.Windows.Forms.BindingSource mBindingSourceFrameProperties;
    private DevExpress.XtraGrid.Columns.GridColumn colName1;
    private DevExpress.XtraGrid.Columns.GridColumn colValue;
    private DevExpress.XtraGrid.Columns.GridColumn colGroup;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit mInPlaceEditEnabled;
    private System.Windows.Forms.ContextMenuStrip mContextMenuStrip;
    private DevExpress.XtraGrid.Columns.GridColumn colID;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox mInPlaceEditEventFlag;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit mInPlaceEditFrameId;
    private System.Windows.Forms.BindingSource iConfiguredLINEventFilterBindingSource;
    private Vector.CANalyzer.LIN.FilterBlock.Controls.SelectedItemInfoControl mSelectedFilterName;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit mInPlaceEditID;
    private DevExpress.XtraGrid.Columns.GridColumn colPublisher;
    /// <summary>
    /// Filters captured by copy and passed to CreateClonedFilters on paste; Model_OnFilterDeleted
    /// removes deleted filters from it, so paste does not clone a filter that was deleted after
    /// copying.
    /// </summary>
    private List<IConfiguredFilter> mFilter2Copy = new List<IConfiguredFilter>();

    /// <summary>
    /// Fills the property grid with the default descriptor list so it is not empty before InitView
    /// binds a component.
    /// </summary>
    public FrameFilterControl()
    {
      InitializeComponent();
      this.mPropertyDescriptor = new FramePropertyDescriptorList();
      foreach (IFilterProperty property in this.mPropertyDescriptor.Properties)
      {
        this.mBindingSourceFrameProperties.Add(property);
      }
    }

    public ControlType Type
    {
      get
      {
        return ControlType.FrameControl;
      }
    }

    public string DisplayText
    {
      get
      {
        return LFBStrings.TEXT_FRAME_FILTER;
      }
    }

    public int ImageIndex
    {
      get
      {
        return 0;
      }
    }

    /// <summary>
    /// Sets each command's Enabled state from the current selection and copy list, then appends the
    /// entries for the requested group. It returns true when the group was handled. For the Edit
    /// group, the context menu gets enable or disable for the selection, while the toolbar gets
    /// enable or disable for all items. Any other menu type returns false after the two add
    /// commands and the separator have already been appended.
    /// </summary>
    public bool GetCommands(List<IMenuCommand> commands, CommandMenuType menuType, CommandMenuGroup menuGroup)
    {
      bool anySelected = this.GetSelectedItems().Any();
      bool anyItems = this.GetItems().Any();
      this.mCmdEnableSelected.Enabled = anySelected;
      this.mCmdDisableSelected.Enabled = anySelected;
      this.mCmdDeleteSelected.Enabled = anySelected;
      this.mCmdCopy.Enabled = anySelected;
      // Paste is offered only while the copy list holds at least one filter.
      this.mCmdPaste.Enabled = this.mFilter2Copy.Any();
      this.mCmdSelectAll.Enabled = anyItems;
      this.mCmdEnableAll.Enabled = anyItems;
      this.mCmdDisableAll.Enabled = anyItems;
      // Only the Edit and View groups add entries; any other group returns false with only the
      // Enabled flags changed.
      switch (menuGroup)
      {
        case CommandMenuGroup.Edit:
          commands.Add(new CmdAddDatabaseFrameFilter(this.mFilterBlockComponent));
          commands.Add(new CmdAddRawFrameFilter(this.mFilterBlockComponent));
          commands.Add(MenuCommands.Separator);
          switch (menuType)
          {
            case CommandMenuType.ContextMenu:
              commands.Add(this.mCmdEnableSelected);
              commands.Add(this.mCmdDisableSelected);
              break;
            case CommandMenuType.ToolBarMenu:
              commands.Add(this.mCmdEnableAll);
              commands.Add(this.mCmdDisableAll);
              break;
            default:
              return false;
          }
          commands.Add(this.mCmdSelectAll);
          commands.Add(MenuCommands.Separator);
          commands.Add(this.mCmdCopy);
          commands.Add(this.mCmdPaste);
          commands.Add(this.mCmdDeleteSelected);
          return true;
        case CommandMenuGroup.View:
          commands.Add(MenuCommands.Separator);
          commands.Add(new CmdGroupNone(this));
          commands.Add(new CmdGroupChannel(this));
          return true;
      }
      return false;
    }

    /// <summary>
    /// Returns the binding source rows in source order, not grid display order; a row that is not
    /// an IConfiguredFilter becomes a null entry because of the as cast.
    /// </summary>
    public List<IConfiguredFilter> GetItems()
    {
      List<IConfiguredFilter> items = new List<IConfiguredFilter>();
      foreach (object row in this.mBindingSourceFrames.List)
      {
        items.Add(row as IConfiguredFilter);
      }
      return items;
    }

    public List<IConfiguredFilter> GetSelectedItems()
    {
      return Utils.GetSelectedOrFocusedGridRowItems(this.mGridViewFrames);
    }

    /// <summary>
    /// Any index of 1 or more groups the frames by channel alone, and 0 or below removes all
    /// grouping. The index is stored unchanged, so 2 groups like 1 but is kept as 2.
    /// Model_OnFilterPropertyChanged regroups only when the stored value is exactly 1.
    /// </summary>
    public void SetGroupIndex(int index)
    {
      if (index >= 1)
      {
        // Every column is ungrouped first so that channel becomes the single group level.
        foreach (GridColumn column in this.mGridViewFrames.Columns)
        {
          column.GroupIndex = -1;
        }
        this.colChannel.GroupIndex = 0;
      }
      else
      {
        foreach (GridColumn column in this.mGridViewFrames.Columns)
        {
          column.GroupIndex = -1;
        }
      }
      this.mConfig.GroupIndex = index;
      // Groups are expanded so no filter row stays hidden inside a collapsed group after
      // regrouping.
      this.mGridViewFrames.ExpandAllGroups();
    }

    public int GetGroupIndex()
    {
      return this.mConfig.GroupIndex;
    }

    /// <summary>
    /// Builds a per-channel summary of enabled frame filters, with channels in the order they first
    /// appear. For example, enabled filters with IDs A on channel 1, B on channel 2 and C on
    /// channel 1 give "LIN1 (A, C); LIN2 (B)". Disabled filters are skipped, and the result is
    /// empty when no filter is enabled.
    /// </summary>
    public string GetOverviewText()
    {
      string overviewText;
      try
      {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        List<string> channelTexts = new List<string>();
        List<uint> channels = new List<uint>();
        foreach (object item in this.mBindingSourceFrames.List)
        {
          FrameFilter frameFilter = item as FrameFilter;
          // The first pass only collects the distinct channels of enabled filters, so channelTexts and
          // channels stay index-aligned: channelTexts[i] is the text for channel channels[i].
          if ((frameFilter != null) && (frameFilter.Enabled && !channels.Contains(frameFilter.Channel)))
          {
            channels.Add(frameFilter.Channel);
            channelTexts.Add("LIN" + frameFilter.Channel.ToString() + " (");
          }
        }
        if (channelTexts.Count == 0)
        {
          overviewText = "";
        }
        else
        {
          // The trailing separator is removed in two steps: TrimEnd strips the space, then
          // trimChars strips the comma, so "LIN1 (A, C, " becomes "LIN1 (A, C".
          char[] trimChars = new char[] { ',' };
          string separator = ", ";
          foreach (object item in this.mBindingSourceFrames.List)
          {
            FrameFilter frameFilter = item as FrameFilter;
            if ((frameFilter != null) && frameFilter.Enabled)
            {
              int index = 0;
              // This search always ends inside channels, because the second pass uses the same
              // enabled test as the first and so meets only channels that were already collected.
              while (frameFilter.Channel != channels[index])
              {
                index++;
              }
              // Each enabled filter appends its ID string and a separator to its channel's text,
              // so IDs within a channel keep source order.
              channelTexts[index] += frameFilter.LINFrameIDString + separator;
            }
          }
          for (int i = 0; i < channelTexts.Count; i++)
          {
            string channelText = channelTexts[i];
            channelText = channelText.TrimEnd();
            channelText = channelText.TrimEnd(trimChars);
            stringBuilder.Append(channelText);
            stringBuilder.Append("); ");
          }
          // Removes the final "; " so the text ends with a closing parenthesis.
          if (stringBuilder.Length > 0)
          {
            stringBuilder.Length -= 2;
          }
          overviewText = stringBuilder.ToString();
        }
      }
      catch (Exception exception)
      {
        // The exception is shown to the user and then rethrown, so the caller still sees the
        // failure.
        MessageBox.Show(exception.ToString());
        throw;
      }
      return overviewText;
    }

    public void OnControlC()
    {
      // Replaces the copy list with the selected filter objects themselves; cloning happens only
      // when the list is handed to the model on paste.
      this.mFilter2Copy = this.GetSelectedItems();
    }

    public void OnControlV()
    {
      // Because the copy list is not cleared here, the same filters can be pasted repeatedly.
      this.mFilterBlockComponent.Model.CreateClonedFilters(this.mFilter2Copy);
    }

    public void OnDelete()
    {
      // Deletion proceeds only after the user confirms it.
      if (Utils.GetUserConfimationForDeletion(this))
      {
        this.DeleteSelectedFilters();
      }
    }

    /// <summary>
    /// The order of steps matters. mConfig must be loaded before SetGroupIndex reads it, and the
    /// in-place editors need the component for the channel count. The commands are created last, so
    /// GetCommands or DeInitView called before InitView would find them null.
    /// </summary>
    public void InitView(FilterBlockComponent component)
    {
      this.mFilterBlockComponent = component;
      this.mFilterBlockComponent.Model.OnFilterPropertyChanged += new FilterModel.FilterPropertyChangedHandler(this.Model_OnFilterPropertyChanged);
      this.mFilterBlockComponent.Model.OnNewFrameFilterCreated += new FilterModel.NewFrameFilterHandler(this.Model_OnNewFrameFilterCreated);
      this.mFilterBlockComponent.Model.OnFilterDeleted += new FilterModel.DeleteFilterHandler(this.Model_OnFilterDeleted);
      this.mFilterBlockComponent.OnConfigurationChanged += new EventHandler(this.mComponent_OnConfigurationChanged);
      this.mConfig = (this.mFilterBlockComponent.ComponentConfiguration.GetControlConfiguration(ControlType.FrameControl) as FrameControlConfiguration);
      this.InitInPlaceEditors();
      this.ReadFrameFilters();
      this.SetGroupIndex(this.mConfig.GroupIndex);
      // Narrows the selection to the focused row so the selection and the property grid start from
      // a single filter.
      this.mGridViewFrames.ClearSelection();
      this.mGridViewFrames.SelectRow(this.mGridViewFrames.FocusedRowHandle);
      this.mCmdSelectAll = new CmdGeneralAction(LFBStrings.CMD_SELECT_ALL, (param) => this.mGridViewFrames.SelectAll());
      this.mCmdCopy = new CmdGeneralAction(LFBStrings.CMD_COPY, (param) => this.mFilter2Copy = this.GetSelectedItems());
      this.mCmdPaste = new CmdGeneralAction(LFBStrings.CMD_PASTE, (param) => this.mFilterBlockComponent.Model.CreateClonedFilters(this.mFilter2Copy));
      this.mCmdDeleteSelected = new CmdGeneralAction(LFBStrings.CMD_REMOVE_SELECTED, (param) =>
      {
        if (Utils.GetUserConfimationForDeletion(this))
        {
          this.DeleteSelectedFilters();
        }
      });
      this.mCmdEnableSelected = new CmdGeneralAction(LFBStrings.CMD_ACTIVATE, _ => this.SetFilterEnabled(true, this.GetSelectedItems()));
      this.mCmdDisableSelected = new CmdGeneralAction(LFBStrings.CMD_DEACTIVATE, _ => this.SetFilterEnabled(false, this.GetSelectedItems()));
      this.mCmdEnableAll = new CmdGeneralAction(LFBStrings.CMD_ACTIVATE_ALL, _ => this.SetFilterEnabled(true, this.GetItems()));
      this.mCmdDisableAll = new CmdGeneralAction(LFBStrings.CMD_DEACTIVATE_ALL, _ => this.SetFilterEnabled(false, this.GetItems()));
      // Only these three editable columns are handed to the multi-select edit service.
      this.mMultiSelectEditService = new XtraGridMultiSelectEditService(this.mGridViewFrames, new GridColumn[] { this.colEnabled, this.colChannel, this.colID });
    }

    /// <summary>
    /// Removing a newly created delegate works because delegate removal matches on target and
    /// method, not on instance. The commands are disposed whether or not a component was bound.
    /// </summary>
    public void DeInitView()
    {
      if (this.mFilterBlockComponent != null)
      {
        this.mFilterBlockComponent.Model.OnFilterPropertyChanged -= new FilterModel.FilterPropertyChangedHandler(this.Model_OnFilterPropertyChanged);
        this.mFilterBlockComponent.Model.OnNewFrameFilterCreated -= new FilterModel.NewFrameFilterHandler(this.Model_OnNewFrameFilterCreated);
        this.mFilterBlockComponent.Model.OnFilterDeleted -= new FilterModel.DeleteFilterHandler(this.Model_OnFilterDeleted);
        this.mFilterBlockComponent.OnConfigurationChanged -= new EventHandler(this.mComponent_OnConfigurationChanged);
      }
      this.mCmdDeleteSelected.Dispose();
      this.mCmdEnableSelected.Dispose();
      this.mCmdDisableSelected.Dispose();
      this.mCmdEnableAll.Dispose();
      this.mCmdDisableAll.Dispose();
      this.mCmdCopy.Dispose();
      this.mCmdPaste.Dispose();
      this.mCmdSelectAll.Dispose();
    }

    /// <summary>
    /// Rebuilds the grid rows from the model, keeping only filters that implement
    /// IConfiguredFrameFilter and adding them in model order. It then refreshes the property grid
    /// for the new selection.
    /// </summary>
    internal void ReadFrameFilters()
    {
      this.mBindingSourceFrames.Clear();
      foreach (IConfiguredLINFilter configuredLINFilter in this.mFilterBlockComponent.Model.Filters)
      {
        IConfiguredFrameFilter item = configuredLINFilter as IConfiguredFrameFilter;
        if (item != null)
        {
          this.mBindingSourceFrames.Add(configuredLINFilter);
        }
      }
      this.UpdatePropertiesViewSelectedItem();
    }

    /// <summary>
    /// Rebuilds the channel choices as the numbers 1 to N. For example, 3 configured channels give
    /// "1", "2" and "3", and 0 leaves the list empty. It then asks the model to update its hex or
    /// decimal display.
    /// </summary>
    private void mComponent_OnConfigurationChanged(object sender, EventArgs e)
    {
      this.mInPlaceEditChannel.Items.Clear();
      for (int i = 1; i <= this.mFilterBlockComponent.GetConfiguredChannels(); i++)
      {
        this.mInPlaceEditChannel.Items.Add(i.ToString());
      }
      this.mFilterBlockComponent.Model.UpdateHexDecView();
    }

    private void Filters_OnModelDataChanged(object sender, EventArgs e)
    {
      this.UpdatePropertiesViewSelectedItem();
    }

    /// <summary>
    /// Refreshes the changed filter's row only if this grid shows it; IndexOf returns -1 for
    /// filters kept by other controls.
    /// </summary>
    private void Model_OnFilterPropertyChanged(object sender, IConfiguredLINFilter data, string property)
    {
      int index = this.mBindingSourceFrames.IndexOf(data);
      if (index != -1)
      {
        this.mBindingSourceFrames.ResetItem(index);
        this.mGridViewFrames.RefreshRow(this.mGridViewFrames.GetRowHandle(index));
        this.UpdatePropertiesViewSelectedItem();
      }
      // A channel change under channel grouping moves the row into another group, so grouping is
      // rebuilt.
      if ((this.mConfig.GroupIndex == 1) && (property == "Channel"))
      {
        // When exactly one row is selected or focused, its data-source index is recorded, because
        // row handles change with regrouping while the data-source index does not.
        ICollection<int> selectedAndFocusedRowsHandles = Helper.GetSelectedAndFocusedRowsHandles(this.mGridViewFrames);
        int dataSourceIndex = -1;
        if (selectedAndFocusedRowsHandles.Count == 1)
        {
          using (IEnumerator<int> enumerator = selectedAndFocusedRowsHandles.GetEnumerator())
          {
            enumerator.MoveNext();
            dataSourceIndex = this.mGridViewFrames.GetDataSourceRowIndex(enumerator.Current);
          }
        }
        this.mGridViewFrames.ClearGrouping();
        this.SetGroupIndex(this.mConfig.GroupIndex);
        // The remembered filter is reselected under its new row handle after regrouping.
        if (dataSourceIndex != -1)
        {
          this.mGridViewFrames.ClearSelection();
          this.mGridViewFrames.SelectRow(this.mGridViewFrames.GetRowHandle(dataSourceIndex));
        }
        this.UpdatePropertiesViewSelectedItem();
      }
    }

    private void Model_OnFilterDeleted(object sender, IConfiguredFilter data)
    {
      // The filter is also dropped from the copy list so a later paste cannot clone it.
      this.mBindingSourceFrames.Remove(data);
      this.mFilter2Copy.Remove(data);
      this.UpdatePropertiesViewSelectedItem();
    }

    /// <summary>
    /// The new filter is appended as the last data-source row. Its row handle is looked up from
    /// that index because grouping may display it elsewhere. It is then scrolled into view and made
    /// the only selected and focused row.
    /// </summary>
    private void Model_OnNewFrameFilterCreated(object sender, IConfiguredFrameFilter data)
    {
      this.mBindingSourceFrames.Add(data);
      int newIndex = this.mBindingSourceFrames.Count - 1;
      this.mGridViewFrames.MakeRowVisible(this.mGridViewFrames.GetRowHandle(newIndex), false);
      this.mGridViewFrames.ClearSelection();
      this.mGridViewFrames.SelectRow(this.mGridViewFrames.GetRowHandle(newIndex));
      this.mGridViewFrames.FocusedRowHandle = this.mGridViewFrames.GetRowHandle(newIndex);
      this.UpdatePropertiesViewSelectedItem();
    }

    /// <summary>
    /// Fills the direction and event-flag combos from their value lists, and fills the channel
    /// combo with 1 to N as the configuration-change handler does.
    /// </summary>
    internal void InitInPlaceEditors()
    {
      this.mInPlaceEditDirection.Items.Clear();
      this.mInPlaceEditDirection.Items.AddRange(VDirection.GetValues());
      this.mInPlaceEditEventFlag.Items.Clear();
      this.mInPlaceEditEventFlag.Items.AddRange(BoolType.GetValues());
      this.mInPlaceEditChannel.Items.Clear();
      for (int i = 1; i <= this.mFilterBlockComponent.GetConfiguredChannels(); i++)
      {
        this.mInPlaceEditChannel.Items.Add(i.ToString());
      }
    }

    /// <summary>
    /// Returns null when the row at the handle does not hold a frame filter.
    /// </summary>
    private IConfiguredFrameFilter GetSelectedItem(int focusedRowHandle)
    {
      return this.mGridViewFrames.GetRow(focusedRowHandle) as IConfiguredFrameFilter;
    }

    /// <summary>
    /// The target handle is computed before deletion because deleting rows changes the handles.
    /// Only the selected rows are passed to the model. Selection and focus are set only when a
    /// non-negative target exists.
    /// </summary>
    private void DeleteSelectedFilters()
    {
      int targetHandleAfterDeletion = Helper.GetTargetHandleAfterDeletion(this.mGridViewFrames);
      this.mFilterBlockComponent.Model.DeleteFilters(Utils.GetSelectedGridRowItems(this.mGridViewFrames), true);
      if (targetHandleAfterDeletion >= 0)
      {
        this.mGridViewFrames.SelectRow(targetHandleAfterDeletion);
        this.mGridViewFrames.FocusedRowHandle = targetHandleAfterDeletion;
      }
    }

    /// <summary>
    /// With more than one row selected, the default property list is shown; otherwise the first
    /// selected item is cast directly to a frame filter, or null when nothing is selected.
    /// </summary>
    private void UpdatePropertiesViewSelectedItem()
    {
      if (Helper.GetSelectedRowsCount(this.mGridViewFrames) > 1)
      {
        this.UpdatePropertiesView(null);
      }
      else
      {
        List<IConfiguredFilter> selectedItems = this.GetSelectedItems();
        this.UpdatePropertiesView((selectedItems.Count <= 0) ? null : (IConfiguredFrameFilter) selectedItems[0]);
      }
    }

    /// <summary>
    /// Saves the scroll position and the first selected or focused row handle, rebuilds the
    /// property rows for the item or the default list, then restores both. This keeps the user at
    /// the same place in the list when switching between filters.
    /// </summary>
    private void UpdatePropertiesView(IConfiguredFrameFilter item)
    {
      int topRowIndex = this.mGridViewFrameProperties.TopRowIndex;
      int[] selectedRows = this.mGridViewFrameProperties.GetSelectedRows();
      if (selectedRows.Length == 0)
      {
        selectedRows = new int[] { this.mGridViewFrameProperties.FocusedRowHandle };
      }
      this.mBindingSourceFrameProperties.Clear();
      if (item != null)
      {
        foreach (IFilterProperty property in item.GetProperties())
        {
          this.mBindingSourceFrameProperties.Add(property);
        }
      }
      else
      {
        foreach (IFilterProperty property in this.mPropertyDescriptor.Properties)
        {
          this.mBindingSourceFrameProperties.Add(property);
        }
      }
      this.mSelectedFilterName.DisplayText = Helper.GetDisplayText(item);
      this.mGridViewFrameProperties.RefreshData();
      this.mGridViewFrameProperties.ExpandAllGroups();
      this.mGridViewFrameProperties.Invalidate();
      // Restores by row handle, so focus lands on the row at the same position in the rebuilt
      // list.
      this.mGridViewFrameProperties.FocusedRowHandle = selectedRows[0];
      if (topRowIndex >= 0)
      {
        this.mGridViewFrameProperties.TopRowIndex = topRowIndex;
      }
    }

    private void mGridViewFrames_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      this.UpdatePropertiesViewSelectedItem();
    }

    private void mGridViewFrames_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      // The row handle is mapped to its data-source index before indexing the binding source,
      // because grouping and sorting change the display order.
      IConfiguredFrameFilter item = this.mBindingSourceFrames[this.mGridViewFrames.GetDataSourceRowIndex(e.RowHandle)] as IConfiguredFrameFilter;
      if (item != null)
      {
        Drawing.DrawFrameFilterCell(item, e);
      }
    }

    private void mGridViewFrameProperties_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      IFilterProperty item = this.mBindingSourceFrameProperties[this.mGridViewFrameProperties.GetDataSourceRowIndex(e.RowHandle)] as IFilterProperty;
      if (item != null)
      {
        Drawing.DrawFilterPropertyCell(item, e);
      }
    }

    /// <summary>
    /// Blocks editing of read-only properties in the Value column before an editor opens.
    /// </summary>
    private void mGridViewFrameProperties_ShowingEditor(object sender, CancelEventArgs e)
    {
      if (this.mGridViewFrameProperties.FocusedColumn.Name == "colValue")
      {
        IFilterProperty item = this.mBindingSourceFrameProperties[this.mGridViewFrameProperties.GetDataSourceRowIndex(this.mGridViewFrameProperties.FocusedRowHandle)] as IFilterProperty;
        if ((item != null) && item.ReadOnly)
        {
          e.Cancel = true;
        }
      }
    }

    private void mGridViewFrameProperties_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
    {
      if (e.Column.Name == "colValue")
      {
        int dataSourceRowIndex = this.mGridViewFrameProperties.GetDataSourceRowIndex(e.RowHandle);
        if (dataSourceRowIndex >= 0)
        {
          IFilterProperty item = this.mBindingSourceFrameProperties[this.mGridViewFrameProperties.GetDataSourceRowIndex(e.RowHandle)] as IFilterProperty;
          if (item != null)
          {
            bool readOnly = item.ReadOnly;
          }
        }
      }
    }

    /// <summary>
    /// Chooses the in-place editor by matching the property's display name or group against
    /// localized strings. The ID uses the button editor that opens the ID dialog, the channel uses
    /// the channel combo, and event properties use the flag combo. All other properties keep the
    /// column's default editor.
    /// </summary>
    private void mGridViewFrameProperties_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
    {
      if (this.mGridViewFrameProperties.FocusedColumn.Name == "colValue")
      {
        IFilterProperty item = this.mBindingSourceFrameProperties[this.mGridViewFrameProperties.GetDataSourceRowIndex(this.mGridViewFrameProperties.FocusedRowHandle)] as IFilterProperty;
        if ((item != null) && !item.ReadOnly)
        {
          if (item.DisplayName.Equals(LFBStrings.TEXT_PROP_NAME_ID))
          {
            e.RepositoryItem = this.mInPlaceEditID;
          }
          else if (item.DisplayName.Equals(LFBStrings.TEXT_PROP_NAME_CHANNEL))
          {
            e.RepositoryItem = this.mInPlaceEditChannel;
          }
          else if (item.Group.Equals(LFBStrings.TEXT_PROP_GROUP_EVENTS))
          {
            e.RepositoryItem = this.mInPlaceEditEventFlag;
          }
        }
      }
    }

    /// <summary>
    /// The dialog opens only when exactly one filter is selected or focused. On OK, the ID and then
    /// the channel are written back to that filter.
    /// </summary>
    private void mInPlaceEditID_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
      List<IConfiguredFilter> selectedAndFocusedGridRowItems = Helper.GetSelectedAndFocusedGridRowItems(this.mGridViewFrames);
      if (selectedAndFocusedGridRowItems.Count == 1)
      {
        IConfiguredFrameFilter configuredFrameFilter = selectedAndFocusedGridRowItems[0] as IConfiguredFrameFilter;
        if (configuredFrameFilter != null)
        {
          RawFrameIdDlg rawFrameIdDlg = new RawFrameIdDlg(this.mFilterBlockComponent, configuredFrameFilter);
          if (rawFrameIdDlg.ShowDialog() == DialogResult.OK)
          {
            configuredFrameFilter.LINFrameID = rawFrameIdDlg.LINFrameId;
            configuredFrameFilter.Channel = rawFrameIdDlg.Channel;
          }
        }
      }
    }

    /// <summary>
    /// Reports every pair of Group values as equal, so the ascending sort set on colGroup does not
    /// order the groups by name.
    /// </summary>
    private void mGridViewFrameProperties_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
    {
      if (e.Column.FieldName == "Group")
      {
        e.Result = 0;
        e.Handled = true;
      }
    }

    private void mInPlaceEditEnabled_CheckedChanged(object sender, EventArgs e)
    {
      // Posting right away commits a checkbox toggle without waiting for the cell to lose focus.
      this.mGridViewFrames.PostEditor();
    }

    private void mInPlaceEditChannel_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The channel combo is used by both grids, so both are posted.
      this.mGridViewFrames.PostEditor();
      this.mGridViewFrameProperties.PostEditor();
    }

    private void mContextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      Utils.InitializeContextMenuEdit(this, this.mContextMenuStrip, e);
    }

    private void mInPlaceEditEventFlag_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.mGridViewFrameProperties.PostEditor();
      IConfiguredFrameFilter selectedItem = this.GetSelectedItem(this.mGridViewFrames.FocusedRowHandle);
      if (selectedItem != null)
      {
        // An empty property name lets Model_OnFilterPropertyChanged refresh the row and the
        // property grid without triggering the regrouping, which needs "Channel".
        this.mFilterBlockComponent.Model.RaisePropertyChangedEvent(selectedItem, string.Empty);
      }
    }

    /// <summary>
    /// Accepts frame IDs 0 to 63 in three ways. In hex view, bare hex digits are accepted: "3F" is
    /// 63 and passes, while "40" is 64 and is rejected. Text whose second character is x goes
    /// through Convert.ToUInt32 base 16, so "0x3F" passes in either view. In decimal view, "63"
    /// passes and "64" is rejected. Anything else cancels validation and keeps the editor open.
    /// </summary>
    private void mInPlaceEditFrameId_Validating(object sender, CancelEventArgs e)
    {
      TextEdit edit = sender as TextEdit;
      if (edit != null)
      {
        try
        {
          uint frameId = 0u;
          string idText = edit.Text;
          if (ApplicationProxy.HexView && uint.TryParse(idText, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.NumberFormatInfo.InvariantInfo, out frameId))
          {
            if ((frameId >= 0u) && (frameId < 64U))
            {
              return;
            }
            e.Cancel = true;
            return;
          }
          else if ((idText.Length > 2) && (idText[1].Equals('x') || idText[1].Equals('X')))
          {
            frameId = Convert.ToUInt32(edit.Text, 16);
            if ((frameId >= 0u) && (frameId < 64U))
            {
              return;
            }
            e.Cancel = true;
            return;
          }
          else if (!ApplicationProxy.HexView && (uint.TryParse(idText, out frameId) && ((frameId >= 0u) && (frameId < 64U))))
          {
            return;
          }
          e.Cancel = true;
          return;
        }
        catch (FormatException)
        {
          IConfiguredFrameFilter selectedItem = this.GetSelectedItem(this.mGridViewFrames.FocusedRowHandle);
          edit.Text = selectedItem.LINFrameIDString;
          return;
        }
        catch (OverflowException)
        {
          // A prefixed hex ID beyond 32 bits is out of range as well.
          e.Cancel = true;
        }
      }
    }

    private void mInPlaceEditFrameId_Enter(object sender, EventArgs e)
    {
      this.mGridViewFrames.PostEditor();
    }

    private void mGridViewFrames_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
    {
      string errorText = LFBStrings.TEXT_MSG_INVALID_LINID;
      // Appends the valid range in the current view format: "[0..0x3F]" in hex view and "[0..63]"
      // in decimal view.
      errorText += string.Format(ApplicationProxy.HexView ? " [0..0x{0:X}]" : " [0..{0:D}]", 63);
      e.ErrorText = errorText;
      e.ExceptionMode = ExceptionMode.DisplayError;
    }

    /// <summary>
    /// Checkbox columns open their editor on mouse down so a single click toggles them; other
    /// columns wait for mouse up.
    /// </summary>
    private void mGridViewFrames_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
    {
      if (e.FocusedColumn != null)
      {
        if (e.FocusedColumn.ColumnEdit is RepositoryItemCheckEdit)
        {
          this.mGridViewFrames.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;
        }
        else
        {
          this.mGridViewFrames.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
        }
      }
    }

    /// <summary>
    /// Returns null for negative handles, such as group rows, and for handles with no data-source
    /// row.
    /// </summary>
    private IFilterProperty GetPropertyByRowHandle(int rowHandle)
    {
      if (rowHandle < 0)
      {
        return null;
      }
      int dataSourceRowIndex = this.mGridViewFrameProperties.GetDataSourceRowIndex(rowHandle);
      if (dataSourceRowIndex < 0)
      {
        return null;
      }
      return this.mBindingSourceFrameProperties[this.mGridViewFrameProperties.GetDataSourceRowIndex(this.mGridViewFrameProperties.FocusedRowHandle)] as IFilterProperty;
    }

    private void mGridViewFrameProperties_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      IFilterProperty propertyByRowHandle = this.GetPropertyByRowHandle(this.mGridViewFrameProperties.FocusedRowHandle);
      if (propertyByRowHandle != null)
      {
        // The Value column accepts focus only when the focused property is editable.
        this.colValue.OptionsColumn.AllowFocus = !propertyByRowHandle.ReadOnly;
      }
    }

    /// <summary>
    /// Posting and then closing both grids' editors pushes pending edits into the bound data before
    /// the caller reads it.
    /// </summary>
    public void PostEditors()
    {
      this.mGridViewFrames.PostEditor();
      this.mGridViewFrames.CloseEditor();
      this.mGridViewFrameProperties.PostEditor();
      this.mGridViewFrameProperties.CloseEditor();
    }

    /// <summary>
    /// Only items that are frame filters are changed; other filter types in the list are skipped by
    /// OfType.
    /// </summary>
    private void SetFilterEnabled(bool enabled, List<IConfiguredFilter> filters)
    {
      foreach (IConfiguredFrameFilter item in filters.OfType<IConfiguredFrameFilter>())
      {
        item.Enabled = enabled;
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Detaches the handlers that InitializeComponent wired to the grids, editors and context
      // menu.
      if (disposing)
      {
        this.mContextMenuStrip.Opening -= new CancelEventHandler(this.mContextMenuStrip_Opening);
        this.mGridViewFrames.SelectionChanged -= new SelectionChangedEventHandler(this.mGridViewFrames_SelectionChanged);
        this.mGridViewFrames.FocusedColumnChanged -= new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.mGridViewFrames_FocusedColumnChanged);
        this.mGridViewFrames.InvalidValueException -= new InvalidValueExceptionEventHandler(this.mGridViewFrames_InvalidValueException);
        this.mGridViewFrames.CustomDrawCell -= new RowCellCustomDrawEventHandler(this.mGridViewFrames_CustomDrawCell);
        this.mInPlaceEditEnabled.CheckedChanged -= new EventHandler(this.mInPlaceEditEnabled_CheckedChanged);
        this.mInPlaceEditFrameId.Validating -= new CancelEventHandler(this.mInPlaceEditFrameId_Validating);
        this.mInPlaceEditChannel.SelectedIndexChanged -= new EventHandler(this.mInPlaceEditChannel_SelectedIndexChanged);
        this.mInPlaceEditEventFlag.SelectedIndexChanged -= new EventHandler(this.mInPlaceEditEventFlag_SelectedIndexChanged);
        this.mInPlaceEditID.ButtonClick -= new ButtonPressedEventHandler(this.mInPlaceEditID_ButtonClick);
        this.mGridViewFrameProperties.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.mGridViewFrameProperties_FocusedRowChanged);
        this.mGridViewFrameProperties.CustomRowCellEditForEditing -= new CustomRowCellEditEventHandler(this.mGridViewFrameProperties_CustomRowCellEditForEditing);
        this.mGridViewFrameProperties.CustomRowCellEdit -= new CustomRowCellEditEventHandler(this.mGridViewFrameProperties_CustomRowCellEdit);
        this.mGridViewFrameProperties.CustomDrawCell -= new RowCellCustomDrawEventHandler(this.mGridViewFrameProperties_CustomDrawCell);
        this.mGridViewFrameProperties.CustomColumnSort -= new CustomColumnSortEventHandler(this.mGridViewFrameProperties_CustomColumnSort);
        this.mGridViewFrameProperties.ShowingEditor -= new CancelEventHandler(this.mGridViewFrameProperties_ShowingEditor);
      }
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a split layout with the frames grid in the first panel and, in the second, the
    /// selected-filter label and the property grid. The frames grid allows multiple selection and
    /// shows Publisher, Enabled, ID, Name and Channel, with Publisher and Name read-only. The
    /// property grid has no column headers and is grouped by Group, which uses custom sorting.
    /// Event handlers are wired here.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrameFilterControl));
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.mGridControlFrames = new DevExpress.XtraGrid.GridControl();
      this.mContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mBindingSourceFrames = new System.Windows.Forms.BindingSource(this.components);
      this.mGridViewFrames = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colPublisher = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
      this.mInPlaceEditEnabled = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.mInPlaceEditFrameId = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colChannel = new DevExpress.XtraGrid.Columns.GridColumn();
      this.mInPlaceEditChannel = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.mInPlaceEditDirection = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.mSelectedFilterName = new Vector.CANalyzer.LIN.FilterBlock.Controls.SelectedItemInfoControl();
      this.mGridControlFrameProperties = new DevExpress.XtraGrid.GridControl();
      this.mBindingSourceFrameProperties = new System.Windows.Forms.BindingSource(this.components);
      this.mGridViewFrameProperties = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colGroup = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colName1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
      this.mInPlaceEditEventFlag = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.mInPlaceEditID = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.iConfiguredLINEventFilterBindingSource = new System.Windows.Forms.BindingSource(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mGridControlFrames)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mBindingSourceFrames)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mGridViewFrames)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEnabled)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditFrameId)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditChannel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditDirection)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mGridControlFrameProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mBindingSourceFrameProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mGridViewFrameProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEventFlag)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditID)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.iConfiguredLINEventFilterBindingSource)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.mGridControlFrames);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.mSelectedFilterName);
      this.splitContainer1.Panel2.Controls.Add(this.mGridControlFrameProperties);
      // 
      // mGridControlFrames
      // 
      this.mGridControlFrames.ContextMenuStrip = this.mContextMenuStrip;
      this.mGridControlFrames.DataSource = this.mBindingSourceFrames;
      resources.ApplyResources(this.mGridControlFrames, "mGridControlFrames");
      this.mGridControlFrames.MainView = this.mGridViewFrames;
      this.mGridControlFrames.Name = "mGridControlFrames";
      this.mGridControlFrames.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.mInPlaceEditDirection,
            this.mInPlaceEditChannel,
            this.mInPlaceEditEnabled,
            this.mInPlaceEditFrameId});
      this.mGridControlFrames.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mGridViewFrames});
      // 
      // mContextMenuStrip
      // 
      this.mContextMenuStrip.Name = "contextMenuStrip1";
      resources.ApplyResources(this.mContextMenuStrip, "mContextMenuStrip");
      this.mContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.mContextMenuStrip_Opening);
      // 
      // mBindingSourceFrames
      // 
      this.mBindingSourceFrames.DataSource = typeof(IConfiguredFrameFilter);
      // 
      // mGridViewFrames
      // 
      this.mGridViewFrames.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrames.Appearance.EvenRow.BackColor")));
      this.mGridViewFrames.Appearance.EvenRow.Options.UseBackColor = true;
      this.mGridViewFrames.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrames.Appearance.HideSelectionRow.BackColor")));
      this.mGridViewFrames.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrames.Appearance.HideSelectionRow.ForeColor")));
      this.mGridViewFrames.Appearance.HideSelectionRow.Options.UseBackColor = true;
      this.mGridViewFrames.Appearance.HideSelectionRow.Options.UseForeColor = true;
      this.mGridViewFrames.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrames.Appearance.HorzLine.BackColor")));
      this.mGridViewFrames.Appearance.HorzLine.Options.UseBackColor = true;
      this.mGridViewFrames.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrames.Appearance.VertLine.BackColor")));
      this.mGridViewFrames.Appearance.VertLine.Options.UseBackColor = true;
      this.mGridViewFrames.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPublisher,
            this.colEnabled,
            this.colID,
            this.colName,
            this.colChannel});
      this.mGridViewFrames.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
      this.mGridViewFrames.GridControl = this.mGridControlFrames;
      this.mGridViewFrames.Name = "mGridViewFrames";
      this.mGridViewFrames.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
      this.mGridViewFrames.OptionsBehavior.ImmediateUpdateRowPosition = false;
      this.mGridViewFrames.OptionsCustomization.AllowColumnMoving = false;
      this.mGridViewFrames.OptionsCustomization.AllowFilter = false;
      this.mGridViewFrames.OptionsCustomization.AllowQuickHideColumns = false;
      this.mGridViewFrames.OptionsMenu.EnableColumnMenu = false;
      this.mGridViewFrames.OptionsMenu.EnableFooterMenu = false;
      this.mGridViewFrames.OptionsMenu.EnableGroupPanelMenu = false;
      this.mGridViewFrames.OptionsSelection.MultiSelect = true;
      this.mGridViewFrames.OptionsView.EnableAppearanceEvenRow = true;
      this.mGridViewFrames.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.mGridViewFrames.OptionsView.ShowGroupPanel = false;
      this.mGridViewFrames.OptionsView.ShowIndicator = false;
      this.mGridViewFrames.PaintStyleName = "WindowsXP";
      this.mGridViewFrames.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.mGridViewFrames_CustomDrawCell);
      this.mGridViewFrames.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.mGridViewFrames_SelectionChanged);
      this.mGridViewFrames.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.mGridViewFrames_FocusedColumnChanged);
      this.mGridViewFrames.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.mGridViewFrames_InvalidValueException);
      // 
      // colPublisher
      // 
      resources.ApplyResources(this.colPublisher, "colPublisher");
      this.colPublisher.FieldName = "Publisher";
      this.colPublisher.Name = "colPublisher";
      this.colPublisher.OptionsColumn.AllowEdit = false;
      this.colPublisher.OptionsColumn.AllowFocus = false;
      this.colPublisher.OptionsColumn.ReadOnly = true;
      // 
      // colEnabled
      // 
      resources.ApplyResources(this.colEnabled, "colEnabled");
      this.colEnabled.ColumnEdit = this.mInPlaceEditEnabled;
      this.colEnabled.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colEnabled.FieldName = "Enabled";
      this.colEnabled.Name = "colEnabled";
      // 
      // mInPlaceEditEnabled
      // 
      resources.ApplyResources(this.mInPlaceEditEnabled, "mInPlaceEditEnabled");
      this.mInPlaceEditEnabled.Name = "mInPlaceEditEnabled";
      this.mInPlaceEditEnabled.CheckedChanged += new System.EventHandler(this.mInPlaceEditEnabled_CheckedChanged);
      // 
      // colID
      // 
      resources.ApplyResources(this.colID, "colID");
      this.colID.ColumnEdit = this.mInPlaceEditFrameId;
      this.colID.FieldName = "LINFrameIDString";
      this.colID.Name = "colID";
      // 
      // mInPlaceEditFrameId
      // 
      resources.ApplyResources(this.mInPlaceEditFrameId, "mInPlaceEditFrameId");
      this.mInPlaceEditFrameId.Name = "mInPlaceEditFrameId";
      this.mInPlaceEditFrameId.Enter += new System.EventHandler(this.mInPlaceEditFrameId_Enter);
      this.mInPlaceEditFrameId.Validating += new System.ComponentModel.CancelEventHandler(this.mInPlaceEditFrameId_Validating);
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
      // mInPlaceEditDirection
      // 
      this.mInPlaceEditDirection.Name = "mInPlaceEditDirection";
      // 
      // mSelectedFilterName
      // 
      resources.ApplyResources(this.mSelectedFilterName, "mSelectedFilterName");
      this.mSelectedFilterName.DisplayText = "-";
      this.mSelectedFilterName.Name = "mSelectedFilterName";
      // 
      // mGridControlFrameProperties
      // 
      resources.ApplyResources(this.mGridControlFrameProperties, "mGridControlFrameProperties");
      this.mGridControlFrameProperties.DataSource = this.mBindingSourceFrameProperties;
      this.mGridControlFrameProperties.MainView = this.mGridViewFrameProperties;
      this.mGridControlFrameProperties.Name = "mGridControlFrameProperties";
      this.mGridControlFrameProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.mInPlaceEditEventFlag,
            this.mInPlaceEditID});
      this.mGridControlFrameProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mGridViewFrameProperties});
      // 
      // mBindingSourceFrameProperties
      // 
      this.mBindingSourceFrameProperties.DataSource = typeof(IFilterProperty);
      // 
      // mGridViewFrameProperties
      // 
      this.mGridViewFrameProperties.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrameProperties.Appearance.HideSelectionRow.BackColor")));
      this.mGridViewFrameProperties.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrameProperties.Appearance.HideSelectionRow.ForeColor")));
      this.mGridViewFrameProperties.Appearance.HideSelectionRow.Options.UseBackColor = true;
      this.mGridViewFrameProperties.Appearance.HideSelectionRow.Options.UseForeColor = true;
      this.mGridViewFrameProperties.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrameProperties.Appearance.HorzLine.BackColor")));
      this.mGridViewFrameProperties.Appearance.HorzLine.Options.UseBackColor = true;
      this.mGridViewFrameProperties.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("mGridViewFrameProperties.Appearance.VertLine.BackColor")));
      this.mGridViewFrameProperties.Appearance.VertLine.Options.UseBackColor = true;
      this.mGridViewFrameProperties.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGroup,
            this.colName1,
            this.colValue});
      this.mGridViewFrameProperties.GridControl = this.mGridControlFrameProperties;
      this.mGridViewFrameProperties.GroupCount = 1;
      resources.ApplyResources(this.mGridViewFrameProperties, "mGridViewFrameProperties");
      this.mGridViewFrameProperties.Name = "mGridViewFrameProperties";
      this.mGridViewFrameProperties.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
      this.mGridViewFrameProperties.OptionsBehavior.ImmediateUpdateRowPosition = false;
      this.mGridViewFrameProperties.OptionsCustomization.AllowColumnMoving = false;
      this.mGridViewFrameProperties.OptionsCustomization.AllowFilter = false;
      this.mGridViewFrameProperties.OptionsMenu.EnableColumnMenu = false;
      this.mGridViewFrameProperties.OptionsMenu.EnableFooterMenu = false;
      this.mGridViewFrameProperties.OptionsMenu.EnableGroupPanelMenu = false;
      this.mGridViewFrameProperties.OptionsView.ShowColumnHeaders = false;
      this.mGridViewFrameProperties.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.mGridViewFrameProperties.OptionsView.ShowGroupPanel = false;
      this.mGridViewFrameProperties.OptionsView.ShowIndicator = false;
      this.mGridViewFrameProperties.PaintStyleName = "WindowsXP";
      this.mGridViewFrameProperties.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colGroup, DevExpress.Data.ColumnSortOrder.Ascending)});
      this.mGridViewFrameProperties.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.mGridViewFrameProperties_CustomDrawCell);
      this.mGridViewFrameProperties.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.mGridViewFrameProperties_CustomRowCellEdit);
      this.mGridViewFrameProperties.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.mGridViewFrameProperties_CustomRowCellEditForEditing);
      this.mGridViewFrameProperties.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.mGridViewFrameProperties_ShowingEditor);
      this.mGridViewFrameProperties.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.mGridViewFrameProperties_FocusedRowChanged);
      this.mGridViewFrameProperties.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.mGridViewFrameProperties_CustomColumnSort);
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
      // mInPlaceEditID
      // 
      resources.ApplyResources(this.mInPlaceEditID, "mInPlaceEditID");
      this.mInPlaceEditID.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.mInPlaceEditID.Name = "mInPlaceEditID";
      this.mInPlaceEditID.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.mInPlaceEditID_ButtonClick);
      // 
      // iConfiguredLINEventFilterBindingSource
      // 
      this.iConfiguredLINEventFilterBindingSource.DataSource = typeof(IConfiguredLINEventFilter);
      // 
      // FrameFilterControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitContainer1);
      this.Name = "FrameFilterControl";
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mGridControlFrames)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mBindingSourceFrames)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mGridViewFrames)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEnabled)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditFrameId)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditChannel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditDirection)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mGridControlFrameProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mBindingSourceFrameProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mGridViewFrameProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditEventFlag)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditID)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.iConfiguredLINEventFilterBindingSource)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
