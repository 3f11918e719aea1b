/*
 * Turns lists of menu commands into WinForms tool strip items. Each command picks its own builder
 * through CreateMenuItemBuilder, and that builder creates the item. The item is a separator, a
 * plain clickable item, a checkable item, or a parent item whose children are built the same way
 * in turn. The two static entry points either append the built items to a drop-down button or
 * replace the whole contents of a context menu strip.
 */
namespace Vector.CANalyzer.LIN.FilterBlock
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Static helper class to support commands and menus
    /// </summary>
    internal static class MenuCommands
    {
        /// <summary>
        /// Existing drop-down items are kept, so calling this twice on the same button adds every
        /// command a second time.
        /// </summary>
        public static void CreateMenuItems(List<IMenuCommand> commands, ToolStripDropDownButton ownerMenu)
        {
            if (commands.Count == 0)
            {
                return;
            }

            IMenuItemBuilder builder;
            ToolStripItem item;
            foreach (IMenuCommand cmd in commands)
            {
                builder = cmd.CreateMenuItemBuilder();
                item = builder.CreateMenuItem();
                ownerMenu.DropDownItems.Add(item);
            }
        }

        public static void InitializeContextMenu(ContextMenuStrip strip, List<IMenuCommand> commands)
        {
            // Clearing first means each call replaces the menu with items carrying the commands'
            // current Name and Enabled values.
            strip.Items.Clear();

            IMenuItemBuilder builder;
            ToolStripItem item;
            foreach (IMenuCommand cmd in commands)
            {
                builder = cmd.CreateMenuItemBuilder();
                item = builder.CreateMenuItem();
                strip.Items.Add(item);
            }
        }

        public static IMenuCommand Separator
        {
            // A new separator command is returned on each read, so no instance is shared between
            // command lists.
            get { return new MenuSeparator(); }
        }
    }

    /// <summary>
    /// menu builder for separator menu item
    /// </summary>
    internal class MenuSeparatorBuilder : IMenuItemBuilder
    {
        public ToolStripItem CreateMenuItem()
        {
            return new ToolStripSeparator();
        }
    }

    /// <summary>
    /// an overloaded version to build menu items with no children.
    /// </summary>
    internal class MenuItemBuilder : IMenuItemBuilder
    {
        private IMenuCommand mCommand;

        public MenuItemBuilder(IMenuCommand cmd)
        {
            mCommand = cmd;
        }

        public ToolStripItem CreateMenuItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            // Clicks go straight to the command's Execute with the item as sender. Enabled is
            // copied once here, so a later change on the command shows only after the menu is
            // rebuilt.
            item.Click += new EventHandler(mCommand.Execute);
            item.Text = mCommand.Name;
            item.Enabled = mCommand.Enabled;
            return item;
        }
    }

    /// <summary>
    /// an overloaded version to build menu items with children.
    /// </summary>
    internal class DropDownMenuItemBuilder : IMenuItemBuilder
    {
        private IMenuCommand mCommand;

        private List<IMenuCommand> mDropDownCommands;

        public DropDownMenuItemBuilder(IMenuCommand cmd, List<IMenuCommand> dropDownCommands)
        {
            mCommand = cmd;
            mDropDownCommands = dropDownCommands;
        }

        public ToolStripItem CreateMenuItem()
        {
            // The parent gets no Click handler; only its children run commands.
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = mCommand.Name;
            item.Enabled = mCommand.Enabled;

            foreach (IMenuCommand childCmd in mDropDownCommands)
            {
                // Each child chooses its own builder (separator, check state, nested drop-down).
                IMenuItemBuilder childBuilder = childCmd.CreateMenuItemBuilder();
                item.DropDown.Items.Add(childBuilder.CreateMenuItem());
            }

            return item;
        }
    }

    /// <summary>
    /// an overloaded version to build menu items with check state.
    /// </summary>
    internal class CheckedMenuItemBuilder : IMenuItemBuilder
    {
        private IMenuCommand mCommand;
        private CheckState mState;

        public CheckedMenuItemBuilder(IMenuCommand cmd, CheckState state)
        {
            mCommand = cmd;
            mState = state;
        }

        public ToolStripItem CreateMenuItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            // The item flips its own check mark on each click. The command can read the new state
            // from the item passed to Execute as sender.
            item.CheckOnClick = true;
            item.CheckState = this.mState;
            item.Click += new EventHandler(mCommand.Execute);
            item.Text = mCommand.Name;
            item.Enabled = mCommand.Enabled;
            return item;
        }
    }

    /// <summary>
    /// Menu command for all kinds of separators.
    /// </summary>
    internal class MenuSeparator : IMenuCommand
    {
        public bool Enabled
        {
            // A separator is always disabled and nameless. Execute does nothing, since
            // MenuSeparatorBuilder attaches no click handler to the ToolStripSeparator.
            get { return false; }
        }

        public string Name
        {
            get { return ""; }
        }

        public IMenuItemBuilder CreateMenuItemBuilder()
        {
            return new MenuSeparatorBuilder();
        }

        public void Execute(object sender, EventArgs e) { }
    }
}
