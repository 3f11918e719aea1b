namespace Vector.CANalyzer.LIN.FilterBlock
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using Vector.CANalyzer.LIN.FilterBlock.Strings;

    /// <summary>
    /// User control to show all <see cref="IFilterControlView"/>s in a table, and navigate
    /// to them with hyperlinks
    /// </summary>
    public partial class OverviewControl : UserControl
    {
        /// <summary>
        /// Kept in step with the binding source: one entry per ControlItem row, used only to reject
        /// views that are already shown.
        /// </summary>
        private System.Collections.Generic.List<IFilterControlView> mViewSet;

        private string mText;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewControl"/> class.
        /// </summary>
        public OverviewControl()
        {
            this.InitializeComponent();
            this.mViewSet = new System.Collections.Generic.List<IFilterControlView>();
        }

        #endregion Constructor

        private ControlItem GetSelectedItem()
        {
            ControlItem item = mGridView.GetRow(mGridView.FocusedRowHandle) as ControlItem;
            return item;
        }

        private void mInPlaceEditLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // Marking the event handled stops the hyperlink editor from running its own default
            // action on the cell text; only OnItemClicked reacts to the click.
            e.Handled = true;
            if (OnItemClicked != null)
            {
                OnItemClicked(this, GetSelectedItem().ControlView);
            }
        }

        #region Methods

        /// <summary>
        /// Gets the desired height according to the number of items in the list.
        /// </summary>
        internal int GetDesiredHeight()
        {
            // The result does not depend on the row count. It is 115 pixels at 96 DPI, scaled by
            // the vertical DPI and rounded up: at 120 DPI the factor is 1.25, 115 * 1.25 = 143.75,
            // so 144.
            using (Graphics g = CreateGraphics())
            {
                double Faktor = g.DpiY / 96.0;
                return (int)Math.Ceiling(115 * Faktor);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.mViewSet.Clear();
                // Rows are disposed while still in the binding source and cleared only afterwards,
                // because removing items inside the foreach would break the enumeration. Disposing
                // a row drops its view reference but does not dispose the view.
                foreach (ControlItem item in this.mControlItemBindingSource)
                {
                    item.Dispose();
                }

                this.mControlItemBindingSource.Clear();
            }

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the passed control view to the overview
        /// </summary>
        /// <param name="viewControl"></param>
        internal void AddControlView(IFilterControlView viewControl)
        {
            // List.Contains uses Equals, so adding the same view again adds no second row.
            if (!this.mViewSet.Contains(viewControl))
            {
                this.mViewSet.Add(viewControl);
                this.mControlItemBindingSource.Add(new ControlItem(viewControl));
            }
        }

        /// <summary>
        /// Registers the filter component.
        /// </summary>
        /// <param name="component">The component.</param>
        internal void RegisterFilterComponent(FilterBlockComponent component)
        {
            // Every handler attached here must be detached through UnRegisterFilterComponent with
            // the same component. Otherwise the component's events keep this control reachable.
            component.OnConfigurationChanged += this.component_OnConfigurationChanged;

            ILINFilterBlock ApplicationInterface = component.ApplicationInterface;
            ApplicationInterface.Configuration.OnFilterSettingsChanged +=
                new ComponentConfiguration.FilterSettingsChanged(this.componentConfiguration_OnFilterSettingsChanged);
 
            // registration of all events that lead to a possibly changed view
            component.Model.OnNewFrameFilterCreated += new FilterModel.NewFrameFilterHandler(this.UniversalHandler);
            component.Model.OnNewECUFilterCreated += new FilterModel.NewECUFilterHandler(this.UniversalHandler);
            component.Model.OnNewEventFilterCreated += new FilterModel.NewEventFilterHandler(this.UniversalHandler);
            component.Model.OnFilterDeleted += new FilterModel.DeleteFilterHandler(this.UniversalHandler);
            component.Model.OnFilterPropertyChanged += new FilterModel.FilterPropertyChangedHandler(this.UniversalHandler);
            component.Model.OnFrameFilterOverrideUpdate += new FilterModel.FrameFilterOverrideHandler(this.UniversalHandler);

            // The label shows the mode at registration time; later mode changes arrive through
            // componentConfiguration_OnFilterSettingsChanged.
            this.mText = ApplicationInterface.Configuration.FilterMode == OperationMode.PassFilter ?
                    LFBStrings.TEXT_OVERVIEW_ITEMS_PASSED : LFBStrings.TEXT_OVERVIEW_ITEMS_BLOCKED;
            this.label1.Text = this.mText;
        }

        /// <summary>
        /// Unregisters the filter component.
        /// </summary>
        /// <param name="component">The component.</param>
        internal void UnRegisterFilterComponent(FilterBlockComponent component)
        {
            component.OnConfigurationChanged -= this.component_OnConfigurationChanged;

            ILINFilterBlock ApplicationInterface = component.ApplicationInterface;
            ApplicationInterface.Configuration.OnFilterSettingsChanged -=
                new ComponentConfiguration.FilterSettingsChanged(this.componentConfiguration_OnFilterSettingsChanged);

            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            component.Model.OnNewFrameFilterCreated -= new FilterModel.NewFrameFilterHandler(this.UniversalHandler);
            component.Model.OnNewECUFilterCreated -= new FilterModel.NewECUFilterHandler(this.UniversalHandler);
            component.Model.OnNewEventFilterCreated -= new FilterModel.NewEventFilterHandler(this.UniversalHandler);
            component.Model.OnFilterDeleted -= new FilterModel.DeleteFilterHandler(this.UniversalHandler);
            component.Model.OnFilterPropertyChanged -= new FilterModel.FilterPropertyChangedHandler(this.UniversalHandler);
            component.Model.OnFrameFilterOverrideUpdate -= new FilterModel.FrameFilterOverrideHandler(this.UniversalHandler);
        }

        /// <summary>
        /// Universal handler for some filter events that are of no interest except they
        /// lead to changed values for the view. So just refresh the grid data.
        /// </summary>
        private void UniversalHandler(object sender, System.Collections.Generic.List<IConfiguredLINFrame> data)
        {
            // Rows read Name and Text from their view on every access, so a refresh is enough to
            // show current values; no row is rebuilt.
            this.mGridView.RefreshData();
        }

        /// <summary>
        /// Universal handler for some filter events that are of no interest except they
        /// lead to changed values for the view. So just refresh the grid data.
        /// </summary>
        private void UniversalHandler(object sender, IConfiguredFilter data)
        {
            this.mGridView.RefreshData();
        }

        /// <summary>
        /// Universal handler for some filter events that are of no interest except they
        /// lead to changed values for the view. So just refresh the grid data.
        /// </summary>
        private void UniversalHandler(object sender, IConfiguredLINFilter data, string property)
        {
            this.mGridView.RefreshData();
        }

        /// <summary>
        /// If configuration changes refresh grid.
        /// </summary>
        private void component_OnConfigurationChanged(object sender, System.EventArgs e)
        {
            this.mGridView.RefreshData();
        }

        /// <summary>
        /// If filter mode is changed refresh grid.
        /// </summary>
        private void componentConfiguration_OnFilterSettingsChanged(object sender, OperationMode mode)
        {
            this.mText = mode == OperationMode.PassFilter ?
                    LFBStrings.TEXT_OVERVIEW_ITEMS_PASSED : LFBStrings.TEXT_OVERVIEW_ITEMS_BLOCKED;
            this.label1.Text = this.mText;
            // The grid is refreshed as well as the label, so every row re-reads its overview text
            // after the mode change.
            this.mGridView.RefreshData();
        }


        #endregion Methods
    }
}
