// Stand-in for the commercial grid library: in-place editing and cell painting of the grid view.
// The editor of a cell is a WinForms control that its repository item makes, put over the cell.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid;

public partial class GridView
{
    /// <summary>
    /// Selected rows get these fixed colours. PaintCell reads only the EvenRow and HideSelectionRow
    /// appearances, while the grid library also applies the view's FocusedRow and SelectedRow
    /// appearances and its skin.
    /// </summary>
    private static readonly Color SelectedBack = Color.FromArgb(204, 232, 255);
    private static readonly Color InactiveSelectedBack = Color.FromArgb(228, 228, 228);
    private readonly RepositoryItemTextEdit mDefaultText = new();
    private readonly RepositoryItemCheckEdit mDefaultCheck = new();
    private readonly List<Control> mDead = new();
    private Control mEditor;
    private RepositoryItem mEditItem;
    private GridColumn mEditColumn;
    private object mEditRow, mEditOld;
    private ErrorProvider mErrors;
    private int mEventDepth;
    private bool mPosting;

    /// <summary>The control of the open cell editor (TextEdit, ButtonEdit, ComboBox, CheckBox or LinkLabel), or null.</summary>
    public Control ActiveEditor => mEditor;

    /// <summary>The error shown for the value that the open editor could not post, or null.</summary>
    public string EditorErrorText { get; private set; }

    /// <summary>Opens the editor of the focused cell, as a click or F2 would.</summary>
    public void ShowEditor() => ShowEditorCore();

    private RepositoryItem ChooseEditor(int h, GridColumn column, object value, bool forEditing)
    {
        var e = new CustomRowCellEditEventArgs { RowHandle = h, Column = column, RepositoryItem = column.ColumnEdit };
        CustomRowCellEdit?.Invoke(this, e);
        if (forEditing) CustomRowCellEditForEditing?.Invoke(this, e);
        // Without an item from the column or the events, this stub gives a bool a check editor and
        // any other value a text editor. The grid library chooses by type, for example a date
        // editor for DateTime.
        return e.RepositoryItem ?? (value is bool ? (RepositoryItem)mDefaultCheck : mDefaultText);
    }

    private bool ShowEditorCore()
    {
        Flush();
        int h = mFocused;
        GridColumn column = mFocusedColumn;
        if (!IsValid(h) || !mShown.Contains(column)) return false;
        if (mEditor != null && mEditColumn == column && ReferenceEquals(mEditRow, GetRow(h))) return true;
        if (!TryCloseEditor()) return false;
        OptionsColumn options = column.OptionsColumn;
        // In this stub a ReadOnly column opens no editor unless it uses a hyperlink item. In the
        // grid library a ReadOnly column still opens its editor, only without letting the value
        // change.
        if (!options.AllowEdit || !options.AllowFocus || (options.ReadOnly && !(column.ColumnEdit is RepositoryItemHyperLinkEdit))) return false;
        var cancel = new CancelEventArgs();
        ShowingEditor?.Invoke(this, cancel);
        if (cancel.Cancel) return false;

        object value = GetRowCellValue(h, column);
        RepositoryItem item = ChooseEditor(h, column, value, true);
        Control editor = item.CreateEditor();
        item.SetEditValue(editor, value);
        mEditor = editor;
        mEditItem = item;
        mEditColumn = column;
        mEditRow = GetRow(h);
        mEditOld = item.GetEditValue(editor);
        item.Hook(editor, RunEditorEvent);
        editor.Enter += (s, e) => RunEditorEvent(() => item.RaiseEnter(editor));
        ((editor as TextEdit)?.MaskBox ?? editor).KeyDown += (s, e) => RunEditorEvent(() => OnEditorKey(editor, e));
        if (editor is TextEdit && !(editor is ButtonEdit))
            editor.Leave += (s, e) => RunEditorEvent(() => { if (editor == mEditor && !mPosting) TryCloseEditor(); });

        MakeRowVisible(h, false);
        editor.BackColor = SystemColors.Window;
        Dgv.Controls.Add(editor);
        PlaceEditor();
        editor.BringToFront();
        if (Dgv.ContainsFocus) editor.Focus();
        if (!editor.ContainsFocus) RunEditorEvent(() => item.RaiseEnter(editor));
        return true;
    }

    /// <summary>A click opens the focused cell's editor; a check box toggles, a single-click link opens.</summary>
    private void OpenByMouse(int h, GridColumn column)
    {
        if (column == null || column != mFocusedColumn || h != mFocused || !ShowEditorCore()) return;
        Control editor = mEditor;
        if (editor is CheckBox box) box.Checked = !box.Checked;
        else if (mEditItem is RepositoryItemHyperLinkEdit link && link.SingleClick) RunEditorEvent(() => link.PerformOpenLink(editor));
    }

    internal void PlaceEditor()
    {
        if (mEditor == null) return;
        int c = mShown.IndexOf(mEditColumn), h = IndexOfRow(mEditRow);
        Rectangle r = c >= 0 && h >= 0 && h < Dgv.RowCount ? Dgv.GetCellDisplayRectangle(c, h, false) : Rectangle.Empty;
        if (r.Width <= 1 || r.Height <= 1) r = new Rectangle(0, 0, c >= 0 ? Dgv.Columns[c].Width : 100, Dgv.RowTemplate.Height);
        mEditor.Bounds = new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1);
    }

    private void OnEditorKey(Control editor, KeyEventArgs e)
    {
        if (editor != mEditor || (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)) return;
        e.Handled = true;
        if (e.KeyCode == Keys.Enter) TryCloseEditor();
        else HideEditor();
        if (mEditor == null && Dgv.CanFocus) Dgv.Focus();
    }

    /// <summary>Editing started through the DataGridView (F2, typing, BeginEdit): our editor opens instead of its own.</summary>
    internal void OnDgvBeginEdit(DataGridViewCellCancelEventArgs e)
    {
        e.Cancel = true;
        if (mSync || !IsValid(e.RowIndex)) return;
        SetFocusedRowCore(e.RowIndex, false);
        if (IsFocusable(ColumnAt(e.ColumnIndex))) SetFocusedColumnCore(ColumnAt(e.ColumnIndex), false);
        ShowEditorCore();
    }

    /// <summary>
    /// Writes the editor's value, if changed, to the row object's property (in a multi-edit
    /// column, to every other selected row too). A cancelled Validating or a throwing setter
    /// raises InvalidValueException and keeps the editor open. False: the value was not written.
    /// </summary>
    public bool PostEditor()
    {
        if (mEditor == null || mPosting) return true;
        Control editor = mEditor;
        RepositoryItem item = mEditItem;
        GridColumn column = mEditColumn;
        object row = mEditRow, value = item.GetEditValue(editor);
        if (Equals(value, mEditOld)) return true;
        mPosting = true;
        try
        {
            var cancel = new CancelEventArgs();
            RunEditorEvent(() => item.RaiseValidating(editor, cancel));
            if (cancel.Cancel) return OnInvalidValue(null, value);
            List<object> others = mMultiEdit.Contains(column) && OptionsSelection.MultiSelect
                ? mSelected.Select(GetRow).Where(r => r != null && !ReferenceEquals(r, row)).ToList() : new List<object>();
            try
            {
                SetValue(row, column, value);
            }
            catch (Exception ex)
            {
                return OnInvalidValue(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex, value);
            }
            if (editor == mEditor)
            {
                mEditOld = value;
                ShowError(null);
            }
            foreach (object other in others)
            {
                try
                {
                    SetValue(other, column, value);
                }
                catch (Exception)
                {
                    // a row that refuses the value keeps its own
                }
            }
            foreach (object r in others.Append(row)) RefreshRow(IndexOfRow(r));
            return true;
        }
        finally
        {
            mPosting = false;
        }
    }

    private bool OnInvalidValue(Exception exception, object value)
    {
        var e = new InvalidValueExceptionEventArgs(exception?.Message ?? "Invalid value", value, exception);
        InvalidValueException?.Invoke(this, e);
        if (e.ExceptionMode == ExceptionMode.ThrowException)
        {
            if (exception != null) ExceptionDispatchInfo.Capture(exception).Throw();
            throw new ArgumentException(e.ErrorText);
        }
        if (e.ExceptionMode == ExceptionMode.Ignore) HideEditor();
        if (e.ExceptionMode == ExceptionMode.DisplayError) ShowError(e.ErrorText);
        return false;
    }

    private void ShowError(string text)
    {
        EditorErrorText = text;
        if (mEditor == null || (text == null && mErrors == null)) return;
        if (mErrors == null) mErrors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        mErrors.SetError(mEditor, text ?? "");
    }

    /// <summary>Posts the editor's value and closes the editor; an invalid value keeps it open.</summary>
    public void CloseEditor() => TryCloseEditor();

    private bool TryCloseEditor()
    {
        if (mEditor != null && !PostEditor() && mEditor != null) return false;
        HideEditor();
        return true;
    }

    /// <summary>Closes the editor without posting its value.</summary>
    public void HideEditor()
    {
        Control editor = mEditor;
        if (editor == null) return;
        bool focused = editor.ContainsFocus;
        ShowError(null);
        mEditor = null;
        mEditItem = null;
        mEditColumn = null;
        mEditRow = mEditOld = null;
        editor.Parent?.Controls.Remove(editor);
        mDead.Add(editor);
        Flush();
        if (focused && Dgv != null && Dgv.CanFocus) Dgv.Focus();
    }

    /// <summary>Runs code raised by an editor; an editor closed meanwhile is disposed only afterwards.</summary>
    private void RunEditorEvent(Action action)
    {
        mEventDepth++;
        try
        {
            action();
        }
        finally
        {
            if (--mEventDepth == 0 && mDead.Count > 0 && Dgv != null && Dgv.IsHandleCreated) Dgv.BeginInvoke(new Action(Flush));
        }
    }

    private void Flush()
    {
        if (mEventDepth > 0) return;
        Control[] dead = mDead.ToArray();
        mDead.Clear();
        foreach (Control c in dead) c.Dispose();
    }

    private GridRowCellState CellState(int h, GridColumn column)
    {
        GridRowCellState s = GridRowCellState.Default;
        if (h == mFocused) s |= column == mFocusedColumn ? GridRowCellState.Focused | GridRowCellState.FocusedCell : GridRowCellState.Focused;
        if (IsRowSelected(h) && (OptionsSelection.MultiSelect || OptionsSelection.EnableAppearanceFocusedRow)) s |= GridRowCellState.Selected;
        if (Dgv.ContainsFocus) s |= GridRowCellState.GridFocused;
        return s;
    }

    /// <summary>Paints a data cell: RowCellStyle, then CustomDrawCell, then (unless handled) the default look.</summary>
    internal void PaintCell(DataGridViewCellPaintingEventArgs e)
    {
        if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= mShown.Count || !IsValid(e.RowIndex)) return;
        int h = e.RowIndex;
        GridColumn column = mShown[e.ColumnIndex];
        GridRowCellState state = CellState(h, column);
        bool selected = (state & GridRowCellState.Selected) != 0, gridFocused = (state & GridRowCellState.GridFocused) != 0;
        AppearanceObject even = Appearance.EvenRow, hide = Appearance.HideSelectionRow, cell = column.AppearanceCell;
        Color rowBack = h % 2 == 1 && OptionsView.EnableAppearanceEvenRow && even.Options.UseBackColor ? even.BackColor : SystemColors.Window;
        var appearance = new AppearanceObject
        {
            BackColor = !selected ? rowBack : gridFocused ? SelectedBack : hide.Options.UseBackColor ? hide.BackColor : InactiveSelectedBack,
            ForeColor = selected && !gridFocused && hide.Options.UseForeColor ? hide.ForeColor : cell.Options.UseForeColor ? cell.ForeColor : SystemColors.WindowText,
            Font = cell.Font ?? Dgv.Font,
        };
        appearance.TextOptions.HAlignment = cell.TextOptions.HAlignment;
        RowCellStyle?.Invoke(this, new RowCellStyleEventArgs { RowHandle = h, Column = column, Appearance = appearance });

        using (var back = new SolidBrush(rowBack)) e.Graphics.FillRectangle(back, e.CellBounds);
        e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
        Rectangle cb = e.CellBounds;
        object value = SafeValue(GetRow(h), column);
        RepositoryItem item = ChooseEditor(h, column, value, false);
        BaseEditViewInfo info = item.CreateViewInfo();
        using (var cache = new GraphicsCache(e.Graphics))
        {
            var args = new RowCellCustomDrawEventArgs(cache, new Rectangle(cb.X + 1, cb.Y + 1, Math.Max(0, cb.Width - 2), Math.Max(0, cb.Height - 2)),
                appearance, h, column, value, DisplayText(value), new GridCellInfo { RowHandle = h, Column = column, State = state, ViewInfo = info });
            CustomDrawCell?.Invoke(this, args);
            if (!args.Handled) DrawCell(args, item, info, state);
        }
        e.Handled = true;
    }

    /// <summary>The grid's own look of a cell: check box, or text with the editor's button; Disabled view infos look disabled.</summary>
    private void DrawCell(RowCellCustomDrawEventArgs a, RepositoryItem item, BaseEditViewInfo info, GridRowCellState state)
    {
        Graphics g = a.Graphics;
        Rectangle r = a.Bounds, text = r;
        var buttons = info as ButtonEditViewInfo;
        bool disabled = info.State == ObjectState.Disabled || (buttons != null && buttons.RightButtons.Any(b => b.State == ObjectState.Disabled));
        if ((state & GridRowCellState.Selected) != 0) g.FillRectangle(a.Appearance.GetBackBrush(a.Cache), Rectangle.Inflate(r, 1, 1));
        if (item is RepositoryItemCheckEdit)
        {
            ButtonState check = (a.CellValue is bool on && on ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat;
            ControlPaint.DrawCheckBox(g, new Rectangle(r.X + (r.Width - 13) / 2, r.Y + (r.Height - 13) / 2, 13, 13), disabled ? check | ButtonState.Inactive : check);
            return;
        }
        // Buttons show here only in the focused cell or with ShowAlways. Unlike the grid library,
        // ShowForFocusedRow does not extend them to the rest of the focused row, and
        // ShowOnlyInEditor does not hide them.
        if (buttons != null && buttons.RightButtons.Count > 0 && r.Width > 32 && (a.Column.ShowButtonMode == ShowButtonModeEnum.ShowAlways
            || ShowButtonMode == ShowButtonModeEnum.ShowAlways || (state & GridRowCellState.FocusedCell) != 0))
        {
            var button = new Rectangle(r.Right - 16, r.Y, 16, r.Height);
            text.Width -= 16;
            // Any button kind other than combo is drawn here as an ellipsis button, while the grid
            // library draws each predefined kind with its own glyph.
            if (info is ComboBoxViewInfo) ControlPaint.DrawComboButton(g, button, disabled ? ButtonState.Inactive : ButtonState.Normal);
            else
            {
                ControlPaint.DrawButton(g, button, disabled ? ButtonState.Inactive : ButtonState.Normal);
                TextRenderer.DrawText(g, "...", a.Appearance.Font, button, SystemColors.ControlText);
            }
        }
        HorzAlignment align = a.Appearance.TextOptions.HAlignment;
        TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix
            | (align == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : align == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
        TextRenderer.DrawText(g, a.DisplayText, a.Appearance.Font, text, disabled ? SystemColors.GrayText : a.Appearance.ForeColor, flags);
    }

}
