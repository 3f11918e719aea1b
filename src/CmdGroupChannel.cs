/*
 * A menu command that switches the owning filter view to group index 1 and shows itself as checked
 * while that index is active.
 */
using System;
using System.Windows.Forms;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using Vector.CANalyzer;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    internal class CmdGroupChannel : IMenuCommand
    {
        private IFilterControlView mOwner;

        public CmdGroupChannel(IFilterControlView owner)
        {
            mOwner = owner;
        }

        #region IMenuCommand member

        public string Name
        {
            get { return LFBStrings.CMD_GROUP_CHANNEL; }
        }

        public IMenuItemBuilder CreateMenuItemBuilder()
        {
            // The check state is computed when the builder is created, so it reflects the view's
            // index at the moment the menu is built.
            return new CheckedMenuItemBuilder(this, mOwner.GetGroupIndex() == 1 ? CheckState.Checked : CheckState.Unchecked);
        }

        #endregion IMenuCommand member

        #region ICommand member

        public void Execute(object sender, EventArgs e)
        {
            // SetGroupIndex is skipped when index 1 is already set, so choosing the checked item
            // again leaves the view untouched.
            if (mOwner.GetGroupIndex() != 1)
            {
                mOwner.SetGroupIndex(1);
            }
        }

        #endregion ICommand member

        #region IStateHandler member

        public bool Enabled
        {
            get { return true; }
        }

        #endregion IStateHandler member
    }
}
