namespace Vector.CANalyzer.LIN.FilterBlock
{
    using System.Windows.Forms;

    /// <summary>
    /// User control to show all <see cref="IFilterControlView"/>s in a table, and navigate
    /// to them with hyperlinks
    /// </summary>
    public partial class OverviewControl
    {
        internal event ItemEventHandler OnItemClicked;

        internal delegate void ItemEventHandler(object sender, IFilterControlView e);

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mGridControl = new DevExpress.XtraGrid.GridControl();
            this.mControlItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mInPlaceEditLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mControlItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditLink)).BeginInit();
            this.SuspendLayout();
            // 
            // mGridControl
            // 
            this.mGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mGridControl.DataSource = this.mControlItemBindingSource;
            this.mGridControl.Location = new System.Drawing.Point(0, 19);
            this.mGridControl.MainView = this.mGridView;
            this.mGridControl.Name = "mGridControl";
            this.mGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.mInPlaceEditLink});
            this.mGridControl.Size = new System.Drawing.Size(501, 151);
            this.mGridControl.TabIndex = 0;
            this.mGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mGridView});
            // 
            // mControlItemBindingSource
            // 
            this.mControlItemBindingSource.DataSource = typeof(Vector.CANalyzer.LIN.FilterBlock.ControlItem);
            // 
            // mGridView
            // 
            this.mGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.White;
            this.mGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.mGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colText});
            this.mGridView.GridControl = this.mGridControl;
            this.mGridView.Name = "mGridView";
            this.mGridView.OptionsBehavior.ImmediateUpdateRowPosition = false;
            this.mGridView.OptionsCustomization.AllowColumnMoving = false;
            this.mGridView.OptionsCustomization.AllowFilter = false;
            this.mGridView.OptionsMenu.EnableColumnMenu = false;
            this.mGridView.OptionsMenu.EnableFooterMenu = false;
            this.mGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.mGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.mGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.mGridView.OptionsView.ShowColumnHeaders = false;
            this.mGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.mGridView.OptionsView.ShowGroupPanel = false;
            this.mGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.mGridView.OptionsView.ShowIndicator = false;
            this.mGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.mGridView.PaintStyleName = "WindowsXP";
            // 
            // colName
            // 
            this.colName.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))));
            this.colName.AppearanceCell.ForeColor = System.Drawing.Color.Blue;
            this.colName.AppearanceCell.Options.UseForeColor = true;
            this.colName.Caption = "Name";
            this.colName.ColumnEdit = this.mInPlaceEditLink;
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.FixedWidth = true;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 135;
            // 
            // mInPlaceEditLink
            // 
            this.mInPlaceEditLink.AutoHeight = false;
            this.mInPlaceEditLink.Name = "mInPlaceEditLink";
            this.mInPlaceEditLink.ReadOnly = true;
            this.mInPlaceEditLink.SingleClick = true;
            this.mInPlaceEditLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.mInPlaceEditLink_OpenLink);
            // 
            // colText
            // 
            this.colText.Caption = "Text";
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.OptionsColumn.AllowEdit = false;
            this.colText.OptionsColumn.ReadOnly = true;
            this.colText.Visible = true;
            this.colText.VisibleIndex = 1;
            this.colText.Width = 364;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Aktuelle konfigurierte Filter:";
            // 
            // OverviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mGridControl);
            this.Name = "OverviewControl";
            this.Size = new System.Drawing.Size(501, 173);
            ((System.ComponentModel.ISupportInitialize)(this.mGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mControlItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInPlaceEditLink)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Fields

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl mGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView mGridView;
        private BindingSource mControlItemBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colText;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit mInPlaceEditLink;
        private System.Windows.Forms.Label label1;
        

        #endregion Fields
    }
}
