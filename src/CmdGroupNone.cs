/*
 * A menu command that switches the owning filter view to group index 0 and shows itself as checked
 * while that index is active.
 */
using System;
using System.Windows.Forms;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using Vector.CANalyzer;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    internal class CmdGroupNone : IMenuCommand
    {
        private IFilterControlView mOwner;

        public CmdGroupNone(IFilterControlView owner)
        {
            mOwner = owner;
        }

        #region IMenuCommand member

        public string Name
        {
            get { return LFBStrings.CMD_GROUP_NONE; }
        }

        public IMenuItemBuilder CreateMenuItemBuilder()
        {
            // The check state is computed when the builder is created, so it reflects the view's
            // index at the moment the menu is built.
            return new CheckedMenuItemBuilder(this, mOwner.GetGroupIndex() == 0 ? CheckState.Checked : CheckState.Unchecked);
        }

        #endregion IMenuCommand member

        #region ICommand member

        public void Execute(object sender, EventArgs e)
        {
            // SetGroupIndex is skipped when index 0 is already set, so choosing the checked item
            // again leaves the view untouched.
            if (mOwner.GetGroupIndex() != 0)
            {
                mOwner.SetGroupIndex(0);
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
