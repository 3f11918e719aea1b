// Stand-in for the commercial grid library: the paint state (view info) of a cell's editor.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.ViewInfo;

/// <summary>Paint state of a cell's editor; the grid's own painter honours Disabled.</summary>
public class BaseEditViewInfo
{
    public ObjectState State { get; set; }
}

public class TextEditViewInfo : BaseEditViewInfo { }

public class EditorButtonObjectInfo
{
    public EditorButtonObjectInfo(EditorButton button) { Button = button; }
    public EditorButton Button { get; }
    public ObjectState State { get; set; }
}

public class ButtonEditViewInfo : TextEditViewInfo
{
    internal ButtonEditViewInfo(IEnumerable<EditorButton> buttons)
    {
        RightButtons = buttons.Select(b => new EditorButtonObjectInfo(b)).ToList();
    }

    public List<EditorButtonObjectInfo> RightButtons { get; }
}

public class ComboBoxViewInfo : ButtonEditViewInfo
{
    internal ComboBoxViewInfo(IEnumerable<EditorButton> buttons) : base(buttons) { }
}

public class CheckEditViewInfo : BaseEditViewInfo
{
    public bool AllowOverridedState { get; set; }
    public ObjectState OverridedState { get; set; }

    public void CalcViewInfo(Graphics g) { if (AllowOverridedState) State = OverridedState; }
}
