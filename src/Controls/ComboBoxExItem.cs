/*
 * A list entry for ComboBoxEx holding text, an optional icon and free data, which measures the
 * space it needs to draw.
 */
using System;
using System.Drawing;

namespace Vector.CANalyzer.LIN.FilterBlock.Controls
{
    public class ComboBoxExItem
    {
        private Image mIcon;
        private string mText;
        private object mTag;

        /// <summary>
        /// Get or sets the item's icon
        /// </summary>
        public Image Icon
        {
            get { return mIcon; }
            set
            {
                // The item owns its icon, so assigning a new one disposes the previous image.
                if (mIcon != null)
                    mIcon.Dispose();
                mIcon = value;
            }
        }

        /// <summary>
        /// Gets / Sets the item's text
        /// </summary>
        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }

        /// <summary>
        /// Additional item data
        /// </summary>
        public object Tag
        {
            get { return mTag; }
            set { mTag = value; }
        }


        /// <summary>
        /// Starts with empty text and no icon.
        /// </summary>
        public ComboBoxExItem()
            : this("")
        {
        } //ComboBoxExItem()

        public ComboBoxExItem(string text)
        {
            mText = text;
        } //ComboBoxExItem(string text)

        public ComboBoxExItem(string text, Image img)
        {
            mIcon = img;
            mText = text;
        } //ComboBoxExItem(string text, Image img)

        /// <summary>
        /// Returns the text, so the entry reads as its text wherever it is converted to a string.
        /// </summary>
        public override string ToString()
        {
            return mText;
        } //ToString()

        public SizeF MeasureSize(Graphics g, Font font)
        {
            SizeF result = g.MeasureString(mText, font);
            if (mIcon != null)
            {
                // With an icon, the height is the larger of text and icon and the widths add, plus
                // 2 pixels each way: text 40x13 with a 16x16 icon gives 58x18. Without an icon, no
                // padding is added.
                result.Height = Math.Max(result.Height, mIcon.Size.Height);
                result.Width = result.Width + mIcon.Size.Width; ;
                result.Width += 2;
                result.Height += 2;
            }
            return result;
        }//MeasureSize()
    }
} //Vector.CANalyzer.LIN.FilterBlock.Controls
