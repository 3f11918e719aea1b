using System.Drawing;
using System.Windows.Forms;

namespace Vector.CANalyzer.LIN.FilterBlock.Controls
{
    /// <summary>
    /// Header line above a properties grid that shows the name of the selected filter.
    /// </summary>
    public class SelectedItemInfoControl : UserControl
    {
        private Label mLabel;

        public SelectedItemInfoControl()
        {
            mLabel = new Label();
            mLabel.Dock = DockStyle.Fill;
            mLabel.TextAlign = ContentAlignment.MiddleLeft;
            mLabel.AutoEllipsis = true;
            Controls.Add(mLabel);
        }

        /// <summary>
        /// Gets / Sets the shown name of the selected item
        /// </summary>
        public string DisplayText
        {
            get { return mLabel.Text; }
            set { mLabel.Text = value; }
        }
    }
}
