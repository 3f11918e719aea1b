namespace Vector.CANalyzer.LIN.FilterBlock {
    partial class RawFrameIdDlg {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RawFrameIdDlg));
            this.mLabelLINFrameID = new System.Windows.Forms.Label();
            this.mTextLINFrameID = new System.Windows.Forms.TextBox();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mButtonOK = new System.Windows.Forms.Button();
            this.mComboBoxChannel = new System.Windows.Forms.ComboBox();
            this.mLabelChannel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mLabelLINFrameID
            // 
            resources.ApplyResources(this.mLabelLINFrameID, "mLabelLINFrameID");
            this.mLabelLINFrameID.Name = "mLabelLINFrameID";
            // 
            // mTextLINFrameID
            // 
            resources.ApplyResources(this.mTextLINFrameID, "mTextLINFrameID");
            this.mTextLINFrameID.Name = "mTextLINFrameID";
            this.mTextLINFrameID.Validated += new System.EventHandler(this.TextBox_Validated);
            this.mTextLINFrameID.Validating += new System.ComponentModel.CancelEventHandler(this.mTextLINFrameID_Validating);
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.mButtonCancel, "mButtonCancel");
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            // 
            // mButtonOK
            // 
            this.mButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.mButtonOK, "mButtonOK");
            this.mButtonOK.Name = "mButtonOK";
            this.mButtonOK.UseVisualStyleBackColor = true;
            this.mButtonOK.Click += new System.EventHandler(this.mButtonOK_Click);
            // 
            // mComboBoxChannel
            // 
            this.mComboBoxChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mComboBoxChannel.FormattingEnabled = true;
            resources.ApplyResources(this.mComboBoxChannel, "mComboBoxChannel");
            this.mComboBoxChannel.Name = "mComboBoxChannel";
            // 
            // mLabelChannel
            // 
            resources.ApplyResources(this.mLabelChannel, "mLabelChannel");
            this.mLabelChannel.Name = "mLabelChannel";
            // 
            // RawFrameIdDlg
            // 
            this.AcceptButton = this.mButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CancelButton = this.mButtonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.mLabelLINFrameID);
            this.Controls.Add(this.mTextLINFrameID);
            this.Controls.Add(this.mButtonCancel);
            this.Controls.Add(this.mButtonOK);
            this.Controls.Add(this.mComboBoxChannel);
            this.Controls.Add(this.mLabelChannel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RawFrameIdDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label mLabelLINFrameID;
        private System.Windows.Forms.TextBox mTextLINFrameID;
        private System.Windows.Forms.Button mButtonCancel;
        private System.Windows.Forms.Button mButtonOK;
        private System.Windows.Forms.ComboBox mComboBoxChannel;
        private System.Windows.Forms.Label mLabelChannel;
    }
}
