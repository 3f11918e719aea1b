/*
 * Hosts the filter block editor: three filter views for frames, ECUs and events on tabs, an
 * optional overview panel below them in a split container, and a toolbar with an on/off button, a
 * pass/block mode combo box and View and Edit drop-downs. The constructor wires the views to the
 * FilterBlockComponent and restores the tab, overview visibility, filter mode and on/off state
 * from its ComponentConfiguration before registering handlers. Most user actions then write back
 * into that same configuration object. The Edit and View menus are rebuilt from the selected
 * view's commands whenever the tab changes or a drop-down opens. Drops and the copy, paste and
 * delete keys are routed to the selected view.
 */
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.LIN.FilterBlock.Controls;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Main control of the filter block.
    /// </summary>
    internal class MainControl : UserControl
    {
        #region private members

        /// <summary>
        /// FilterBlock component.
        /// </summary>
        private FilterBlockComponent mFilterBlockComponent;
        /// <summary>
        /// TabControl image list.
        /// </summary>
        private ImageList mTabControlImgList;
        /// <summary>
        /// Filter model.
        /// </summary>
        private FilterModel mModel;
        /// <summary>
        /// The overview control.
        /// </summary>
        private OverviewControl mOverviewControl;
        #endregion private members

        #region designer members
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip mToolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton mToolStripDropDownButtonView;
        /// <summary>
        /// Toggles the overview panel. It survives every View menu rebuild because
        /// UpdateViewMenuItems re-adds it first, and its Checked state mirrors
        /// ComponentConfiguration.OverviewVisible.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mMenuButtonOverview;
        private System.Windows.Forms.ToolStripSeparator mToolStripSeparatorView;
        /// <summary>
        /// These View items, and the Edit items below, last only until the constructor's first
        /// UpdateViewMenuItems and UpdateEditMenuItems calls clear both drop-downs. From then on,
        /// their entries come from the selected view's commands.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemDisableGroups;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemChannelGroup;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemChannelAndMaskGroup;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemClusterGroup;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemDirectionGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton mToolStripDropDownButtonEdit;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemAllEnableDisable;
        private System.Windows.Forms.ToolStripSeparator mToolStripSeparatorEdit1;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemAllDelete;
        private System.Windows.Forms.ToolStripSeparator mToolStripSeparatorEdit2;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemAddFromDB;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemAddCustom;
        private System.Windows.Forms.ToolStripMenuItem mToolStripMenuItemAddCustomRange;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.SplitContainer mSplitContainerMain;
        private System.Windows.Forms.TabControl mTabControl;
        private System.Windows.Forms.TabPage mTabPageFrames;
        private FrameFilterControl mFrameFilterControl;
        private System.Windows.Forms.TabPage mTabPageECUs;
        private ECUFilterControl mECUFilterControl;
        private System.Windows.Forms.TabPage mTabPageEvents;
        private EventFilterControl mEventFilterControl;
        /// <summary>
        /// CheckOnClick is set, so Checked is already toggled when the Click handler runs and holds
        /// the new on/off state.
        /// </summary>
        private System.Windows.Forms.ToolStripButton mLFBEnableDisableBtn;
        /// <summary>
        /// Its inner ComboBoxExControl holds exactly the two entries the constructor adds: Pass at
        /// index 0 and Block at index 1.
        /// </summary>
        private ToolStripComboBoxEx mFilterTypeToolStripComboBox;
        #endregion designer members

        /// <summary>
        /// Creates a new main control.
        /// </summary>
        public MainControl(FilterBlockComponent component)
        {
            // Must run first, because every designer field used below is created here.
            InitializeComponent();
            // Only a starting value; InitFilterComponentActiveState near the end sets the final
            // tooltip from the configuration.
            mLFBEnableDisableBtn.ToolTipText = LFBStrings.TEXT_TOOLBAR_TOGGLE_BUTTON_ON;
            ((ToolStripProfessionalRenderer)ToolStripManager.Renderer).RoundedEdges = false;
            
            // Images are added in a fixed order, and each view's ImageIndex, assigned to the tab
            // pages below, indexes into this list, so it must exist before the tab control uses
            // it.
            CreateImageList();
            mTabControl.ImageList = mTabControlImgList;

            //Initialize the dialog form
            this.Text = LFBStrings.TEXT_FORM_TITLE;

            // The component supplies the model, configuration, application interface and events
            // used by every handler below.
            mFilterBlockComponent = component;
            mModel = component.Model;

            //Initialize the dialog controls.
            mFrameFilterControl.InitView(mFilterBlockComponent);
            // Each view is initialized with the same component before anything reads its
            // DisplayText or ImageIndex or asks it for menu commands.
            mECUFilterControl.InitView(mFilterBlockComponent);
            mEventFilterControl.InitView(mFilterBlockComponent);

            // Restores the saved layout. Setting Checked afterwards raises no Click, and the Click
            // handler is not registered yet in any case.
            ShowOverviewPanel(mFilterBlockComponent.ComponentConfiguration.OverviewVisible);
            mMenuButtonOverview.Checked = mFilterBlockComponent.ComponentConfiguration.OverviewVisible;
            mMenuButtonOverview.Text = LFBStrings.CMD_SHOW_OVERVIEW;

            // Both calls clear the designer-made drop-down items and fill them from the currently
            // selected view's commands.
            UpdateEditMenuItems();
            UpdateViewMenuItems();

            // Tab captions and icons come from the views themselves rather than from the designer
            // resources.
            mTabPageFrames.Text = mFrameFilterControl.DisplayText;
            mTabPageECUs.Text = mECUFilterControl.DisplayText;
            mTabPageEvents.Text = mEventFilterControl.DisplayText;
            mTabPageFrames.ImageIndex = mFrameFilterControl.ImageIndex;
            mTabPageECUs.ImageIndex = mECUFilterControl.ImageIndex;
            mTabPageEvents.ImageIndex = mEventFilterControl.ImageIndex;

            mFilterTypeToolStripComboBox.ToolTipText = LFBStrings.TEXT_TOOLTIP_BLOCK_MODE;
            // DropDownList lets the user pick only one of the two entries and never type free
            // text, so SelectedIndex is always one of the known indices once set.
            mFilterTypeToolStripComboBox.ComboBoxExControl.DropDownStyle = ComboBoxStyle.DropDownList;
            mFilterTypeToolStripComboBox.ComboBoxExControl.Items.Add(new ComboBoxExItem(LFBStrings.TEXT_FILTER_PASS, LFBResources.PassFilterLIN));
            mFilterTypeToolStripComboBox.ComboBoxExControl.Items.Add(new ComboBoxExItem(LFBStrings.TEXT_FILTER_BLOCK, LFBResources.BlockFilterLIN));
            // Sizes the combo box after both items are present, so the wider text fits.
            mFilterTypeToolStripComboBox.ComboBoxExControl.AdjustSizeToItems();
            // Position 3 follows the on/off button, the first separator and the label, which
            // matches the order in InitializeComponent.
            mToolStrip.Items.Insert(3, mFilterTypeToolStripComboBox);
            // Index 0 is always Pass and 1 is always Block, matching the insert order above; the
            // SelectedIndexChanged handler relies on the same mapping.
            mFilterTypeToolStripComboBox.ComboBoxExControl.SelectedIndex = mFilterBlockComponent.ComponentConfiguration.FilterMode == OperationMode.PassFilter ? 0 : 1;

            // Handlers are not registered yet, so restoring the tab does not rebuild menus or
            // write VisibleTab back.
            mTabControl.SelectedIndex = mFilterBlockComponent.ComponentConfiguration.VisibleTab;

            // Registered only after all restored values are applied, so the restore itself
            // triggers no handlers that would write into the configuration.
            RegisterEventHandlers();

            // Sets the button's Checked state, image and tooltip from FilterEnabled without
            // writing to the configuration.
            InitFilterComponentActiveState();

            // Created last; it needs the component and all three initialized views.
            OnCreateOverviewControl();
        }

        /// <summary>
        /// Called when the overview control is created.
        /// </summary>
        private void OnCreateOverviewControl()
        {
            // The overview fills Panel2 of the split container, under the tabs.
            mOverviewControl = new OverviewControl();
            mOverviewControl.Dock = DockStyle.Fill;

            mSplitContainerMain.Panel2.Controls.Add(mOverviewControl);
            // The overview is registered with the component first and then given each view.
            // Clicking one of its items raises OnItemClicked, which switches to that view's tab.
            mOverviewControl.RegisterFilterComponent(mFilterBlockComponent);
            mOverviewControl.AddControlView(this.mFrameFilterControl);
            mOverviewControl.AddControlView(this.mECUFilterControl);
            mOverviewControl.AddControlView(this.mEventFilterControl);
            mOverviewControl.OnItemClicked += new OverviewControl.ItemEventHandler(mOverviewControl_OnItemClicked);
            mOverviewControl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Control_HelpRequested);

            // Queried only after all three views are added, since the height depends on what the
            // overview shows.
            int desiredHeight = mOverviewControl.GetDesiredHeight();
            // The overview panel gets its desired height and the tab area takes the rest of the
            // split container; for example, a 400 px container with a 4 px splitter and a desired
            // height of 120 gives a splitter distance of 276.
            mSplitContainerMain.SplitterDistance = mSplitContainerMain.Height - mSplitContainerMain.SplitterWidth - desiredHeight;
        }

        /// <summary>
        /// Registers alls event handlers.
        /// </summary>
        private void RegisterEventHandlers()
        {
            // Each += here has a matching -= in UnRegisterEventHandlers, which also removes the
            // overview's OnItemClicked handler added in OnCreateOverviewControl.
            mMenuButtonOverview.Click += new EventHandler(mMenuButtonOverview_Click);
            mFilterTypeToolStripComboBox.ComboBoxExControl.SelectedIndexChanged += new EventHandler(this.mToolStripComboBoxFilterType_SelectedIndexChanged);
            mTabControl.SelectedIndexChanged += new System.EventHandler(this.mTabControl_SelectedIndexChanged);

            // Component events keep the selected tab and the in-place editors in step with
            // configuration load and change, and keep the on/off button in step with the
            // component's active state.
            this.mFilterBlockComponent.OnConfigurationOpened += new System.EventHandler(this.mComponent_OnConfigurationOpened);
            this.mFilterBlockComponent.OnDatabaseChanged += new System.EventHandler(this.mComponent_OnDatabaseChanged);
            this.mFilterBlockComponent.OnConfigurationChanged += new System.EventHandler(this.mFilterBlockComponent_OnConfigurationChanged);
            this.mFilterBlockComponent.ComponentActiveStateChanged += new EventHandler(OnComponentActiveStateChanged);
            // PostEditor lets the host ask the visible view to commit any pending in-place edits.
            this.mFilterBlockComponent.ApplicationInterface.PostEditor += new System.EventHandler(this.OnCommitPendingActions);

        }

        /// <summary>
        /// Unregister alls event handlers.
        /// </summary>
        private void UnRegisterEventHandlers()
        {
            mMenuButtonOverview.Click -= new EventHandler(mMenuButtonOverview_Click);
            mFilterTypeToolStripComboBox.ComboBoxExControl.SelectedIndexChanged -= new System.EventHandler(this.mToolStripComboBoxFilterType_SelectedIndexChanged);
            mTabControl.SelectedIndexChanged -= new System.EventHandler(this.mTabControl_SelectedIndexChanged);
            mOverviewControl.OnItemClicked -= new OverviewControl.ItemEventHandler(mOverviewControl_OnItemClicked);

            this.mFilterBlockComponent.OnConfigurationOpened -= new System.EventHandler(this.mComponent_OnConfigurationOpened);
            this.mFilterBlockComponent.OnDatabaseChanged -= new System.EventHandler(this.mComponent_OnDatabaseChanged);
            this.mFilterBlockComponent.OnConfigurationChanged -= new EventHandler(mFilterBlockComponent_OnConfigurationChanged);
            this.mFilterBlockComponent.ComponentActiveStateChanged -= new EventHandler(OnComponentActiveStateChanged);
            this.mFilterBlockComponent.ApplicationInterface.PostEditor -= new System.EventHandler(this.OnCommitPendingActions);
            // The measurement handlers are attached only by AddMeasurementHandler; they are
            // removed here too, so disposal detaches them whether or not they were still attached.
            this.mFilterBlockComponent.ApplicationInterface.Application.Measurement.Init -= new EventHandler(this.OnComponentOnMeasurementInit);
            this.mFilterBlockComponent.ApplicationInterface.Application.Measurement.Exit -= new EventHandler(this.OnComponentOnMeasurementEnd);
        }

        /// <summary>
        /// Removes the handlers that InitializeComponent attaches to child controls, plus the
        /// overview's HelpRequested handler from OnCreateOverviewControl. Dispose calls this last.
        /// </summary>
        private void UnregisterDesignerEventsExpicit()
        {
            mTabControl.HelpRequested -= new System.Windows.Forms.HelpEventHandler(this.Control_HelpRequested);
            mFrameFilterControl.DragDrop -= new System.Windows.Forms.DragEventHandler(this.mFrameFilterControl_DragDrop);
            mFrameFilterControl.DragEnter -= new System.Windows.Forms.DragEventHandler(this.mFrameFilterControl_DragEnter);
            mECUFilterControl.DragDrop -= new System.Windows.Forms.DragEventHandler(this.mECUFilterControl_DragDrop);
            mECUFilterControl.DragEnter -= new System.Windows.Forms.DragEventHandler(this.mECUFilterControl_DragEnter);
            mOverviewControl.HelpRequested -= new System.Windows.Forms.HelpEventHandler(this.Control_HelpRequested);
            mToolStrip.HelpRequested -= new System.Windows.Forms.HelpEventHandler(this.Control_HelpRequested);
            mLFBEnableDisableBtn.Click -= new System.EventHandler(this.mLFBEnableDisableBtn_Click);
            mToolStripDropDownButtonView.DropDownOpening -= new System.EventHandler(this.mToolStripDropDownButtonView_DropDownOpening);
            mToolStripDropDownButtonEdit.DropDownOpening -= new System.EventHandler(this.mToolStripDropDownButtonEdit_DropDownOpening);
        }

        #region private methods

        /// <summary>
        /// Creates the image list for the tab pages.
        /// </summary>
        private void CreateImageList()
        {
            this.mTabControlImgList = new System.Windows.Forms.ImageList();
            // 32-bit color depth keeps the alpha channel of the tab icons.
            this.mTabControlImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            // The order fixes the indices: 0 frames, 1 nodes, 2 service type.
            this.mTabControlImgList.Images.Add(LFBResources.messageLIN);
            this.mTabControlImgList.Images.Add(LFBResources.nodeLIN);
            this.mTabControlImgList.Images.Add(LFBResources.ServiceType);
        }
        /// <summary>
        /// Destroys the image list.
        /// </summary>
        private void DestroyImageList()
        {
            // The null check and the reset below make a second call do nothing.
            if (this.mTabControlImgList != null)
            {
                // The images are disposed one by one before the list itself.
                foreach (Image tabImage in this.mTabControlImgList.Images)
                {
                    tabImage.Dispose();
                }
                this.mTabControlImgList.Dispose();
                this.mTabControlImgList = null;
            }
        }
        #endregion private methods

        #region protected methods
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components are released first; the teardown below runs only for
            // explicit disposal.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }

            if (disposing)
            {
                // The button and its image are disposed together, only when an image is set.
                if (mLFBEnableDisableBtn != null)
                {
                    if (mLFBEnableDisableBtn.Image != null)
                    {
                        mLFBEnableDisableBtn.Image.Dispose();
                        mLFBEnableDisableBtn.Dispose();
                    }
                }
                this.DestroyImageList();
                // Order matters only in that every step below still needs mOverviewControl, the
                // views and the component, which are all still set here.
                this.UnRegisterEventHandlers();
                mOverviewControl.UnRegisterFilterComponent(mFilterBlockComponent);
                mFrameFilterControl.DeInitView();
                mECUFilterControl.DeInitView();
                mEventFilterControl.DeInitView();
                UnregisterDesignerEventsExpicit();
            }

            // The base class then disposes the child controls still in the Controls collection.
            base.Dispose(disposing);
        }
        #endregion protected methods

        #region event handlers

        private void mComponent_OnDatabaseChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the currently shown tab, so a saved configuration reopens on the same tab.
        /// </summary>
        private void mFilterBlockComponent_OnConfigurationChanged(object sender, EventArgs e)
        {
            mFilterBlockComponent.ComponentConfiguration.VisibleTab = mTabControl.SelectedIndex;
        }

        /// <summary>
        /// A newly opened configuration may name another tab; because the tab handler is
        /// registered, changing the index also rebuilds the menus. Each view then rebuilds its
        /// in-place editors.
        /// </summary>
        private void mComponent_OnConfigurationOpened(object sender, EventArgs e)
        {
            mTabControl.SelectedIndex = mFilterBlockComponent.ComponentConfiguration.VisibleTab;
            mFrameFilterControl.InitInPlaceEditors();
            mECUFilterControl.InitInPlaceEditors();
            mEventFilterControl.InitInPlaceEditors();
        }

        /// <summary>
        /// The designer places each view directly on its TabPage, so the view's Parent is the page
        /// to select. A view that is not a Control changes nothing.
        /// </summary>
        private void mOverviewControl_OnItemClicked(object sender, IFilterControlView e)
        {
            Control ctrl = e as Control;
            if (ctrl != null)
            {
                mTabControl.SelectedTab = ctrl.Parent as TabPage;
            }
        }
        
        /// <summary>
        /// Maps the selected tab page to the view on it. It returns null when no known page is
        /// selected, and callers then do nothing.
        /// </summary>
        private IFilterControlView GetSelectedView()
        {
            if (mTabControl.SelectedTab == mTabPageFrames)
            {
                return mFrameFilterControl;
            }
            else if (mTabControl.SelectedTab == mTabPageECUs)
            {
                return mECUFilterControl;
            }
            else if (mTabControl.SelectedTab == mTabPageEvents)
            {
                return mEventFilterControl;
            }

            return null;
        }

        /// <summary>
        /// Clears the Edit drop-down, then asks the selected view for its toolbar commands in the
        /// Edit group and turns them into menu items. If no view is selected, the drop-down stays
        /// empty.
        /// </summary>
        private void UpdateEditMenuItems()
        {
            mToolStripDropDownButtonEdit.DropDownItems.Clear();
            IFilterControlView view = GetSelectedView();
            if (view == null)
            {
                return;
            }

            List<IMenuCommand> commands = new List<IMenuCommand>();
            view.GetCommands(commands, CommandMenuType.ToolBarMenu, CommandMenuGroup.Edit);
            MenuCommands.CreateMenuItems(commands, mToolStripDropDownButtonEdit);
        }
        
        /// <summary>
        /// The overview toggle is always the first entry, followed by the view's View-group
        /// commands. If no view is selected, only the toggle remains.
        /// </summary>
        private void UpdateViewMenuItems()
        {
            mToolStripDropDownButtonView.DropDownItems.Clear();
            mToolStripDropDownButtonView.DropDownItems.Add(mMenuButtonOverview);

            IFilterControlView view = GetSelectedView();
            if (view == null)
            {
                return;
            }

            List<IMenuCommand> commands = new List<IMenuCommand>();
            view.GetCommands(commands, CommandMenuType.ToolBarMenu, CommandMenuGroup.View);
            MenuCommands.CreateMenuItems(commands, mToolStripDropDownButtonView);
        }

        /// <summary>
        /// Switching tabs rebuilds both menus for the new view and records the tab for the
        /// configuration.
        /// </summary>
        private void mTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEditMenuItems();
            UpdateViewMenuItems();
            mFilterBlockComponent.ComponentConfiguration.VisibleTab = mTabControl.SelectedIndex;
        }
        
        /// <summary>
        /// Index 0 maps to PassFilter and any other index to BlockFilter; for example, choosing the
        /// second entry (index 1) stores BlockFilter.
        /// </summary>
        private void mToolStripComboBoxFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            mFilterBlockComponent.ComponentConfiguration.FilterMode = mFilterTypeToolStripComboBox.ComboBoxExControl.SelectedIndex == 0 ? OperationMode.PassFilter : OperationMode.BlockFilter;
        }

        /// <summary>
        /// Rebuilt on every opening, so the entries reflect the current view and its state at that
        /// moment.
        /// </summary>
        private void mToolStripDropDownButtonEdit_DropDownOpening(object sender, EventArgs e)
        {
            UpdateEditMenuItems();
        }

        private void mToolStripDropDownButtonView_DropDownOpening(object sender, EventArgs e)
        {
            UpdateViewMenuItems();
        }

        /// <summary>
        /// Re-parents the content instead of hiding Panel2. When visible, the tab control goes into
        /// Panel1, the overview into Panel2, and the split container into this control; when
        /// hidden, the tab control sits on this control directly.
        /// </summary>
        private void ShowOverviewPanel(bool visible)
        {
            if (visible)
            {
                // Layout is suspended so that the reparenting is laid out once, at ResumeLayout.
                this.SuspendLayout();
                // The tool strip is removed and re-added after the content, keeping the Controls
                // order from InitializeComponent: content first, tool strip last. Docking layout
                // depends on that order.
                this.Controls.Remove(this.mToolStrip);
                this.Controls.Remove(this.mTabControl);
                mSplitContainerMain.Panel1.Controls.Add(mTabControl);
                mSplitContainerMain.Panel2.Controls.Add(mOverviewControl);
                this.Controls.Add(this.mSplitContainerMain);
                this.Controls.Add(this.mToolStrip);
                this.ResumeLayout();
                this.PerformLayout();
            }
            else
            {
                // This mirrors the branch above: the split container leaves this control, and the
                // tab control takes its place.
                this.SuspendLayout();
                this.Controls.Remove(this.mToolStrip);
                mSplitContainerMain.Panel1.Controls.Remove(mTabControl);
                mSplitContainerMain.Panel2.Controls.Remove(mOverviewControl);
                this.Controls.Remove(this.mSplitContainerMain);
                this.Controls.Add(this.mTabControl);
                this.Controls.Add(this.mToolStrip);
                this.ResumeLayout();
                this.PerformLayout();
            }
        }

        /// <summary>
        /// Requests all keyboard input for the control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // 0x0087 is the Win32 WM_GETDLGCODE query. Answering 4 (DLGC_WANTALLKEYS) keeps keys
            // such as Tab, Enter and arrows coming to this control instead of being used for
            // dialog navigation by the host.
            if (m.Msg == 0x0087)
            {
                m.Result = (IntPtr)4;
                return;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Runs for keyboard messages sent to child controls before those controls handle them, so
        /// the shortcuts below apply over every child, including in-place editors, whenever a tab
        /// is selected.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // 0x0102 is WM_CHAR, and a character code of 3 is what Ctrl+C produces. Returning true
            // marks the message handled, so the child does not also process it.
            if(m.Msg == 0x0102)
            {
                if(m.WParam.ToInt32() == 3)
                {
                    IFilterControlView view = this.GetSelectedView();
                    if(view != null)
                    {
                        view.OnControlC();
                        return true;
                    }
                }
            }
            // A WM_CHAR code of 22 is what Ctrl+V produces; it is routed to the view's paste
            // handling.
            if(m.Msg == 0x0102)
            {
                if (m.WParam.ToInt32() == 22)
                {
                    IFilterControlView view = this.GetSelectedView();
                    if (view != null)
                    {
                        view.OnControlV();
                        return true;
                    }
                }
            }
            // 0x0100 is WM_KEYDOWN; the Delete key goes to the view's OnDelete.
            if (m.Msg == 0x0100)
            {
                if (m.WParam.ToInt32() == (int)Keys.Delete)
                {
                    IFilterControlView view = this.GetSelectedView();
                    if (view != null)
                    {
                        view.OnDelete();
                        return true;
                    }
                }
            }
            // Any other message, or one of the above with no selected view, continues through
            // normal processing.
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Toggles overview panel visibility.
        /// </summary>
        private void mMenuButtonOverview_Click(object sender, EventArgs e)
        {
            // Checked is already toggled by CheckOnClick, so it is the new state. The panel and
            // OverviewVisible are updated from it together.
            this.ShowOverviewPanel(mMenuButtonOverview.Checked);
            mFilterBlockComponent.ComponentConfiguration.OverviewVisible = mMenuButtonOverview.Checked;
        }

        /// <summary>
        /// Shows the application specific help.
        /// </summary>
        private void Control_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Every control wired to this handler opens the same help page.
            mFilterBlockComponent.ShowHelpPage(Utils.MAIN_LFB_HELP_ID);
        }
        /// <summary>
        /// Event handler for DragEnter event of the FrameFilter view. Checks whether is possible 
        /// to drop message symbols.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="e">The drop event arguments.</param>
        private void mFrameFilterControl_DragEnter(object sender, DragEventArgs e)
        {
            // IsValidDropData fills the shared DropedSymbols list from the dragged data. Copy is
            // offered when at least one of the symbols is a message.
            bool validDrop = false;
            IDataObject data = (DataObject)e.Data;
            if (IsValidDropData(data))
            {
                foreach (SymbolSelectionItem item in LINFilterBlockDataExchangeClient.Instance.DropedSymbols)
                {
                    if (item.ItemType == SymbolItemType.Message)
                    {
                        // One valid item is enough here because we will filter those items that can't be dropped.
                        validDrop = true;
                        break;
                    }
                }
            }

            e.Effect = validDrop ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Event handler for DragDrop event of the FrameFilter view. Adds valid symbols to the 
        /// the configuration.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="e">The drop event arguments.</param>
        private void mFrameFilterControl_DragDrop(object sender, DragEventArgs e)
        {
            // Reads DropedSymbols as filled by IsValidDropData during DragEnter, not e.Data. Each
            // message item becomes a database frame filter and other item types are skipped; for
            // example, dropping two messages and one node creates two frame filters.
            foreach (SymbolSelectionItem message in LINFilterBlockDataExchangeClient.Instance.DropedSymbols)
            {
                if (message.ItemType == SymbolItemType.Message)
                {
                    mFilterBlockComponent.Model.CreateDatabaseFrameFilter(message);
                }
            }
        }

        /// <summary>
        /// Determines whether data from drag and drop operation includes valid symbol.
        /// </summary>
        internal static bool IsValidDropData(IDataObject data)
        {
            // Only format 0 or TransferFormat.LIST is unpacked. Drop fills the singleton client's
            // DropedSymbols, and the result is true when at least one symbol was found.
            int format = DragAndDrop.ExtractTransferFormat(data);
            if (format == 0 ||
                format == TransferFormat.LIST)
            {
                DragAndDrop.Drop(data, LINFilterBlockDataExchangeClient.Instance);
                if (LINFilterBlockDataExchangeClient.Instance.DropedSymbols.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checked is already the toggled state. SetComponentActive updates the image, tooltip and
        /// FilterEnabled, the configuration is marked dirty, and HookActivated mirrors the same
        /// value.
        /// </summary>
        private void mLFBEnableDisableBtn_Click(object sender, EventArgs e)
        {
            SetComponentActive(mLFBEnableDisableBtn.Checked);
            mFilterBlockComponent.ComponentConfiguration.SetConfigurationDirty();
            this.mFilterBlockComponent.ComponentConfiguration.HookActivated = this.mLFBEnableDisableBtn.Checked;
        }

        /// <summary>
        /// Called when a component has been activated or deactivated.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void OnComponentActiveStateChanged(object sender, EventArgs e)
        {
            // Active-state changes coming from the component update the button's checked state,
            // image, tooltip and the configuration, so the next click switches from the new state.
            mLFBEnableDisableBtn.Checked = mFilterBlockComponent.IsActive;
            SetComponentActive(mFilterBlockComponent.IsActive);
        }

        /// <summary>
        /// Sets the button image and tooltip and writes FilterEnabled. It leaves Checked alone, so
        /// callers set it themselves.
        /// </summary>
        private void SetComponentActive(bool state)
        {
            if (state)
            {
                mLFBEnableDisableBtn.Image = LFBResources.FilterActivatedLIN;
                mLFBEnableDisableBtn.ToolTipText = LFBStrings.TEXT_TOOLBAR_TOGGLE_BUTTON_ON;
                mFilterBlockComponent.ComponentConfiguration.FilterEnabled = true;
            }
            else
            {
                mLFBEnableDisableBtn.Image = LFBResources.FilterDeActivatedLIN;
                mLFBEnableDisableBtn.ToolTipText = LFBStrings.TEXT_TOOLBAR_TOGGLE_BUTTON_OFF;
                mFilterBlockComponent.ComponentConfiguration.FilterEnabled = false;
            }
        }

        /// <summary>
        /// Unlike SetComponentActive, this only reads FilterEnabled and mirrors it on the button's
        /// Checked state, image and tooltip; it writes nothing to the configuration.
        /// </summary>
        private void InitFilterComponentActiveState()
        {
            if (mFilterBlockComponent.ComponentConfiguration.FilterEnabled)
            {
                mLFBEnableDisableBtn.Checked = true;
                mLFBEnableDisableBtn.Image = LFBResources.FilterActivatedLIN;
                mLFBEnableDisableBtn.ToolTipText = LFBStrings.TEXT_TOOLBAR_TOGGLE_BUTTON_ON;
            }
            else
            {
                mLFBEnableDisableBtn.Checked = false;
                mLFBEnableDisableBtn.Image = LFBResources.FilterDeActivatedLIN;
                mLFBEnableDisableBtn.ToolTipText = LFBStrings.TEXT_TOOLBAR_TOGGLE_BUTTON_OFF;
            }
        }

        /// <summary>
        /// Event handler for DragDrop event of the ECUFilter view. Adds valid symbols to the 
        /// the configuration.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="e">The drop event arguments.</param>
        private void mECUFilterControl_DragDrop(object sender, DragEventArgs e)
        {
            // Each node item becomes an ECU filter keyed by node, database and network name, and
            // items of other types are skipped.
            foreach (SymbolSelectionItem node in LINFilterBlockDataExchangeClient.Instance.DropedSymbols)
            {
                if (node.ItemType == SymbolItemType.Node)
                {
                    mFilterBlockComponent.Model.CreateECUFilter(node.NodeName, node.DatabaseName, node.NetworkName);
                }
            }
        }

        /// <summary>
        /// Event handler for DragEnter event of the ECUFilter view. Checks whether is possible 
        /// to drop nodes symbols.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="e">The drop event arguments.</param>
        private void mECUFilterControl_DragEnter(object sender, DragEventArgs e)
        {
            // Same check as the frame view, but a drop is accepted only when at least one symbol
            // is a node.
            bool validDrop = false;
            IDataObject data = (DataObject)e.Data;
            if (IsValidDropData(data))
            {
                foreach (SymbolSelectionItem item in LINFilterBlockDataExchangeClient.Instance.DropedSymbols)
                {
                    if (item.ItemType == SymbolItemType.Node)
                    {
                        validDrop = true;
                        break;
                    }
                }
            }

            e.Effect = validDrop ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// The view is taken as the first control on the selected tab page, where
        /// InitializeComponent places it, and PostEditors commits its open edits. Any exception,
        /// for example when no tab is selected, is caught and ignored.
        /// </summary>
        internal void OnCommitPendingActions(Object Sender, EventArgs e)
        {
            try
            {
                ((IFilterControlView)(mTabControl.SelectedTab.Controls[0])).PostEditors();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// While a measurement runs, the on/off button is disabled and its tooltip cleared.
        /// </summary>
        internal void OnComponentOnMeasurementInit(object sender, EventArgs e)
        {
            mLFBEnableDisableBtn.Enabled = false;
            mLFBEnableDisableBtn.ToolTipText = "";
        }

        /// <summary>
        /// When the measurement ends, the button is re-enabled and its look restored from the
        /// configuration.
        /// </summary>
        internal void OnComponentOnMeasurementEnd(object sender, EventArgs e)
        {
            mLFBEnableDisableBtn.Enabled = true;
            InitFilterComponentActiveState();
        }

        #endregion event handlers

        /// <summary>
        /// If Block status cannot be changed during measurement, enables/disables Block status button on main toolbar.
        /// </summary>
        internal void AddMeasurementHandler()
        {
            // If a measurement is already running, its Init event has already passed, so the
            // button is disabled right away.
            if (mFilterBlockComponent.ApplicationInterface.Application.Measurement.Running)
            {
                //Disable the button
                mLFBEnableDisableBtn.Enabled = false;
                mLFBEnableDisableBtn.ToolTipText = "";
            }
            // Removing before adding keeps a single subscription even though both Load and
            // VisibleChanged call this method.
            mFilterBlockComponent.ApplicationInterface.Application.Measurement.Init -= new System.EventHandler(OnComponentOnMeasurementInit);
            mFilterBlockComponent.ApplicationInterface.Application.Measurement.Exit -= new System.EventHandler(OnComponentOnMeasurementEnd);
            mFilterBlockComponent.ApplicationInterface.Application.Measurement.Init += new System.EventHandler(OnComponentOnMeasurementInit);
            mFilterBlockComponent.ApplicationInterface.Application.Measurement.Exit += new System.EventHandler(OnComponentOnMeasurementEnd);
        }

        internal void RemoveMeasurementHandler()
        {
            // Undoes AddMeasurementHandler: the button becomes usable again with its state taken
            // from the configuration, and the measurement events are detached.
            mLFBEnableDisableBtn.Enabled = true;
            InitFilterComponentActiveState();
            mFilterBlockComponent.ApplicationInterface.Application.Measurement.Init -= new System.EventHandler(OnComponentOnMeasurementInit);
            mFilterBlockComponent.ApplicationInterface.Application.Measurement.Exit -= new System.EventHandler(OnComponentOnMeasurementEnd);
        }

        private void MainControl_Load(object sender, EventArgs e)
        {
            // Measurement locking is needed only when the block status may not change during a
            // measurement. The handler then removes itself, so it runs once.
            if (!mFilterBlockComponent.ApplicationInterface.Hook.BlockStatusChangeableDuringMeasurement)
            {
                this.AddMeasurementHandler();
            }
            this.Load -= new EventHandler(MainControl_Load);
        }

        private void MainControl_VisibleChanged(object sender, EventArgs e)
        {
            // Attaches the measurement handlers when the control is shown and detaches them when
            // it is hidden. If the block status may change during measurement, the handler removes
            // itself on its first call.
            if (!mFilterBlockComponent.ApplicationInterface.Hook.BlockStatusChangeableDuringMeasurement)
            {
                UserControl myControl = sender as UserControl;
                if (myControl != null && myControl.Visible)
                {
                    this.AddMeasurementHandler();
                }
                else if (myControl != null && !myControl.Visible)
                {
                    this.RemoveMeasurementHandler();
                }
            }
            else
            {
                this.VisibleChanged -= new EventHandler(MainControl_VisibleChanged);
            }
        }

        #region designer code

        /// <summary>
        /// Builds the controls and takes their layout from the resources. Each view is added
        /// directly to its TabPage, and the overview click and OnCommitPendingActions both rely on
        /// that parent-child relation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControl));
            this.mSplitContainerMain = new System.Windows.Forms.SplitContainer();
            this.mTabControl = new System.Windows.Forms.TabControl();
            this.mTabPageFrames = new System.Windows.Forms.TabPage();
            this.mFrameFilterControl = new FrameFilterControl();
            this.mTabPageECUs = new System.Windows.Forms.TabPage();
            this.mECUFilterControl = new ECUFilterControl();
            this.mTabPageEvents = new System.Windows.Forms.TabPage();
            this.mEventFilterControl = new EventFilterControl();
            this.mToolStrip = new System.Windows.Forms.ToolStrip();
            this.mLFBEnableDisableBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.mFilterTypeToolStripComboBox = new ToolStripComboBoxEx();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mToolStripDropDownButtonView = new System.Windows.Forms.ToolStripDropDownButton();
            this.mMenuButtonOverview = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripSeparatorView = new System.Windows.Forms.ToolStripSeparator();
            this.mToolStripMenuItemDisableGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemChannelGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemChannelAndMaskGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemClusterGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemDirectionGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mToolStripDropDownButtonEdit = new System.Windows.Forms.ToolStripDropDownButton();
            this.mToolStripMenuItemAllEnableDisable = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripSeparatorEdit1 = new System.Windows.Forms.ToolStripSeparator();
            this.mToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemAllDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripSeparatorEdit2 = new System.Windows.Forms.ToolStripSeparator();
            this.mToolStripMenuItemAddFromDB = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemAddCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.mToolStripMenuItemAddCustomRange = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.mSplitContainerMain)).BeginInit();
            this.mSplitContainerMain.Panel1.SuspendLayout();
            this.mSplitContainerMain.SuspendLayout();
            this.mTabControl.SuspendLayout();
            this.mTabPageFrames.SuspendLayout();
            this.mTabPageECUs.SuspendLayout();
            this.mTabPageEvents.SuspendLayout();
            this.mToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mSplitContainerMain
            // 
            resources.ApplyResources(this.mSplitContainerMain, "mSplitContainerMain");
            this.mSplitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.mSplitContainerMain.Name = "mSplitContainerMain";
            this.mSplitContainerMain.Panel1.Controls.Add(this.mTabControl);
            // 
            // mTabControl
            // 
            this.mTabControl.Controls.Add(this.mTabPageFrames);
            this.mTabControl.Controls.Add(this.mTabPageECUs);
            this.mTabControl.Controls.Add(this.mTabPageEvents);
            resources.ApplyResources(this.mTabControl, "mTabControl");
            this.mTabControl.Name = "mTabControl";
            this.mTabControl.SelectedIndex = 0;
            this.mTabControl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Control_HelpRequested);
            // 
            // mTabPageFrames
            // 
            this.mTabPageFrames.Controls.Add(this.mFrameFilterControl);
            resources.ApplyResources(this.mTabPageFrames, "mTabPageFrames");
            this.mTabPageFrames.Name = "mTabPageFrames";
            this.mTabPageFrames.UseVisualStyleBackColor = true;
            // 
            // mFrameFilterControl
            // 
            this.mFrameFilterControl.AllowDrop = true;
            resources.ApplyResources(this.mFrameFilterControl, "mFrameFilterControl");
            this.mFrameFilterControl.Name = "mFrameFilterControl";
            this.mFrameFilterControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.mFrameFilterControl_DragDrop);
            this.mFrameFilterControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.mFrameFilterControl_DragEnter);
            // 
            // mTabPageECUs
            // 
            this.mTabPageECUs.Controls.Add(this.mECUFilterControl);
            resources.ApplyResources(this.mTabPageECUs, "mTabPageECUs");
            this.mTabPageECUs.Name = "mTabPageECUs";
            this.mTabPageECUs.UseVisualStyleBackColor = true;
            // 
            // mECUFilterControl
            // 
            this.mECUFilterControl.AllowDrop = true;
            resources.ApplyResources(this.mECUFilterControl, "mECUFilterControl");
            this.mECUFilterControl.Name = "mECUFilterControl";
            this.mECUFilterControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.mECUFilterControl_DragDrop);
            this.mECUFilterControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.mECUFilterControl_DragEnter);
            // 
            // mTabPageEvents
            // 
            this.mTabPageEvents.Controls.Add(this.mEventFilterControl);
            resources.ApplyResources(this.mTabPageEvents, "mTabPageEvents");
            this.mTabPageEvents.Name = "mTabPageEvents";
            this.mTabPageEvents.UseVisualStyleBackColor = true;
            // 
            // mEventFilterControl
            // 
            resources.ApplyResources(this.mEventFilterControl, "mEventFilterControl");
            this.mEventFilterControl.Name = "mEventFilterControl";
            // 
            // mToolStrip
            // 
            this.mToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mLFBEnableDisableBtn,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.mFilterTypeToolStripComboBox,
            this.toolStripSeparator2,
            this.mToolStripDropDownButtonView,
            this.toolStripSeparator3,
            this.mToolStripDropDownButtonEdit});
            resources.ApplyResources(this.mToolStrip, "mToolStrip");
            this.mToolStrip.Name = "mToolStrip";
            this.mToolStrip.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Control_HelpRequested);
            // 
            // mLFBEnableDisableBtn
            // 
            this.mLFBEnableDisableBtn.Checked = true;
            this.mLFBEnableDisableBtn.CheckOnClick = true;
            this.mLFBEnableDisableBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mLFBEnableDisableBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.mLFBEnableDisableBtn, "mLFBEnableDisableBtn");
            this.mLFBEnableDisableBtn.Name = "mLFBEnableDisableBtn";
            this.mLFBEnableDisableBtn.Click += new System.EventHandler(this.mLFBEnableDisableBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // mFilterTypeToolStripComboBox
            // 
            this.mFilterTypeToolStripComboBox.Name = "mFilterTypeToolStripComboBox";
            resources.ApplyResources(this.mFilterTypeToolStripComboBox, "mFilterTypeToolStripComboBox");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mToolStripDropDownButtonView
            // 
            this.mToolStripDropDownButtonView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mMenuButtonOverview,
            this.mToolStripSeparatorView,
            this.mToolStripMenuItemDisableGroups,
            this.mToolStripMenuItemChannelGroup,
            this.mToolStripMenuItemChannelAndMaskGroup,
            this.mToolStripMenuItemClusterGroup,
            this.mToolStripMenuItemDirectionGroup});
            resources.ApplyResources(this.mToolStripDropDownButtonView, "mToolStripDropDownButtonView");
            this.mToolStripDropDownButtonView.Name = "mToolStripDropDownButtonView";
            this.mToolStripDropDownButtonView.DropDownOpening += new System.EventHandler(this.mToolStripDropDownButtonView_DropDownOpening);
            // 
            // mMenuButtonOverview
            // 
            this.mMenuButtonOverview.Checked = true;
            this.mMenuButtonOverview.CheckOnClick = true;
            this.mMenuButtonOverview.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mMenuButtonOverview.Name = "mMenuButtonOverview";
            resources.ApplyResources(this.mMenuButtonOverview, "mMenuButtonOverview");
            // 
            // mToolStripSeparatorView
            // 
            this.mToolStripSeparatorView.Name = "mToolStripSeparatorView";
            resources.ApplyResources(this.mToolStripSeparatorView, "mToolStripSeparatorView");
            // 
            // mToolStripMenuItemDisableGroups
            // 
            this.mToolStripMenuItemDisableGroups.Name = "mToolStripMenuItemDisableGroups";
            resources.ApplyResources(this.mToolStripMenuItemDisableGroups, "mToolStripMenuItemDisableGroups");
            // 
            // mToolStripMenuItemChannelGroup
            // 
            this.mToolStripMenuItemChannelGroup.Name = "mToolStripMenuItemChannelGroup";
            resources.ApplyResources(this.mToolStripMenuItemChannelGroup, "mToolStripMenuItemChannelGroup");
            // 
            // mToolStripMenuItemChannelAndMaskGroup
            // 
            this.mToolStripMenuItemChannelAndMaskGroup.Name = "mToolStripMenuItemChannelAndMaskGroup";
            resources.ApplyResources(this.mToolStripMenuItemChannelAndMaskGroup, "mToolStripMenuItemChannelAndMaskGroup");
            // 
            // mToolStripMenuItemClusterGroup
            // 
            this.mToolStripMenuItemClusterGroup.Name = "mToolStripMenuItemClusterGroup";
            resources.ApplyResources(this.mToolStripMenuItemClusterGroup, "mToolStripMenuItemClusterGroup");
            // 
            // mToolStripMenuItemDirectionGroup
            // 
            this.mToolStripMenuItemDirectionGroup.Name = "mToolStripMenuItemDirectionGroup";
            resources.ApplyResources(this.mToolStripMenuItemDirectionGroup, "mToolStripMenuItemDirectionGroup");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mToolStripDropDownButtonEdit
            // 
            this.mToolStripDropDownButtonEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mToolStripMenuItemAllEnableDisable,
            this.mToolStripSeparatorEdit1,
            this.mToolStripMenuItemDelete,
            this.mToolStripMenuItemAllDelete,
            this.mToolStripSeparatorEdit2,
            this.mToolStripMenuItemAddFromDB,
            this.mToolStripMenuItemAddCustom,
            this.mToolStripMenuItemAddCustomRange});
            resources.ApplyResources(this.mToolStripDropDownButtonEdit, "mToolStripDropDownButtonEdit");
            this.mToolStripDropDownButtonEdit.Name = "mToolStripDropDownButtonEdit";
            this.mToolStripDropDownButtonEdit.DropDownOpening += new System.EventHandler(this.mToolStripDropDownButtonEdit_DropDownOpening);
            // 
            // mToolStripMenuItemAllEnableDisable
            // 
            this.mToolStripMenuItemAllEnableDisable.Name = "mToolStripMenuItemAllEnableDisable";
            resources.ApplyResources(this.mToolStripMenuItemAllEnableDisable, "mToolStripMenuItemAllEnableDisable");
            // 
            // mToolStripSeparatorEdit1
            // 
            this.mToolStripSeparatorEdit1.Name = "mToolStripSeparatorEdit1";
            resources.ApplyResources(this.mToolStripSeparatorEdit1, "mToolStripSeparatorEdit1");
            // 
            // mToolStripMenuItemDelete
            // 
            this.mToolStripMenuItemDelete.Name = "mToolStripMenuItemDelete";
            resources.ApplyResources(this.mToolStripMenuItemDelete, "mToolStripMenuItemDelete");
            // 
            // mToolStripMenuItemAllDelete
            // 
            this.mToolStripMenuItemAllDelete.Name = "mToolStripMenuItemAllDelete";
            resources.ApplyResources(this.mToolStripMenuItemAllDelete, "mToolStripMenuItemAllDelete");
            // 
            // mToolStripSeparatorEdit2
            // 
            this.mToolStripSeparatorEdit2.Name = "mToolStripSeparatorEdit2";
            resources.ApplyResources(this.mToolStripSeparatorEdit2, "mToolStripSeparatorEdit2");
            // 
            // mToolStripMenuItemAddFromDB
            // 
            this.mToolStripMenuItemAddFromDB.Name = "mToolStripMenuItemAddFromDB";
            resources.ApplyResources(this.mToolStripMenuItemAddFromDB, "mToolStripMenuItemAddFromDB");
            // 
            // mToolStripMenuItemAddCustom
            // 
            this.mToolStripMenuItemAddCustom.Name = "mToolStripMenuItemAddCustom";
            resources.ApplyResources(this.mToolStripMenuItemAddCustom, "mToolStripMenuItemAddCustom");
            // 
            // mToolStripMenuItemAddCustomRange
            // 
            this.mToolStripMenuItemAddCustomRange.Name = "mToolStripMenuItemAddCustomRange";
            resources.ApplyResources(this.mToolStripMenuItemAddCustomRange, "mToolStripMenuItemAddCustomRange");
            // 
            // MainControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSplitContainerMain);
            this.Controls.Add(this.mToolStrip);
            this.Name = "MainControl";
            this.Load += new System.EventHandler(this.MainControl_Load);
            this.VisibleChanged += new System.EventHandler(this.MainControl_VisibleChanged);
            this.mSplitContainerMain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mSplitContainerMain)).EndInit();
            this.mSplitContainerMain.ResumeLayout(false);
            this.mTabControl.ResumeLayout(false);
            this.mTabPageFrames.ResumeLayout(false);
            this.mTabPageECUs.ResumeLayout(false);
            this.mTabPageEvents.ResumeLayout(false);
            this.mToolStrip.ResumeLayout(false);
            this.mToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion designer code
    }
}
