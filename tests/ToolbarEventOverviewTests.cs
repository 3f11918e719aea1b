/*
 * Drives the block's toolbar, menus, event grid and overview panel, and checks the effect on the
 * configuration, on the events registered with the hook and on the overview text. The rule running
 * through the tests: in pass mode Ignored and Enabled events are registered and Disabled ones are
 * not, while in block mode only Enabled events are registered. SelectTab calls
 * Application.DoEvents after switching so that queued UI work runs before the test goes on. The
 * overview grid has one row per tab, in the order frames, ECUs, events.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.LIN.FilterBlock;
using Vector.CANalyzer.LIN.FilterBlock.Controls;
using Xunit;

namespace LinFilterBlock.Tests
{
    public class ToolbarEventOverviewTests
    {
        private static LINEventFilter[] Events(Block b)
        {
            return b.Model.Filters.OfType<LINEventFilter>().ToArray();
        }

        private static bool IsRegistered(Block b, LINEventFilter f)
        {
            // A filter counts as registered when its mConfigEvent object is among the hook's
            // registrations.
            return b.Registered.Contains(Block.Get<IConfiguredLINEvent>(f, "mConfigEvent"));
        }

        private static void SelectTab(Block b, int index)
        {
            Block.Get<TabControl>(b.Main, "mTabControl").SelectedIndex = index;
            Application.DoEvents();
        }

        /// <summary>The overview's texts as the grid shows them: [row, 0] the tab's name, [row, 1] its summary.</summary>
        private static string Overview(Block b, int row, int cell = 1)
        {
            OverviewControl overview = Block.Get<OverviewControl>(b.Main, "mOverviewControl");
            return (string)Block.Get<GridControl>(overview, "mGridControl").Grid.Rows[row].Cells[cell].Value;
        }

        [Fact]
        public void BlockModeFromTheToolbarSetsTheHookAndUnregistersIgnoredEvents()
        {
            using (Block b = new Block())
            {
                // Only the fourth event is switched to Enabled; the rest stay Ignored, which block
                // mode does not register.
                LINEventFilter enabled = Events(b)[3];
                enabled.Enabled = new ActivationFlagPresenter(ActivationFlag.Enabled);
                ComboBoxEx mode = Block.Get<ToolStripComboBoxEx>(b.Main, "mFilterTypeToolStripComboBox").ComboBoxExControl;

                // Combo index 1 selects block mode and index 0 pass mode.
                mode.SelectedIndex = 1;
                Assert.Equal(OperationMode.BlockFilter, b.Component.ComponentConfiguration.FilterMode);
                Assert.False(b.Hook.BlockUnconfigured);
                Assert.Equal(new[] { Block.Get<IConfiguredLINEvent>(enabled, "mConfigEvent") }, b.Registered);
                // The overview caption follows the mode: Blocked items in block mode, Passed items
                // in pass mode.
                Label caption = Block.Get<Label>(Block.Get<OverviewControl>(b.Main, "mOverviewControl"), "label1");
                Assert.Equal("Blocked items:", caption.Text);
                // Row 2 is the events tab, and in block mode it lists only the one Enabled event.
                Assert.Equal(enabled.Name, Overview(b, 2));

                mode.SelectedIndex = 0;
                Assert.True(b.Hook.BlockUnconfigured);
                // with no item to draw (index -1) the box paints its background only
                using (Graphics g = mode.CreateGraphics())
                    Block.Call(mode, "OnDrawItem", new DrawItemEventArgs(g, mode.Font, mode.ClientRectangle, -1, DrawItemState.None));
                // Back in pass mode, the Ignored events are registered again alongside the Enabled
                // one.
                Assert.All(Events(b), e => Assert.True(IsRegistered(b, e)));
                Assert.Equal("Passed items:", caption.Text);
            }
        }

        [Fact]
        public void DisabledFromTheGridComboInPassModeUnregistersTheEvent()
        {
            using (Block b = new Block())
            {
                // With the events tab selected, the second row's Enabled cell is opened as a
                // combo.
                SelectTab(b, 2);
                EventFilterControl control = Block.Get<EventFilterControl>(b.Main, "mEventFilterControl");
                GridView view = Block.GridViewOf(control, "mGridControlEvents");
                view.ClickCell(1, view.Columns["Enabled"]);
                ((ComboBox)view.ActiveEditor).SelectedIndex = 2; // Ignored, Enabled, Disabled

                // The filter is read back from the view, so the check follows whichever filter the
                // grid shows in row 1.
                LINEventFilter f = (LINEventFilter)view.GetRow(1);
                Assert.Equal(ActivationFlag.Disabled, f.Enabled.Value);
                Assert.False(IsRegistered(b, f));
                // In pass mode only the Disabled event drops out: seven of eight stay registered,
                // and the overview no longer names it.
                Assert.Equal(7, b.Registered.Length);
                Assert.DoesNotContain(f.Name, Overview(b, 2));
            }
        }

        [Fact]
        public void EditMenuDeactivatesAndIgnoresAllEight()
        {
            using (Block b = new Block())
            {
                SelectTab(b, 2);
                // The Edit menu commands act on all eight events. Deactivate all leaves nothing
                // registered in pass mode and an empty events summary.
                b.ClickMenu("mToolStripDropDownButtonEdit", "Deactivate all");
                Assert.All(Events(b), e => Assert.Equal(ActivationFlag.Disabled, e.Enabled.Value));
                Assert.Empty(b.Registered);
                Assert.Equal("", Overview(b, 2));

                // Ignore all sets every event back to Ignored, which pass mode registers, so all
                // eight return.
                b.ClickMenu("mToolStripDropDownButtonEdit", "Ignore all");
                Assert.All(Events(b), e => Assert.Equal(ActivationFlag.Ignored, e.Enabled.Value));
                Assert.Equal(8, b.Registered.Length);
            }
        }

        [Fact]
        public void ContextMenuCommandsActOnTheSelection()
        {
            using (Block b = new Block())
            {
                SelectTab(b, 2);
                // Block mode is set first so that only activated events count as registered.
                b.Component.ComponentConfiguration.FilterMode = OperationMode.BlockFilter;
                EventFilterControl control = Block.Get<EventFilterControl>(b.Main, "mEventFilterControl");
                GridView view = Block.GridViewOf(control, "mGridControlEvents");
                ContextMenuStrip menu = Block.Get<ContextMenuStrip>(control, "mContextMenuStrip");
                view.ClickCell(0, view.Columns["Name"]);
                // Control-click adds the third row to the selection, giving rows 0 and 2.
                view.ClickCell(2, view.Columns["Name"], Keys.Control);

                // The Opening handler is invoked directly because the menu is never shown on
                // screen.
                Block.Call(control, "mContextMenuStrip_Opening", menu, new CancelEventArgs());
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Activate").PerformClick();
                Assert.Equal(new[] { view.GetRow(0), view.GetRow(2) },
                    Events(b).Where(e => e.Enabled.Value == ActivationFlag.Enabled));
                // Block mode registers only the two activated events.
                Assert.Equal(2, b.Registered.Length);

                Block.Call(control, "mContextMenuStrip_Opening", menu, new CancelEventArgs());
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Select all").PerformClick();
                Assert.Equal(8, view.GetSelectedRows().Length);
                // With all rows selected, Deactivate disables every event, and block mode then
                // registers none.
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Deactivate").PerformClick();
                Assert.All(Events(b), e => Assert.Equal(ActivationFlag.Disabled, e.Enabled.Value));
                Assert.Empty(b.Registered);
            }
        }

        [Fact]
        public void OverviewSummarisesEachTab()
        {
            using (Block b = new Block())
            {
                // Frames go on channels 2 and 1 alternately. The last one, 0x12, is disabled and
                // left out of the summary.
                b.Model.CreateRawFrameFilter(0x21, 2);
                b.Model.CreateRawFrameFilter(0x10, 1);
                b.Model.CreateRawFrameFilter(0x23, 2);
                b.Model.CreateRawFrameFilter(0x12, 1);
                b.Model.Filters.OfType<FrameFilter>().Last().Enabled = false;
                b.Model.CreateECUFilter("SeatHeater", "Seat", "SeatLIN");
                b.Model.CreateECUFilter("DoorLeft", "Body", "BodyLIN");
                b.Model.CreateECUFilter("DoorRight", "Body", "BodyLIN");
                LINEventFilter[] events = Events(b);
                events[0].Enabled = new ActivationFlagPresenter(ActivationFlag.Disabled);
                events[1].Enabled = new ActivationFlagPresenter(ActivationFlag.Enabled);
                Application.DoEvents();

                Assert.Equal("Frames: ", Overview(b, 0, 0));
                // Ids appear in decimal: 0x21 and 0x23 as 33 and 35, 0x10 as 16. They are grouped
                // per channel, with LIN2, the channel of the first-created filter, listed first.
                Assert.Equal("LIN2 (33, 35); LIN1 (16)", Overview(b, 0));
                Assert.Equal("LIN2 (SeatHeater); LIN1 (DoorLeft, DoorRight)", Overview(b, 1));
                // In pass mode the summary lists every event except the Disabled first one. After
                // switching to block mode, only the Enabled second one remains.
                Assert.Equal(string.Join(", ", events.Skip(1).Select(e => e.Name)), Overview(b, 2));

                b.Component.ComponentConfiguration.FilterMode = OperationMode.BlockFilter;
                Assert.Equal(events[1].Name, Overview(b, 2));
            }
        }

        [Fact]
        public void ViewMenuGroupsFramesAndECUsByChannelAndStoresTheIndex()
        {
            using (Block b = new Block())
            {
                b.Model.CreateRawFrameFilter(0x21, 2);
                b.Model.CreateRawFrameFilter(0x10, 1);
                b.Model.CreateECUFilter("SeatHeater", "Seat", "SeatLIN");
                b.Model.CreateECUFilter("DoorLeft", "Body", "BodyLIN");
                // The same checks run for the frame tab and the ECU tab, each with its own
                // control, grid and configuration entry.
                var tabs = new[] { new { Tab = 0, Control = "mFrameFilterControl", Grid = "mGridControlFrames", Type = ControlType.FrameControl },
                                   new { Tab = 1, Control = "mECUFilterControl", Grid = "mGridControlECUs", Type = ControlType.ECUControl } };
                foreach (var t in tabs)
                {
                    SelectTab(b, t.Tab);
                    GridView view = Block.GridViewOf(Block.Get<Control>(b.Main, t.Control), t.Grid);
                    object config = b.Component.ComponentConfiguration.GetControlConfiguration(t.Type);

                    b.ClickMenu("mToolStripDropDownButtonView", "Group by channel");
                    // GroupIndex is read by reflection from the tab's control configuration.
                    // Grouping sets it to 1 and sorts rows by channel, so the channel-1 row comes
                    // first.
                    Assert.Equal(1, config.GetType().GetProperty("GroupIndex").GetValue(config));
                    Assert.Equal(new uint[] { 1, 2 }, new[] { 0, 1 }.Select(h => (uint)view.GetRowCellValue(h, view.Columns["Channel"])));

                    b.ClickMenu("mToolStripDropDownButtonView", "No grouping");
                    Assert.Equal(0, config.GetType().GetProperty("GroupIndex").GetValue(config));
                    // No grouping sets the index back to 0, and rows return to creation order,
                    // channel 2 first.
                    Assert.Equal(new uint[] { 2, 1 }, new[] { 0, 1 }.Select(h => (uint)view.GetRowCellValue(h, view.Columns["Channel"])));
                }
            }
        }

        [Fact]
        public void ShowOverviewHidesAndShowsThePanelAndStoresIt()
        {
            using (Block b = new Block())
            {
                OverviewControl overview = Block.Get<OverviewControl>(b.Main, "mOverviewControl");
                Assert.True(b.Main.Contains(overview));

                // Show overview toggles. The first click removes the panel from Main and stores
                // OverviewVisible as false while the tab control stays visible; the second click
                // brings both back.
                b.ClickMenu("mToolStripDropDownButtonView", "Show overview");
                Assert.False(b.Main.Contains(overview));
                Assert.False(b.Component.ComponentConfiguration.OverviewVisible);
                Assert.True(Block.Get<TabControl>(b.Main, "mTabControl").Visible);

                b.ClickMenu("mToolStripDropDownButtonView", "Show overview");
                Assert.True(b.Main.Contains(overview));
                Assert.True(b.Component.ComponentConfiguration.OverviewVisible);
            }
        }

        [Fact]
        public void ClickingATabNameInTheOverviewSelectsThatTab()
        {
            using (Block b = new Block())
            {
                OverviewControl overview = Block.Get<OverviewControl>(b.Main, "mOverviewControl");
                GridView view = Block.GridViewOf(overview, "mGridControl");
                TabControl tabs = Block.Get<TabControl>(b.Main, "mTabControl");

                // Clicking the Name cell of an overview row selects the tab with the same index,
                // and the choice is stored as VisibleTab.
                view.ClickCell(2, view.Columns["Name"]);
                Assert.Equal(2, tabs.SelectedIndex);
                view.ClickCell(1, view.Columns["Name"]);
                Assert.Equal(1, tabs.SelectedIndex);
                Assert.Equal(1, b.Component.ComponentConfiguration.VisibleTab);
            }
        }
    }
}
