using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Vector.CANalyzer.LIN.FilterBlock.Controls
{
    /// <summary>
    /// Wrapper for the ComboBoxEx.cs class
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip
                                        | ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToolStripComboBoxEx : ToolStripControlHost
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ToolStripComboBoxEx()
            : base(new ComboBoxEx())
        { 
        }

        /// <summary>
        /// Get the ComboBoxEx.cs control
        /// </summary>
        public ComboBoxEx ComboBoxExControl
        {
            // Returns null if the hosted control is not a ComboBoxEx.
            get { return this.Control as ComboBoxEx; }
        }
    }
}
