/*
 * A combo box that draws its own ComboBoxExItem entries, each an optional icon followed by text.
 * It can size its drop-down and width to fit the largest entry. Measuring, drawing and resizing
 * all rely on GetMaxItemSize, which measures every item, so all rows share one size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Vector.CANalyzer.LIN.FilterBlock.Controls
{
    public class ComboBoxEx : ComboBox
    {
        public ComboBoxEx()
           : base()
        {
            // OwnerDrawVariable makes Windows Forms call OnMeasureItem and OnDrawItem below.
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        internal void AdjustSizeToItems()
        {
            if (this.Items.Count > 0)
            {
                SizeF s = GetMaxItemSize();
                // The cast applies before the multiplication. A tallest item of 15.2 gives
                // ceil(16.2) = 17, and with 3 items the drop-down is 51 pixels high.
                this.DropDownHeight = (int)Math.Ceiling(s.Height + 1) * this.Items.Count;
                using (Graphics g = this.CreateGraphics())
                {
                    // Scales a 17-pixel allowance from 96 DPI. At 144 DPI the factor is 1.5, so an
                    // 80-pixel widest item gives a width of ceil(80 + 25.5) = 106.
                    double dpiScale = g.DpiX / 96f;
                    this.Width = (int)Math.Ceiling(s.Width + (17 * dpiScale));
                }//using
            }//if
        }//AdjustSize

        internal SizeF GetMaxItemSize(Graphics g)
        {
            // Starting at 1x1 gives an empty list a nonzero size. Every entry in Items must be a
            // ComboBoxExItem, or the cast throws.
            SizeF result = new SizeF(1, 1);
            SizeF size;

            foreach (ComboBoxExItem item in Items)
            {
                size = item.MeasureSize(g, Font);
                result.Height = Math.Max(size.Height, result.Height);
                result.Width = Math.Max(size.Width, result.Width);
            } //foreach
            return result;
        } //GetMaxItemSize()

        internal SizeF GetMaxItemSize()
        {
            using (Graphics g = this.CreateGraphics())
            {
                return GetMaxItemSize(g);
            } //using
        } //GetMaxItemSize()

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            // Every row gets the largest item's size, so all rows have the same height.
            SizeF s = GetMaxItemSize(e.Graphics);
            e.ItemHeight = (int)Math.Ceiling(s.Height);
            e.ItemWidth = (int)Math.Ceiling(s.Width);
        }

        protected override void OnDrawItem(DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();
            // Windows Forms passes an index of -1 when there is no item to draw.
            if (ea.Index < 0)
                return;

            ComboBoxExItem item;
            Rectangle r = ea.Bounds;
            using (SolidBrush brush = new SolidBrush(ea.ForeColor))
            {
                item = (ComboBoxExItem)Items[ea.Index];
                if (item.Icon != null)
                {
                    Size iconSize = item.Icon.Size;
                    ea.Graphics.DrawImage(item.Icon, r.Left, r.Top);
                    // The text starts right of the icon, and both are aligned to the row's top.
                    ea.Graphics.DrawString(item.Text, ea.Font, brush, r.Left + iconSize.Width, r.Top);
                }
                else
                {
                    ea.Graphics.DrawString(item.Text, ea.Font, brush, r.Left, r.Top);
                }
            }//using
            base.OnDrawItem(ea);
        } //OnDrawItem()
    } //class ComboBoxEx : ComboBox
} //Vector.CANalyzer.LIN.FilterBlock.Controls
