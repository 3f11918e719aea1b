// Stand-in for the commercial grid library: paint state and the graphics cache of cell drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing;

public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

public class GraphicsPaint
{
    public void DrawFocusRectangle(Graphics g, Rectangle r, Color foreColor, Color backColor) =>
        ControlPaint.DrawFocusRectangle(g, r, foreColor, backColor);
}

/// <summary>Graphics of one paint call plus the brushes made for it (freed by Dispose).</summary>
public class GraphicsCache : IDisposable
{
    private readonly List<IDisposable> mOwned = new();

    public GraphicsCache(Graphics g) { Graphics = g; }

    public Graphics Graphics { get; }
    public GraphicsPaint Paint { get; } = new();

    public Brush GetSolidBrush(Color color)
    {
        var brush = new SolidBrush(color);
        mOwned.Add(brush);
        return brush;
    }

    public void Dispose()
    {
        foreach (IDisposable d in mOwned) d.Dispose();
        mOwned.Clear();
    }
}
