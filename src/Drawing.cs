/*
 * Paints cells of the filter grids by hand during the grid's RowCellCustomDraw event. The three
 * filter-cell drawers share one sequence. First they widen the bounds by a pixel and fill the
 * background if the cell is selected. Next they draw a focus frame if it is focused and pick the
 * text color through GetForeColor. Last, they draw either an icon plus indented text for the Name
 * column or plain text for other columns, or they leave the Enabled column to the grid by keeping
 * e.Handled false. DrawDisabledEditors marks the editor view info disabled before the text is
 * drawn, so the cell's editor looks disabled.
 */
using System;

using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.ViewInfo;
using System.Windows.Forms;
using System.Drawing;


namespace Vector.CANalyzer.LIN.FilterBlock
{
    using Vector.CANalyzer.DatabaseUtils;
    using Vector.CANalyzer.LIN.FilterBlock.Properties;
    using DevExpress.XtraEditors.Repository;
    using Vector.COMdbLib;

    /// <summary>
    /// Holds only static members. Each drawer casts e.Cell to GridCellInfo, so it may only be
    /// called with arguments for a grid cell of that type.
    /// </summary>
    class Drawing
    {
        private Drawing(){}//hide ctor
        
        /// <summary>
        /// Selection overrides the enabled flag. A selected cell that is not the focused cell gets
        /// WindowText. A selected focused cell gets HighlightText unless Focused is also set, in
        /// which case control falls through to the enabled test. Example: Selected|FocusedCell
        /// gives HighlightText, while Selected|FocusedCell|Focused with enabledItem false gives
        /// GrayText.
        /// </summary>
        static Color GetForeColor(bool enabledItem, GridRowCellState state)
        {
            Color foreColor;

            if ((state & GridRowCellState.Selected) == GridRowCellState.Selected)
            {
                if ((state & GridRowCellState.FocusedCell) == GridRowCellState.FocusedCell)
                {
                    // The two tests differ only in GridFocused, so together they return
                    // HighlightText whenever Focused is clear.
                    if (((state & GridRowCellState.Focused) != GridRowCellState.Focused && (state & GridRowCellState.GridFocused) == GridRowCellState.GridFocused) == true)
                        return SystemColors.HighlightText;
                    else
                        if (((state & GridRowCellState.Focused) != GridRowCellState.Focused && (state & GridRowCellState.GridFocused) != GridRowCellState.GridFocused) == true)
                            return SystemColors.HighlightText;
                }
                else
                    return SystemColors.WindowText;
            }

            // Reached for unselected cells and for the selected, focused case that fell through
            // above.
            if (enabledItem == false)
                foreColor = SystemColors.GrayText;
            else
                foreColor = SystemColors.WindowText;

            return foreColor;
        }
        
        /// <summary>
        /// An event filter counts as enabled for text coloring unless its activation flag is
        /// Ignored, so an Ignored filter's text is gray while unselected.
        /// </summary>
        internal static void DrawEventFilterCell( IConfiguredLINEventFilter evFilter, RowCellCustomDrawEventArgs e )
        {
            Rectangle rect = e.Bounds;
            // Extends the fill and focus frame one pixel past the cell on every side, so bounds
            // (10,5,120,18) become (9,4,122,20).
            rect.Inflate( 1, 1 );

            // use local copy to cache state
            GridRowCellState state = ((GridCellInfo)e.Cell).State;

            // draw background
            if ((state & GridRowCellState.Selected) == GridRowCellState.Selected)
                e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), rect);
            
            // draw rectangle for focued cell
            if ((state & GridRowCellState.Focused) == GridRowCellState.Focused)
                e.Cache.Paint.DrawFocusRectangle(e.Graphics, rect, e.Appearance.ForeColor, e.Appearance.BackColor);

            // determine font color
            Color foreColor = GetForeColor(evFilter.Enabled.Value != ActivationFlag.Ignored, state);

            // draw cell content
            if (e.Column.FieldName == "Name")
            {
                Point jointPoint = e.Bounds.Location;

                // The icon for the event type is drawn at the cell's top-left corner and disposed
                // right after.
                using (Image icon = LINEventFilter.GetIcon( evFilter.LINEventType ))
                    e.Graphics.DrawImage(icon, jointPoint);

                // The text box starts 20 pixels right of the cell edge, clear of the icon, and is
                // inset one pixel top and bottom, so bounds (10,5,120,18) give (30,6,100,16).
                Rectangle rectTemp = e.Bounds;
                rectTemp.Width -= 20;
                rectTemp.Height -= 2;
                rectTemp.X += 20;
                rectTemp.Y += 1;
                
                TextRenderer.DrawText(e.Graphics, e.DisplayText, e.Appearance.Font, rectTemp, foreColor, TextFormatFlags.EndEllipsis);
                // Marking the event handled stops the grid from painting its own content over this
                // drawing.
                e.Handled = true;
            }
            else if( e.Column.FieldName == "Enabled" )
            {
                // With Handled false the grid paints the Enabled column itself, after the
                // background and focus frame drawn above.
                e.Handled = false;
                return;
            }
            else
            {
                Rectangle rectTemp = e.Bounds;
                TextRenderer.DrawText(e.Graphics, e.DisplayText, e.Appearance.Font, rectTemp, foreColor, TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Differs from DrawEventFilterCell in two ways. Text is always colored as enabled, and
        /// Unconditional frames get no icon: their Name cell falls to the last branch and is drawn
        /// at the full, unindented bounds.
        /// </summary>
        internal static void DrawFrameFilterCell( IConfiguredFrameFilter frameFilter, RowCellCustomDrawEventArgs e )
        {
            Rectangle rect = e.Bounds;
            rect.Inflate( 1, 1 );

            // use local copy to cache state
            GridRowCellState state = ((GridCellInfo)e.Cell).State;

            // draw background
            if ((state & GridRowCellState.Selected) == GridRowCellState.Selected)
                e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), rect);

            // draw rectangle for focued cell
            if ((state & GridRowCellState.Focused) == GridRowCellState.Focused)
                e.Cache.Paint.DrawFocusRectangle(e.Graphics, rect, e.Appearance.ForeColor, e.Appearance.BackColor);

            // determine font color
            Color foreColor = GetForeColor(true, state);

            // draw cell content
            if (e.Column.FieldName == "Name" && frameFilter.FrameType != FrameType.Unconditional)
            {
                Point jointPoint = e.Bounds.Location;

                using (Image icon = FrameFilter.GetIcon(frameFilter.FrameType))
                    e.Graphics.DrawImage(icon, jointPoint);

                Rectangle rectTemp = e.Bounds;
                rectTemp.Width -= 20;
                rectTemp.Height -= 2;
                rectTemp.X += 20;
                rectTemp.Y += 1;
                TextRenderer.DrawText(e.Graphics, e.DisplayText, e.Appearance.Font, rectTemp, foreColor, TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
            else if (e.Column.FieldName == "Enabled")
            {
                e.Handled = false;
                return;
            }
            else
            {
                Rectangle rectTemp = e.Bounds;
                TextRenderer.DrawText(e.Graphics, e.DisplayText, e.Appearance.Font, rectTemp, foreColor, TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Variant for ECU rows whose look depends on DBConnectionExists. Without a connection the
        /// text turns gray, the editors are marked disabled and the Name icon becomes the
        /// no-database image.
        /// </summary>
        internal static void DrawECUFilterCell(IConfiguredECUFilter ecuFilter, RowCellCustomDrawEventArgs e)
        {
            Rectangle rect = e.Bounds;
            rect.Inflate(1, 1);

            // use local copy to cache state
            GridRowCellState state = ((GridCellInfo)e.Cell).State;

            // draw background
            if ((state & GridRowCellState.Selected) == GridRowCellState.Selected)
                e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), rect);

            // draw rectangle for focued cell
            if ((state & GridRowCellState.Focused) == GridRowCellState.Focused)
                e.Cache.Paint.DrawFocusRectangle(e.Graphics, rect, e.Appearance.ForeColor, e.Appearance.BackColor);

            // determine font color
            Color foreColor = GetForeColor(ecuFilter.DBConnectionExists, state);            
            // The view info is changed before any early return, so the Enabled column left to the
            // grid is marked disabled as well.
            if (ecuFilter.DBConnectionExists == false)
            {
                DrawDisabledEditors(e);
            }

            // draw cell content
            if (e.Column.FieldName == "Name")
            {
                Point jointPoint = e.Bounds.Location;

                Image icon = ecuFilter.DBConnectionExists ? LFBResources.nodeLIN : LFBResources.node_inactive_NoDatabase;

                    using (icon)
                        e.Graphics.DrawImage(icon, jointPoint);

                Rectangle rectTemp = e.Bounds;
                rectTemp.Width -= 20;
                rectTemp.Height -= 2;
                rectTemp.X += 20;
                rectTemp.Y += 1;
                TextRenderer.DrawText(e.Graphics, e.DisplayText, e.Appearance.Font, rectTemp, foreColor, TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
            else if (e.Column.FieldName == "Enabled")
            {
                e.Handled = false;
                return;
            }
            else
            {
                Rectangle rectTemp = e.Bounds;
                // Unlike the other drawers, plain text here is moved down one pixel without
                // reducing its height.
                rectTemp.Y += 1;
                TextRenderer.DrawText(e.Graphics, e.DisplayText, e.Appearance.Font, rectTemp, foreColor, TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Paints property rows. Columns other than DisplayName and Value keep their incoming
        /// e.Handled value and get no custom painting.
        /// </summary>
        internal static void DrawFilterPropertyCell(IFilterProperty prop, RowCellCustomDrawEventArgs e)
        {
            // only display text in the "DisplayName" and "Value" columns
            if (e.Column.FieldName == "DisplayName" || e.Column.FieldName == "Value")
            {
                if (prop.ReadOnly == true)
                {
                    // Read-only properties have their editors marked disabled before anything is
                    // drawn.
                    DrawDisabledEditors( e );
                }

                Rectangle rect = e.Bounds;
                rect.Inflate(1, 1);

                // use local copy to cache state
                GridRowCellState state = ((GridCellInfo)e.Cell).State;

                // draw background
                if ((state & GridRowCellState.Selected) == GridRowCellState.Selected)
                    e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), rect);

                // draw rectangle for focued cell
                if ((state & GridRowCellState.Focused) == GridRowCellState.Focused)
                    e.Cache.Paint.DrawFocusRectangle(e.Graphics, rect, e.Appearance.ForeColor, e.Appearance.BackColor);

                // determine font color
                Color foreColor = GetForeColor(!prop.ReadOnly && !String.IsNullOrEmpty(prop.Name), state);

                // draw cell content
                Rectangle rectTemp = e.Bounds;
                rectTemp.Y += 1;
                // Text is gray for read-only properties and for any property with an empty Name,
                // such as FilterPropertyEmptyText rows, unless selection sets the color in
                // GetForeColor.
                TextRenderer.DrawText(e.Graphics, e.DisplayText, e.Appearance.Font, rectTemp, foreColor, TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Marks the cell's editor disabled by changing the view info of the cell, which each
        /// branch casts to the class for the column's repository item type. Editors matching no
        /// branch are left as they are.
        /// </summary>
        internal static void DrawDisabledEditors(RowCellCustomDrawEventArgs e)
        {
            // handle editors
            // The combo box editor derives from the button editor, so it is excluded here and
            // shown disabled as a whole below.
            if ( e.Column.ColumnEdit is RepositoryItemButtonEdit && !( e.Column.ColumnEdit is RepositoryItemComboBox ) )
            {
                ButtonEditViewInfo buttonEditInfo = (ButtonEditViewInfo)((GridCellInfo)e.Cell).ViewInfo;
                // Only the first right-hand button is disabled, and a button editor with no right
                // buttons is left alone.
                if ( buttonEditInfo.RightButtons.Count > 0 )
                    buttonEditInfo.RightButtons[0].State = ObjectState.Disabled;
            }
            else if( e.Column.ColumnEdit is RepositoryItemTextEdit )
            {
                TextEditViewInfo textEditInfo = (TextEditViewInfo)((GridCellInfo)e.Cell).ViewInfo;
                textEditInfo.State = ObjectState.Disabled;
            }
            else if( e.Column.ColumnEdit is RepositoryItemComboBox )
            {
                ComboBoxViewInfo comboBoxInfo = (ComboBoxViewInfo)((GridCellInfo)e.Cell).ViewInfo;
                comboBoxInfo.State = ObjectState.Disabled;
            }
            else if( e.Column.ColumnEdit is RepositoryItemCheckEdit )
            {
                CheckEditViewInfo checkEditInfo = (CheckEditViewInfo)((GridCellInfo)e.Cell).ViewInfo;
                // The override flag is set before the overriding state, and the view info is then
                // recalculated with this Graphics so that it includes the changed state.
                checkEditInfo.AllowOverridedState = true;
                checkEditInfo.OverridedState = ObjectState.Disabled;
                checkEditInfo.CalcViewInfo( e.Graphics );
            }           
        }
    }
}
