/*
 * A menu command that runs a stored Action<object> when executed and has an enabled flag callers
 * can change.
 */
using System;
using Vector.CANalyzer;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// General command, which just invokes an Action Delegate
    /// </summary>
    internal class CmdGeneralAction : IMenuCommand, IDisposable
    {
        private Action<object> ActionDelegate;
        private string mName;
        private bool mEnabled;

        public CmdGeneralAction(string name, Action<object> actionDelegate)
        {
            ActionDelegate = actionDelegate;
            mName = name;
            mEnabled = true;
        }

        public string Name
        {
            get { return mName; }
        }

        public IMenuItemBuilder CreateMenuItemBuilder()
        {
            return new MenuItemBuilder(this);
        }

        public void Execute(object sender, EventArgs e)
        {
            // The delegate always receives null as its argument. After Dispose clears it, Execute
            // does nothing.
            if (ActionDelegate != null)
                ActionDelegate(null);
        }

        public bool Enabled
        {
            // Unlike the fixed commands, this flag can be changed; it starts as true.
            set { mEnabled = value; }
            get { return mEnabled; }
        }

        public void Dispose()
        {
            ActionDelegate = null;
        }
    }
}
