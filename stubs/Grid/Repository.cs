// Stand-in for the commercial grid library: the in-place editors (repository items) and the
// event data of custom cell drawing.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraEditors.Repository;

/// <summary>
/// Describes an in-place editor: the grid asks it for the WinForms control to put over a cell,
/// moves values in and out of that control and raises the item's events with the control as
/// sender.
/// </summary>
public class RepositoryItem : Component, ISupportInitialize
{
    public string Name { get; set; }
    public bool ReadOnly { get; set; }
    public bool AutoHeight { get; set; } = true;

    public event EventHandler Enter;
    public event CancelEventHandler Validating;

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }

    internal void RaiseEnter(object editor) => Enter?.Invoke(editor, EventArgs.Empty);
    internal void RaiseValidating(object editor, CancelEventArgs e) => Validating?.Invoke(editor, e);

    internal virtual Control CreateEditor() => new TextEdit();
    internal virtual void SetEditValue(Control editor, object value) { editor.Text = value?.ToString() ?? ""; }
    internal virtual object GetEditValue(Control editor) => editor.Text;
    internal virtual void Hook(Control editor, Action<Action> run) { }
    internal virtual BaseEditViewInfo CreateViewInfo() => new TextEditViewInfo();
}

public class RepositoryItemTextEdit : RepositoryItem { }

public class RepositoryItemButtonEdit : RepositoryItemTextEdit
{
    public RangeCollection<EditorButton> Buttons { get; } = new();
    public TextEditStyles TextEditStyle { get; set; }

    public event ButtonPressedEventHandler ButtonClick;

    internal void RaiseButtonClick(object editor, ButtonPressedEventArgs e) => ButtonClick?.Invoke(editor, e);

    internal override Control CreateEditor() => new ButtonEdit(this) { ReadOnly = TextEditStyle != TextEditStyles.Standard };

    internal override void Hook(Control editor, Action<Action> run) { ((ButtonEdit)editor).Run = run; }
    internal override BaseEditViewInfo CreateViewInfo() => new ButtonEditViewInfo(Buttons);
}

public class RepositoryItemComboBox : RepositoryItemButtonEdit
{
    public RangeCollection<object> Items { get; } = new();

    public event EventHandler SelectedIndexChanged;

    internal override Control CreateEditor()
    {
        // Always a drop-down list, whatever TextEditStyle says, so the box never takes typed text;
        // in the library the Standard style lets the user type into a combo box.
        var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        box.Items.AddRange(Items.ToArray());
        return box;
    }

    /// <summary>Selects the item that is the value, equals it or shows the same text.</summary>
    internal override void SetEditValue(Control editor, object value)
    {
        var box = (ComboBox)editor;
        IList items = box.Items;
        int index = -1;
        for (int i = 0; i < items.Count && index < 0; i++)
            if (Equals(items[i], value)) index = i;
        for (int i = 0; i < items.Count && index < 0 && value != null; i++)
            if (items[i]?.ToString() == value.ToString()) index = i;
        box.SelectedIndex = index;
    }

    internal override object GetEditValue(Control editor) => ((ComboBox)editor).SelectedItem;

    internal override void Hook(Control editor, Action<Action> run)
    {
        ((ComboBox)editor).SelectedIndexChanged += (s, e) => run(() => SelectedIndexChanged?.Invoke(editor, e));
    }

    internal override BaseEditViewInfo CreateViewInfo() => new ComboBoxViewInfo(Buttons.DefaultIfEmpty(new EditorButton(ButtonPredefines.Combo)));
}

public class RepositoryItemCheckEdit : RepositoryItem
{
    public event EventHandler CheckedChanged;

    internal override Control CreateEditor() => new CheckBox { CheckAlign = ContentAlignment.MiddleCenter };
    /// <summary>
    /// Only a bool true checks the box; the library's ValueChecked and ValueUnchecked, which map
    /// other values to the checked and unchecked states, have no counterpart here.
    /// </summary>
    internal override void SetEditValue(Control editor, object value) { ((CheckBox)editor).Checked = value is bool b && b; }
    internal override object GetEditValue(Control editor) => ((CheckBox)editor).Checked;

    internal override void Hook(Control editor, Action<Action> run)
    {
        ((CheckBox)editor).CheckedChanged += (s, e) => run(() => CheckedChanged?.Invoke(editor, e));
    }

    internal override BaseEditViewInfo CreateViewInfo() => new CheckEditViewInfo();
}

public class RepositoryItemHyperLinkEdit : RepositoryItem
{
    /// <summary>
    /// Stored only: the LinkLabel opens the link on every single click, whereas in the library this
    /// property decides whether one click is enough.
    /// </summary>
    public bool SingleClick { get; set; }

    public event OpenLinkEventHandler OpenLink;

    internal override Control CreateEditor() => new LinkLabel { AutoEllipsis = true };

    internal override void Hook(Control editor, Action<Action> run)
    {
        ((LinkLabel)editor).LinkClicked += (s, e) => run(() => PerformOpenLink(editor));
    }

    internal void PerformOpenLink(Control editor) => OpenLink?.Invoke(editor, new OpenLinkEventArgs(editor.Text));
}

/// <summary>Event data of the grid's CustomDrawCell; Handled true means the handler painted the cell.</summary>
public class RowCellCustomDrawEventArgs : EventArgs
{
    internal RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance,
        int rowHandle, GridColumn column, object cellValue, string displayText, object cell)
    {
        Cache = cache;
        Bounds = bounds;
        Appearance = appearance;
        RowHandle = rowHandle;
        Column = column;
        CellValue = cellValue;
        DisplayText = displayText;
        Cell = cell;
    }

    public GraphicsCache Cache { get; }
    public Graphics Graphics => Cache.Graphics;
    public Rectangle Bounds { get; }
    public AppearanceObject Appearance { get; }
    public int RowHandle { get; }
    public GridColumn Column { get; }
    public object CellValue { get; }
    public string DisplayText { get; set; }
    public object Cell { get; }
    public bool Handled { get; set; }
}
