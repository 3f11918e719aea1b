/*
 * Shows the LIN event filters of a filter block component in a DevExpress grid and lets the user
 * set each one to enabled, disabled or ignored. InitView must run first: it wires the model's
 * create and delete events to the binding source, loads the existing event filters and builds the
 * commands that GetCommands hands out. Grid rows are the filter objects themselves, so edits in
 * the Enabled column and the bulk commands change the model's filters directly. DeInitView unhooks
 * the events and disposes the commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Linq;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    internal class EventFilterControl : UserControl, IFilterControlView
    {
        #region private (Fields)

        /// <summary>
        /// Assigned in InitView. ReadEventFilters and GetOverviewText read it, so they need
        /// InitView to have run.
        /// </summary>
        private FilterBlockComponent mFilterBlockComponent;

        /// <summary>
        /// Commands created in InitView and disposed in DeInitView. The "All" group acts on every
        /// row, the "Selected" group below on the selected or focused rows.
        /// </summary>
        private CmdGeneralAction mCmdEnableAll;
        private CmdGeneralAction mCmdDisableAll;
        private CmdGeneralAction mCmdIgnoreAll;

        private CmdGeneralAction mCmdEnableSelected;
        private CmdGeneralAction mCmdDisableSelected;
        private CmdGeneralAction mCmdIgnoreSelected;

        private Common.DevExpress.XtraGridMultiSelectEditService mMultiSelectEditService;
        private CmdGeneralAction mCmdSelectAll;
        private EventControlConfiguration mConfig;

        private IContainer components;
        private GridControl mGridControlEvents;
        private GridView mGridViewEvents;
        private GridColumn colEnabled;
        private GridColumn colName;
        private ContextMenuStrip mContextMenuStrip;
        private BindingSource mBindingSourceEvents;
        private RepositoryItemComboBox mInPlaceEditEnabled;

        #endregion

        #region public (Constructors and Methods)

        public EventFilterControl()
        {
            InitializeComponent();
        }

        #endregion

        #region public (IFilterControlView interface)

        public ControlType Type
        {
            get { return ( ControlType.ServiceEventControl ); }
        }

        public string DisplayText
        {
            get { return ( Strings.LFBStrings.TEXT_EVENT_FILTER ); }
        }

        public int ImageIndex
        {
            get { return 2; }
        }

        /// <summary>
        /// Adds commands only for the Edit group: the context menu gets the selection commands plus
        /// select-all, and the toolbar gets the all-rows commands. Returns false for any other
        /// group or menu type and leaves the list untouched.
        /// </summary>
        public bool GetCommands( List<IMenuCommand> commands, CommandMenuType menuType, CommandMenuGroup menuGroup )
        {
            if ( menuGroup == CommandMenuGroup.Edit )
            {
                switch ( menuType )
                {
                    case CommandMenuType.ContextMenu:
                        commands.Add( mCmdEnableSelected );
                        commands.Add( mCmdDisableSelected );
                        commands.Add( mCmdIgnoreSelected );
                        commands.Add( mCmdSelectAll );
                        break;

                    case CommandMenuType.ToolBarMenu:
                        commands.Add( mCmdEnableAll );
                        commands.Add( mCmdDisableAll );
                        commands.Add( mCmdIgnoreAll );                       
                        break;

                    default:
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns every row of the binding source in list order. An item that does not implement
        /// IConfiguredFilter is added as null rather than skipped.
        /// </summary>
        public List<IConfiguredFilter> GetItems()
        {
            List<IConfiguredFilter> items = new List<IConfiguredFilter>();
            foreach ( Object item in mBindingSourceEvents.List )
            {
                IConfiguredFilter tmpItem = item as IConfiguredFilter;
                items.Add( tmpItem );
            }
            return items;
        }

        public List<IConfiguredFilter> GetSelectedItems()
        {
           return Utils.GetSelectedOrFocusedGridRowItems( mGridViewEvents );
        }

        public void SetGroupIndex( int index )
        {
        }

        public int GetGroupIndex()
        {
            return 0;
        }

        /// <summary>
        /// Builds a comma-separated list of filter names. In pass-filter mode, rows that are
        /// Enabled or Ignored are listed; in any other mode, only Enabled rows are. For example,
        /// rows A Enabled, B Ignored and C Disabled give "A, B" in pass-filter mode and "A"
        /// otherwise. Items that are not LINEventFilter are skipped.
        /// </summary>
        public String GetOverviewText()
        {
            try
            {
                StringBuilder descriptions = new StringBuilder();
                foreach ( Object item in mBindingSourceEvents.List )
                {
                    LINEventFilter eventFilter = item as LINEventFilter;
                    if ( mFilterBlockComponent.ApplicationInterface.ComponentConfiguration.FilterMode == OperationMode.PassFilter )
                    {
                        if ( ( eventFilter != null ) && ( eventFilter.Enabled.Value == ActivationFlag.Enabled ) || 
                             ( eventFilter != null ) && ( eventFilter.Enabled.Value == ActivationFlag.Ignored )
                        )
                        {
                            descriptions.Append( eventFilter.Name );
                            descriptions.Append( ", " );
                        }
                    }
                    else if ( ( eventFilter != null ) && ( eventFilter.Enabled.Value == ActivationFlag.Enabled ) )
                    {
                        descriptions.Append( eventFilter.Name );
                        descriptions.Append( ", " );
                    }
                }
                // Skipped when nothing was appended, since shortening an empty builder by two
                // would throw. With names A and B the builder holds "A, B, ", which becomes "A,
                // B".
                if ( descriptions.Length > 0 )
                {
                    // Cut off trailing separator
                    descriptions.Length -= 2;
                }
                return descriptions.ToString();
            }
            catch ( Exception exception )
            {
                // The failure is shown in a message box and then rethrown unchanged to the caller.
                MessageBox.Show( exception.ToString() );
                throw;
            }
        }

        public void OnControlC()
        {

        }

        public void OnControlV()
        {

        }

        public void OnDelete()
        {

        }

        #endregion

        #region internal

        /// <summary>
        /// Events are subscribed first, so filters created or deleted later reach the grid. The
        /// combo items are set before the rows load, then the stored GroupIndex is applied and the
        /// commands are built. Each command delegate reads the selection or the row list at the
        /// moment it runs.
        /// </summary>
        internal void InitView( FilterBlockComponent filterBlockComponent )
        {
            mFilterBlockComponent = filterBlockComponent;
            mFilterBlockComponent.Model.OnNewEventFilterCreated += Model_OnNewEventFilterCreated;
            mFilterBlockComponent.OnConfigurationChanged += mComponent_OnConfigurationChanged;
            mFilterBlockComponent.Model.OnFilterDeleted += Model_OnFilterDeleted;

            // If the stored configuration is not an EventControlConfiguration, the as-cast gives
            // null and the GroupIndex read below throws.
            mConfig = mFilterBlockComponent.ComponentConfiguration.GetControlConfiguration( ControlType.ServiceEventControl ) as EventControlConfiguration;

            InitInPlaceEditors();
            ReadEventFilters();

            SetGroupIndex( mConfig.GroupIndex );

            mCmdEnableSelected = new CmdGeneralAction( Strings.LFBStrings.CMD_ACTIVATE, delegate { SetFilterEnabled( true, GetSelectedItems() ); } );
            mCmdDisableSelected = new CmdGeneralAction( Strings.LFBStrings.CMD_DEACTIVATE, delegate { SetFilterEnabled( false, GetSelectedItems() ); } );
            mCmdIgnoreSelected = new CmdGeneralAction( Strings.LFBStrings.CMD_IGNORE, delegate { IgnoreFilters( GetSelectedItems() ); } );

            mCmdEnableAll = new CmdGeneralAction( Strings.LFBStrings.CMD_ACTIVATE_ALL, delegate { SetFilterEnabled( true, GetItems() ); } );
            mCmdDisableAll = new CmdGeneralAction( Strings.LFBStrings.CMD_DEACTIVATE_ALL, delegate { SetFilterEnabled( false, GetItems() ); } );
            mMultiSelectEditService = new Common.DevExpress.XtraGridMultiSelectEditService( mGridViewEvents, new GridColumn[] { colEnabled } );
            mCmdIgnoreAll = new CmdGeneralAction( Strings.LFBStrings.CMD_IGNORE_ALL, delegate { IgnoreFilters( GetItems() ); } );
            mCmdSelectAll = new CmdGeneralAction( Strings.LFBStrings.CMD_SELECT_ALL, delegate { mGridViewEvents.SelectAll(); } );
        }

        /// <summary>
        /// Unhooks the three handlers, then disposes the seven commands. Only the handler removal
        /// is guarded, so this must follow a completed InitView.
        /// </summary>
        internal void DeInitView()
        {
            if ( mFilterBlockComponent != null )
            {
                mFilterBlockComponent.Model.OnNewEventFilterCreated -= Model_OnNewEventFilterCreated;
                mFilterBlockComponent.OnConfigurationChanged -= mComponent_OnConfigurationChanged;
                mFilterBlockComponent.Model.OnFilterDeleted -= Model_OnFilterDeleted;
            }
            mCmdEnableSelected.Dispose();
            mCmdDisableSelected.Dispose();
            mCmdIgnoreSelected.Dispose();
            mCmdEnableAll.Dispose();
            mCmdDisableAll.Dispose();
            mCmdIgnoreAll.Dispose();
            mCmdSelectAll.Dispose();
        }

        /// <summary>
        /// The foreach casts every item to IConfiguredLINEventFilter, so the list must hold only
        /// event filters. RefreshData redraws the grid, because the values changed outside the
        /// editor.
        /// </summary>
        private void IgnoreFilters( List<IConfiguredFilter> filters )
        {
            foreach ( IConfiguredLINEventFilter f in filters )
            {
                f.Enabled = new ActivationFlagPresenter( ActivationFlag.Ignored );
            }
            mGridViewEvents.RefreshData();
        }

        /// <summary>
        /// Sets Enabled or Disabled. OfType skips items of other kinds, and an empty list changes
        /// nothing but still refreshes the grid.
        /// </summary>
        private void SetFilterEnabled( bool enabled, List<IConfiguredFilter> filters )
        {
            foreach ( IConfiguredLINEventFilter f in filters.OfType<IConfiguredLINEventFilter>() )
            {
                f.Enabled = new ActivationFlagPresenter( enabled ? ActivationFlag.Enabled : ActivationFlag.Disabled );
            }
            mGridViewEvents.RefreshData();
        }

        #endregion

        #region private (Methodes)

        /// <summary>
        /// Clears the rows and adds only the model's filters that implement
        /// IConfiguredLINEventFilter, in model order.
        /// </summary>
        internal void ReadEventFilters()
        {
            mBindingSourceEvents.Clear();
            foreach ( IConfiguredLINFilter item in mFilterBlockComponent.Model.Filters )
            {
                IConfiguredLINEventFilter eventFilter = item as IConfiguredLINEventFilter;
                if ( eventFilter != null )
                {
                    mBindingSourceEvents.Add( item );
                }
            }
        }

        private void mComponent_OnConfigurationChanged( object sender, EventArgs e )
        {
        }
        
        /// <summary>
        /// Clearing first keeps repeated calls from duplicating the three activation states, which
        /// are listed in the order Ignored, Enabled, Disabled.
        /// </summary>
        internal void InitInPlaceEditors()
        {
            mInPlaceEditEnabled.Items.Clear();
            mInPlaceEditEnabled.Items.Add( new ActivationFlagPresenter( ActivationFlag.Ignored ) );
            mInPlaceEditEnabled.Items.Add( new ActivationFlagPresenter( ActivationFlag.Enabled ) );
            mInPlaceEditEnabled.Items.Add( new ActivationFlagPresenter( ActivationFlag.Disabled ) );
        }

        /// <summary>
        /// With the creation handler below, this keeps the rows in step with the model: a deleted
        /// filter is removed and a new event filter is appended.
        /// </summary>
        void Model_OnFilterDeleted( object sender, IConfiguredFilter data )
        {
            mBindingSourceEvents.Remove( data );
        }

        void Model_OnNewEventFilterCreated( object sender, IConfiguredLINEventFilter data )
        {
            mBindingSourceEvents.Add( data );
        }

        /// <summary>
        /// Commits the combo choice to the bound filter as soon as it changes, instead of when the
        /// editor closes.
        /// </summary>
        private void mInPlaceEditEnabled_SelectedIndexChanged( object sender, EventArgs e )
        {
            mGridViewEvents.PostEditor();
        }

        private void mContextMenuStrip_Opening( object sender, CancelEventArgs e )
        {
            Utils.InitializeContextMenuEdit( this, mContextMenuStrip, e );
        }

        /// <summary>
        /// Any row handle works here; the row comes back as null when it is not an
        /// IConfiguredLINEventFilter.
        /// </summary>
        private IConfiguredLINEventFilter GetSelectedItem( int focusedRowHandle )
        {
            return mGridViewEvents.GetRow( focusedRowHandle ) as IConfiguredLINEventFilter;
        }

        /// <summary>
        /// Only cells backed by an event filter get the shared custom drawing; other cells keep the
        /// default drawing.
        /// </summary>
        private void mGridViewEvents_CustomDrawCell( object sender, RowCellCustomDrawEventArgs e )
        {
            IConfiguredLINEventFilter currentFilter = GetSelectedItem( e.RowHandle );

            if ( currentFilter != null )
            {
                Drawing.DrawEventFilterCell( currentFilter, e );
            }
        }

        /// <summary>
        /// Commits the active cell editor's value and closes it, so callers reading the filters
        /// afterwards see the latest edit.
        /// </summary>
        public void PostEditors()
        {
            mGridViewEvents.PostEditor();
            mGridViewEvents.CloseEditor();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Removes the three handlers attached in InitializeComponent before the designer
        /// components are released.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                mContextMenuStrip.Opening -= mContextMenuStrip_Opening;
                mInPlaceEditEnabled.SelectedIndexChanged -= mInPlaceEditEnabled_SelectedIndexChanged;
                mGridViewEvents.CustomDrawCell -= mGridViewEvents_CustomDrawCell;
            }
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout: a grid bound to mBindingSourceEvents (item type
        /// IConfiguredLINEventFilter). It has an Enabled column edited through the combo and a
        /// read-only, unfocusable Name column. Multi-row selection is on; column moving, filtering
        /// and column menus are off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager( typeof( EventFilterControl ) );
            this.mGridControlEvents = new GridControl();
            this.mContextMenuStrip = new ContextMenuStrip( this.components );
            this.mBindingSourceEvents = new BindingSource( this.components );
            this.mGridViewEvents = new GridView();
            this.colEnabled = new GridColumn();
            this.mInPlaceEditEnabled = new RepositoryItemComboBox();
            this.colName = new GridColumn();
            ( (ISupportInitialize)( this.mGridControlEvents ) ).BeginInit();
            ( (ISupportInitialize)( this.mBindingSourceEvents ) ).BeginInit();
            ( (ISupportInitialize)( this.mGridViewEvents ) ).BeginInit();
            ( (ISupportInitialize)( this.mInPlaceEditEnabled ) ).BeginInit();
            this.SuspendLayout();
            // 
            // mGridControlEvents
            // 
            this.mGridControlEvents.ContextMenuStrip = this.mContextMenuStrip;
            this.mGridControlEvents.DataSource = this.mBindingSourceEvents;
            resources.ApplyResources( this.mGridControlEvents, "mGridControlEvents" );
            this.mGridControlEvents.MainView = this.mGridViewEvents;
            this.mGridControlEvents.Name = "mGridControlEvents";
            this.mGridControlEvents.RepositoryItems.AddRange( new RepositoryItem[] { this.mInPlaceEditEnabled } );
            this.mGridControlEvents.ViewCollection.AddRange( new BaseView[] { this.mGridViewEvents } );
            // 
            // mContextMenuStrip
            // 
            this.mContextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources( this.mContextMenuStrip, "mContextMenuStrip" );
            this.mContextMenuStrip.Opening += new CancelEventHandler( this.mContextMenuStrip_Opening );
            // 
            // mBindingSourceEvents
            // 
            this.mBindingSourceEvents.DataSource = typeof( IConfiguredLINEventFilter );
            // 
            // mGridViewEvents
            // 
            this.mGridViewEvents.Appearance.EvenRow.BackColor = ( (System.Drawing.Color)( resources.GetObject( "mGridViewEvents.Appearance.EvenRow.BackColor" ) ) );
            this.mGridViewEvents.Appearance.EvenRow.Options.UseBackColor = true;
            this.mGridViewEvents.Appearance.HideSelectionRow.BackColor = ( (System.Drawing.Color)( resources.GetObject( "mGridViewEvents.Appearance.HideSelectionRow.BackColor" ) ) );
            this.mGridViewEvents.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.mGridViewEvents.Appearance.HorzLine.BackColor = ( (System.Drawing.Color)( resources.GetObject( "mGridViewEvents.Appearance.HorzLine.BackColor" ) ) );
            this.mGridViewEvents.Appearance.HorzLine.Options.UseBackColor = true;
            this.mGridViewEvents.Appearance.VertLine.BackColor = ( (System.Drawing.Color)( resources.GetObject( "mGridViewEvents.Appearance.VertLine.BackColor" ) ) );
            this.mGridViewEvents.Appearance.VertLine.Options.UseBackColor = true;
            this.mGridViewEvents.Columns.AddRange( new GridColumn[] { this.colEnabled, this.colName } );
            this.mGridViewEvents.GridControl = this.mGridControlEvents;
            this.mGridViewEvents.Name = "mGridViewEvents";
            this.mGridViewEvents.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
            this.mGridViewEvents.OptionsBehavior.ImmediateUpdateRowPosition = false;
            this.mGridViewEvents.OptionsCustomization.AllowColumnMoving = false;
            this.mGridViewEvents.OptionsCustomization.AllowFilter = false;
            this.mGridViewEvents.OptionsCustomization.AllowQuickHideColumns = false;
            this.mGridViewEvents.OptionsMenu.EnableColumnMenu = false;
            this.mGridViewEvents.OptionsMenu.EnableFooterMenu = false;
            this.mGridViewEvents.OptionsMenu.EnableGroupPanelMenu = false;
            this.mGridViewEvents.OptionsSelection.MultiSelect = true;
            this.mGridViewEvents.OptionsView.EnableAppearanceEvenRow = true;
            this.mGridViewEvents.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.mGridViewEvents.OptionsView.ShowGroupPanel = false;
            this.mGridViewEvents.OptionsView.ShowIndicator = false;
            this.mGridViewEvents.PaintStyleName = "WindowsXP";
            this.mGridViewEvents.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this.mGridViewEvents.CustomDrawCell += new RowCellCustomDrawEventHandler( this.mGridViewEvents_CustomDrawCell );
            // 
            // colEnabled
            // 
            this.colEnabled.AppearanceCell.Options.UseTextOptions = true;
            this.colEnabled.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources( this.colEnabled, "colEnabled" );
            this.colEnabled.ColumnEdit = this.mInPlaceEditEnabled;
            this.colEnabled.FieldName = "Enabled";
            this.colEnabled.Name = "colEnabled";
            // 
            // mInPlaceEditEnabled
            // 
            resources.ApplyResources( this.mInPlaceEditEnabled, "mInPlaceEditEnabled" );
            this.mInPlaceEditEnabled.Buttons.AddRange( new EditorButton[] { new EditorButton( ( (ButtonPredefines)( resources.GetObject( "mInPlaceEditEnabled.Buttons" ) ) ) ) } );
            this.mInPlaceEditEnabled.Name = "mInPlaceEditEnabled";
            this.mInPlaceEditEnabled.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.mInPlaceEditEnabled.SelectedIndexChanged += new EventHandler( this.mInPlaceEditEnabled_SelectedIndexChanged );
            // 
            // colName
            // 
            resources.ApplyResources( this.colName, "colName" );
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.ReadOnly = true;
            // 
            // EventFilterControl
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this.mGridControlEvents );
            this.Name = "EventFilterControl";
            ( (ISupportInitialize)( this.mGridControlEvents ) ).EndInit();
            ( (ISupportInitialize)( this.mBindingSourceEvents ) ).EndInit();
            ( (ISupportInitialize)( this.mGridViewEvents ) ).EndInit();
            ( (ISupportInitialize)( this.mInPlaceEditEnabled ) ).EndInit();
            this.ResumeLayout( false );
        }

        #endregion
    }
}
