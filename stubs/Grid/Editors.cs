// Stand-in for the commercial grid library: the text editors that are put over a grid cell.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

/// <summary>The text editor over a cell: a borderless TextBox (MaskBox) in a container.</summary>
public class TextEdit : UserControl
{
    public TextEdit()
    {
        MaskBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
        Controls.Add(MaskBox);
    }

    public TextBox MaskBox { get; }

    [Browsable(true)]
    public override string Text { get => MaskBox.Text; set => MaskBox.Text = value; }

    public bool ReadOnly { get => MaskBox.ReadOnly; set => MaskBox.ReadOnly = value; }
}

/// <summary>A text editor with buttons at its right; a button click raises the item's ButtonClick.</summary>
public class ButtonEdit : TextEdit
{
    // small enough that the text shows on a button of a row's height
    private static readonly Font ButtonFont = new Font(FontFamily.GenericSansSerif, 6f);
    private readonly RepositoryItemButtonEdit mItem;
    internal Action<Action> Run = a => a();

    internal ButtonEdit(RepositoryItemButtonEdit item)
    {
        mItem = item;
        foreach (EditorButton b in item.Buttons.DefaultIfEmpty(new EditorButton()))
        {
            bool combo = b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown;
            var button = new Button { Dock = DockStyle.Right, Width = 20, Text = combo ? "v" : "...", TabStop = false, BackColor = SystemColors.Control, Font = ButtonFont };
            button.Click += (s, e) => PerformClick(b);
            Controls.Add(button);
        }
    }

    public void PerformClick(EditorButton button) => Run(() => mItem.RaiseButtonClick(this, new ButtonPressedEventArgs(button)));
}
