// Stand-in for the commercial grid library: shared helpers (collections, appearance, tool tips)
// and enums, written from the project's call sites.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils;

/// <summary>
/// This stub lacks the library's MouseDownFocused mode.
/// </summary>
public enum EditorShowMode { Default, MouseDown, MouseUp, Click }
public enum HorzAlignment { Default, Near, Center, Far }
public enum DefaultBoolean { True, False, Default }
public enum FormatType { None, Numeric, DateTime, Custom }

/// <summary>A collection with AddRange; Changed runs after every change.</summary>
public class RangeCollection<T> : Collection<T>
{
    internal Action Changed;

    public void AddRange(T[] items)
    {
        foreach (T item in items) Items.Add(item);
        Changed?.Invoke();
    }

    protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
    protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
    protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
}

public class FormatInfo
{
    public FormatType FormatType { get; set; }
}

public class AppearanceOptions
{
    public bool UseBackColor { get; set; }
    public bool UseForeColor { get; set; }
    public bool UseFont { get; set; }
    public bool UseTextOptions { get; set; }
}

public class TextOptions
{
    public HorzAlignment HAlignment { get; set; }
}

public class AppearanceObject
{
    public Color BackColor { get; set; }
    public Color ForeColor { get; set; }
    public Font Font { get; set; }
    public AppearanceOptions Options { get; } = new();
    public TextOptions TextOptions { get; } = new();

    public Brush GetBackBrush(Drawing.GraphicsCache cache) => cache.GetSolidBrush(BackColor);
}

public class ToolTipControlInfo
{
    public ToolTipControlInfo(object obj, string text)
    {
        Object = obj;
        Text = text;
    }

    public object Object { get; }
    public string Text { get; set; }
}

public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
{
    public ToolTipControlInfo Info { get; set; }
    public Control SelectedControl { get; internal set; }
    public Point ControlMousePosition { get; internal set; }
}

public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

/// <summary>
/// Asks its handlers for the tool tip of the point under the mouse and shows the answer in a
/// WinForms ToolTip.
/// </summary>
public class ToolTipController : Component
{
    private ToolTip mTip;
    private object mKey;

    public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

    /// <summary>Raises GetActiveObjectInfo for a point of the control and returns the answer.</summary>
    public ToolTipControlInfo CalcToolTipInfo(Control control, Point position)
    {
        var e = new ToolTipControllerGetActiveObjectInfoEventArgs { SelectedControl = control, ControlMousePosition = position };
        GetActiveObjectInfo?.Invoke(this, e);
        return e.Info;
    }

    internal void OnMouseMove(Control control, Control surface, Point position)
    {
        ToolTipControlInfo info = CalcToolTipInfo(control, position);
        object key = info == null ? null : info.Object ?? info.Text;
        if (Equals(key, mKey)) return;
        mKey = key;
        if (mTip == null) mTip = new ToolTip();
        // A plain WinForms ToolTip with its default delays shows the text here, where the library
        // draws its own tool tip window with its own delay settings.
        mTip.SetToolTip(surface, info?.Text);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) mTip?.Dispose();
        mTip = null;
        base.Dispose(disposing);
    }
}
