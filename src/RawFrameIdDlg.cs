/*
 * Dialog that asks for a LIN channel and a raw frame ID, starting either from defaults or from an
 * existing frame filter. The channel list runs from 1 to the number of LIN channels the
 * application reports. The ID box is validated when it is left and again on OK. Values outside
 * 0..63, typed in hex or decimal depending on the application's display option, are refused with
 * an error icon. Valid ones are stored and rewritten in that format, and callers read Channel and
 * LINFrameId after the dialog closes.
 */
namespace Vector.CANalyzer.LIN.FilterBlock {
    using System;
    using System.Windows.Forms;
    using Vector.CANalyzer.LIN.FilterBlock.Strings;

    /// <summary>
    /// Dialog class for Raw Frame IDs.
    /// </summary>
    public partial class RawFrameIdDlg : Form {
        /// <summary>
        /// Stays 0 until OK is clicked, when it is parsed from the combo box text.
        /// </summary>
        private uint mChannel = 0;
        public uint Channel {
            get {
                return mChannel;
            }
        }

        private uint mLINFrameId;
        public uint LINFrameId {
            get {
                return mLINFrameId;
            }

            set {
                mLINFrameId = value;
            }
        }

        private FilterBlockComponent mComponent;

        // for displaying the error symbol for invalid input in MessageTextBox
        private ErrorProvider mErrProvider = new ErrorProvider();

        internal RawFrameIdDlg(FilterBlockComponent component)
        {
            InitializeComponent();

            // error provider 
            mErrProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            mErrProvider.SetIconAlignment(mTextLINFrameID, ErrorIconAlignment.MiddleLeft);

            // handle
            mComponent = component;

            // fill channel combo box from configured buses
            for (int i = 1; i <= mComponent.ApplicationInterface.Application.Configuration.GetChannels(Vector.CANalyzer.BusType.bustypeLIN); i++)
            {
                // Channel numbers are one-based: two LIN channels give the items "1" and "2". Zero
                // channels leave the box empty, and Channel then stays 0.
                mComboBoxChannel.Items.Add(i.ToString());
            }

            // select first if available
            if (mComboBoxChannel.Items.Count > 0)
            {
                mComboBoxChannel.SelectedIndex = 0;
            }

            // default values (channel already default by design)
            mLINFrameId = 0x000;
            // The field and the text start out matching, so pressing OK without editing yields ID
            // 0.
            mTextLINFrameID.Text = "0";
        }

        internal RawFrameIdDlg(FilterBlockComponent component, IConfiguredFrameFilter frame)
        {
            InitializeComponent();

            // error provider 
            mErrProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            mErrProvider.SetIconAlignment(mTextLINFrameID, ErrorIconAlignment.MiddleLeft);

            // handle
            mComponent = component;

            // fill channel combo box from configured buses
            for (int i = 1; i <= mComponent.ApplicationInterface.Application.Configuration.GetChannels(Vector.CANalyzer.BusType.bustypeLIN); i++)
            {
                mComboBoxChannel.Items.Add(i.ToString());
            }

            // select first if available
            if (mComboBoxChannel.Items.Count > 0)
            {
                // Setting Text on a drop-down list selects the item with the same text, so the
                // frame's channel is preselected when it is in the list.
                mComboBoxChannel.Text = frame.Channel.ToString();
            }

            // default values
            mLINFrameId = frame.LINFrameID;
            mTextLINFrameID.Text = frame.LINFrameIDString;
        }

        private void mButtonOK_Click(object sender, EventArgs e) {
            // ValidateChildren runs the ID validation again. On failure, setting DialogResult to
            // None overrides the button's OK result and keeps the dialog open.
            if (!this.ValidateChildren()) {
                MessageBox.Show(this, LFBStrings.TEXT_MSG_SEE_ERROR_SYMBOL, LFBStrings.TEXT_FORM_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.None;
            }
            // This runs even after a failed validation. TryParse leaves 0 in mChannel when the
            // text is not a number.
            uint.TryParse(mComboBoxChannel.Text, out this.mChannel);
        }

        private void TextBox_Validated(object sender, EventArgs e) {
            // Setting an empty message hides the error icon once the input passes.
            mErrProvider.SetError(sender as Control, "");
        }

        private void mTextLINFrameID_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            bool IsHex = mComponent.ApplicationInterface.Application.Options.HexadecimalNumberDisplay;
            int val = Helper.GetHexDecNumberFromText(mTextLINFrameID.Text, IsHex);

            // The accepted range is 0 to 63, the six-bit LIN frame ID range, in either display
            // mode. A negative result from the helper is refused as well.
            if (val < 0 || val >= 64)
            {
                // Cancel makes ValidateChildren in the OK handler return false. With the form's
                // AutoValidate setting, focus may still leave the box.
                e.Cancel = true;
                string ErrorText = LFBStrings.TEXT_MSG_INVALID_LINID;

                if (IsHex)
                {
                    // Formatting 63 with X produces the message suffix [0..0x3F].
                    ErrorText += string.Format(" [0..0x{0:X}]", 63);
                }
                else
                {
                    ErrorText += string.Format(" [0..{0:D}]", 63);
                }

                mErrProvider.SetError(mTextLINFrameID, ErrorText);
            }
            else
            {
                LINFrameId = (uint)val;
                // Rewriting the text puts it in the current number format, so the box shows
                // exactly the ID that was stored.
                mTextLINFrameID.Text = Helper.GetHexDecNumberAsText(LINFrameId, IsHex);
            }
        }
    }
}
