/*
 * Exercises how the filter block reacts to notifications from its host and to its own on/off
 * button. Each test builds a Block, changes host state such as measurement, display options, the
 * database, the configuration or the LIN channels, raises the matching event, and then reads the
 * block's controls or configuration to see the change arrive. Controls are reached by their field
 * names, so renaming a field breaks these tests. The on/off tests check that the hook's Activated
 * flag, the stored FilterEnabled and the toolbar button stay in step in both directions.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Vector.CANalyzer.LIN.FilterBlock;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using Xunit;

namespace LinFilterBlock.Tests
{
    /// <summary>The host's notifications, raised by the host stand-in, and the block's on/off state.</summary>
    public class HostEventTests
    {
        private static ToolStripButton OnOff(Block block)
        {
            return Block.Get<ToolStripButton>(block.Main, "mLFBEnableDisableBtn");
        }

        private static GridView Frames(Block block)
        {
            return Block.GridViewOf(Block.Get<FrameFilterControl>(block.Main, "mFrameFilterControl"), "mGridControlFrames");
        }

        private static FrameFilter AddFrame(Block block, uint id, uint channel)
        {
            // Assumes new filters are appended, so the last FrameFilter is the one just created.
            block.Model.CreateRawFrameFilter(id, channel);
            return block.Model.Filters.OfType<FrameFilter>().Last();
        }

        [Fact]
        public void MeasurementLocksTheOnOffButtonUntilItEnds()
        {
            using (Block block = new Block())
            {
                // The status can't change during measurement, so starting it must disable the
                // button. Activated is switched off first, so after Stop the button is enabled
                // again but unchecked.
                Assert.False(block.Hook.BlockStatusChangeableDuringMeasurement);
                block.Hook.Activated = false;
                block.Host.Measurement.Start();
                Assert.False(OnOff(block).Enabled);
                block.Host.Measurement.Stop();
                Assert.True(OnOff(block).Enabled);
                Assert.False(OnOff(block).Checked);
            }
        }

        [Fact]
        public void HexDisplayOptionShowsFrameIdsInHex()
        {
            using (Block block = new Block())
            {
                AddFrame(block, 60, 1);
                GridView view = Frames(block);
                // Decimal is the default display, so 60 shows as 60 until the option is set, and
                // the grid updates right away.
                Assert.Equal("60", view.GetRowCellValue(0, view.Columns["LINFrameIDString"]));
                block.Host.Options.HexadecimalNumberDisplay = true;
                Assert.Equal("0x3C", view.GetRowCellValue(0, view.Columns["LINFrameIDString"]));
            }
        }

        [Fact]
        public void DatabaseRenameReachesTheFrameFilter()
        {
            using (Block block = new Block())
            {
                AddFrame(block, 0x10, 1);
                // The frame with id 0x10 in the first file's first network is renamed, and the
                // database-changed event is raised. The grid's Name column must then show the new
                // name.
                block.Host.Database.Files[0].Networks[0].Frames.First(f => f.ID == 0x10).Name = "BodyCommand";
                block.Host.Database.RaiseDatabaseChanged();
                GridView view = Frames(block);
                Assert.Equal("BodyCommand", view.GetRowCellValue(0, view.Columns["Name"]));
            }
        }

        [Fact]
        public void ConfigurationOpenedSelectsTheSavedTab()
        {
            using (Block block = new Block())
            {
                // The saved tab index is applied when the configuration-opened event is raised,
                // which selects the third tab.
                block.Component.ComponentConfiguration.VisibleTab = 2;
                block.Host.Configuration.RaiseConfigurationOpened();
                Assert.Equal(2, Block.Get<TabControl>(block.Main, "mTabControl").SelectedIndex);
            }
        }

        [Fact]
        public void ChannelListsFollowTheConfiguredLinChannels()
        {
            using (Block block = new Block())
            {
                FrameFilterControl frames = Block.Get<FrameFilterControl>(block.Main, "mFrameFilterControl");
                ECUFilterControl ecus = Block.Get<ECUFilterControl>(block.Main, "mECUFilterControl");
                // Three LIN channels, one name repeated, still give three entries numbered 1 to 3
                // as strings, in both the frame and the ECU channel editors.
                block.Host.Configuration.SetLINChannels("BodyLIN", "SeatLIN", "BodyLIN");
                Assert.Equal(new object[] { "1", "2", "3" }, Block.Get<DevExpress.XtraEditors.Repository.RepositoryItemComboBox>(frames, "mInPlaceEditChannel").Items.Cast<object>());
                Assert.Equal(3, Block.Get<DevExpress.XtraEditors.Repository.RepositoryItemComboBox>(ecus, "mInPlaceEditChannel").Items.Count);
            }
        }

        [Fact]
        public void CommitPendingActionsPostsTheOpenEditor()
        {
            using (Block block = new Block())
            {
                FrameFilter frame = AddFrame(block, 60, 1);
                GridView view = Frames(block);
                // Clicking opens the cell editor, and the typed text stays in it. Raising
                // commit-pending-actions must post that text, so the filter's id changes from 60
                // to 5.
                view.ClickCell(0, view.Columns["LINFrameIDString"]);
                ((DevExpress.XtraEditors.TextEdit)view.ActiveEditor).Text = "5";
                block.Host.Configuration.RaiseCommitPendingActions();
                Assert.Equal(5u, frame.LINFrameID);
            }
        }

        [Fact]
        public void HookDeactivationSwitchesTheBlockOff()
        {
            using (Block block = new Block())
            {
                block.Hook.Activated = false;
                Assert.False(block.Hook.BlockEnabled);
                Assert.False(block.Component.ComponentConfiguration.FilterEnabled);
                // Switching the hook off clears both the block's enabled state and the stored
                // FilterEnabled, and the tooltip switches to the off text.
                Assert.Equal(LFBStrings.TEXT_TOOLBAR_TOGGLE_BUTTON_OFF, OnOff(block).ToolTipText);
                // The button follows too, so one click switches the block on again.
                OnOff(block).PerformClick();
                Assert.True(block.Hook.Activated);
            }
        }

        [Fact]
        public void OnOffButtonSwitchesTheHook()
        {
            using (Block block = new Block())
            {
                // Each click toggles the hook, and BlockEnabled follows Activated on both clicks.
                OnOff(block).PerformClick();
                Assert.False(block.Hook.Activated);
                Assert.False(block.Hook.BlockEnabled);
                OnOff(block).PerformClick();
                Assert.True(block.Hook.Activated);
                Assert.True(block.Hook.BlockEnabled);
            }
        }

        [Fact]
        public void HelpRequestsReachTheHost()
        {
            using (Block block = new Block())
            {
                // HelpRequested on the proxy reports that it handled the request and passes help
                // id 32110 to the host.
                Assert.True(block.Proxy.HelpRequested());
                Assert.Equal(32110u, block.Host.LastHelpId);
                foreach (string part in new[] { "mTabControl", "mToolStrip", "mOverviewControl" })
                {
                    // ShowHelp(0) is called before each part's request, so 32110 afterwards comes
                    // from that part's OnHelpRequested and not from an earlier request.
                    block.Host.ShowHelp(0);
                    Block.Call(Block.Get<Control>(block.Main, part), "OnHelpRequested", new HelpEventArgs(Point.Empty));
                    Assert.Equal(32110u, block.Host.LastHelpId);
                }
            }
        }
    }
}
