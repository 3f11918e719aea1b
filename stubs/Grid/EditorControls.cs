// Stand-in for the commercial grid library: editor buttons, editor enums and editor event data.
using System;

namespace DevExpress.XtraEditors.Controls;

/// <summary>
/// This stub has only seven of the grid library's predefined button kinds. The library has others
/// as well, such as Plus, Minus, Search and Clear.
/// </summary>
public enum ButtonPredefines { Combo, Ellipsis, Glyph, DropDown, OK, Close, Delete }
public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }

public class EditorButton
{
    public EditorButton() : this(ButtonPredefines.Ellipsis) { }
    public EditorButton(ButtonPredefines kind) { Kind = kind; }
    public ButtonPredefines Kind { get; set; }
}

public class ButtonPressedEventArgs : EventArgs
{
    public ButtonPressedEventArgs(EditorButton button) { Button = button; }
    public EditorButton Button { get; }
}

public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

public class OpenLinkEventArgs : EventArgs
{
    public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
    public object EditValue { get; set; }
    public bool Handled { get; set; }
}

public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

public class InvalidValueExceptionEventArgs : EventArgs
{
    public InvalidValueExceptionEventArgs(string errorText, object value, Exception exception)
    {
        ErrorText = errorText;
        Value = value;
        Exception = exception;
    }

    public string ErrorText { get; set; }
    public object Value { get; }
    public Exception Exception { get; }
    public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;
}

public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
