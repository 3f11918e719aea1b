/*
 * Tests the Frames tab through the toolbar's Edit menu, the frame grid's context menu, keys sent
 * through ProcessKeyPreview, the properties grid, the raw ID dialog and the drag handlers. Each
 * test then checks the FrameFilters in the model against the LIN frames registered with the hook.
 * Raw filters come either from the dialog or straight from Model.CreateRawFrameFilter(id,
 * channel), after which clicking row 0's Name cell selects the filter that the commands act on.
 * Modal dialogs and message boxes are answered by the timers of Block.OnNextForm and
 * Block.Answering.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Vector.CANalyzer;
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.LIN.FilterBlock;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using Xunit;

namespace LinFilterBlock.Tests
{
    /// <summary>The Frames tab: its commands, its properties grid, the ID dialog and dropping messages.</summary>
    public class FrameTests
    {
        /// <summary>
        /// The frame view is a private field of MainControl, and its grids are private fields of
        /// the view, so all access goes through Block.Get.
        /// </summary>
        private static FrameFilterControl View(Block b) => Block.Get<FrameFilterControl>(b.Main, "mFrameFilterControl");
        private static GridView Grid(Block b, string name) => Block.GridViewOf(View(b), name);
        private static GridView Frames(Block b) => Grid(b, "mGridControlFrames");
        private static FrameFilter[] Filters(Block b) => b.Model.Filters.OfType<FrameFilter>().ToArray();
        /// <summary>
        /// The hook's order is kept here, so a test can compare registration order directly, as the
        /// symbol dialog test does.
        /// </summary>
        private static IConfiguredLINFrame[] RegisteredFrames(Block b) => b.Registered.OfType<IConfiguredLINFrame>().ToArray();

        /// <summary>Opens the frame grid's context menu and clicks the item; false if it is disabled.</summary>
        private static bool ContextMenu(Block b, string text)
        {
            // The menu is shown over the grid so that its items' Enabled state is as a right click
            // leaves it. It is closed before the click, so a disabled item such as Paste before
            // any Copy is reported as false and not clicked.
            ContextMenuStrip menu = Block.Get<ContextMenuStrip>(View(b), "mContextMenuStrip");
            menu.Show(Block.Get<GridControl>(View(b), "mGridControlFrames"), new Point(5, 5));
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
            menu.Close();
            if (!item.Enabled)
                return false;
            item.PerformClick();
            return true;
        }

        /// <summary>Sends a key to the window as WinForms hands it on (WM_CHAR for Ctrl+C/V, WM_KEYDOWN for Delete).</summary>
        private static void Key(Block b, int msg, int code)
        {
            // ProcessKeyPreview is protected, so it is invoked by reflection with a message whose
            // WParam carries the key or character code, the route a key from a child control
            // takes.
            object[] args = { Message.Create(b.Main.Handle, msg, (IntPtr)code, IntPtr.Zero) };
            Block.Call(b.Main, "ProcessKeyPreview", args);
        }

        private static Action PressIdButton(Block b)
        {
            // The ID row's editor is a ButtonEdit, and pressing its button opens the
            // RawFrameIdDlg. It is returned as an Action so that Answering can watch for the
            // dialog while the click runs.
            return () => ((DevExpress.XtraEditors.ButtonEdit)EditProperty(b, LFBStrings.TEXT_PROP_NAME_ID)).PerformClick(null);
        }

        private static void SelectRow(Block b, int row)
        {
            Frames(b).ClickCell(row, Frames(b).Columns["Name"]);
        }

        /// <summary>Enters the ID in the open ID dialog and presses OK; returns the error shown if the dialog stays open.</summary>
        private static string EnterId(RawFrameIdDlg dlg, string id)
        {
            // After a rejected ID the dialog stays open with a DialogResult other than OK, so the
            // same dialog takes the next try. A valid ID closes it and returns null, without any
            // box.
            Block.Get<TextBox>(dlg, "mTextLINFrameID").Text = id;
            string box = null;
            // The message box for an invalid ID is answered with OK; the timer is disposed when
            // Answering returns, so it does not linger when a valid ID opens no box.
            Block.Answering(mb => { box = mb.Text; Block.Press(mb, "OK"); }, () => Block.Press(dlg, "OK"));
            if (dlg.DialogResult == DialogResult.OK)
                return null;
            Assert.Equal(LFBStrings.TEXT_FORM_TITLE, box);
            // The text returned is the one the ErrorProvider holds for the ID text box, e.g.
            // "Invalid LIN frame ID. Valid range: [0..63]".
            return Block.Get<ErrorProvider>(dlg, "mErrProvider").GetError(Block.Get<TextBox>(dlg, "mTextLINFrameID"));
        }

        /// <summary>Opens the value editor of the named row in the properties grid.</summary>
        private static Control EditProperty(Block b, string name)
        {
            GridView props = Grid(b, "mGridControlFrameProperties");
            // Single fails the test if the row name is missing or appears twice. The editor shown
            // depends on the row: a ComboBox for the flags and the channel, a ButtonEdit for the
            // ID.
            props.FocusedRowHandle = Enumerable.Range(0, props.RowCount).Single(h => ((IFilterProperty)props.GetRow(h)).DisplayName == name);
            props.FocusedColumn = props.Columns["Value"];
            props.ShowEditor();
            return props.ActiveEditor;
        }

        /// <summary>
        /// The channel box lists the two LIN channels. Picking index 1 puts ID 0x21 on channel 2,
        /// where it resolves to HeaterStatus, and the configuration is marked modified.
        /// </summary>
        [Fact]
        public void RawFrameFilterIsAddedOnTheChosenChannelAndItsFrameRegistered()
        {
            using (Block b = new Block())
            {
                Block.Answering(f =>
                {
                    ComboBox channel = Block.Get<ComboBox>(f, "mComboBoxChannel");
                    Assert.Equal(new object[] { "1", "2" }, channel.Items.Cast<object>());
                    channel.SelectedIndex = 1;
                    Assert.Null(EnterId((RawFrameIdDlg)f, "0x21"));
                }, () => b.ClickMenu("mToolStripDropDownButtonEdit", LFBStrings.CMD_ADD_FRAME_FILTER));

                FrameFilter filter = Filters(b).Single();
                IConfiguredLINFrame frame = RegisteredFrames(b).Single();
                Assert.Same(filter.ConfiguredLINFrameEvent, frame);
                Assert.Equal(new object[] { 0x21u, 2u, true }, new object[] { frame.LINFrameID, frame.ChannelNumber, frame.ValidFrame });
                Assert.Equal("HeaterStatus", frame.GetSymbolicData().Name);
                Assert.Equal("HeaterStatus", Frames(b).GetRowCellValue(0, Frames(b).Columns["Name"]));
                Assert.True(b.Host.Configuration.Modified);
            }
        }

        /// <summary>
        /// Apply adds DoorLeftStatus and SpareStatus without closing the dialog, then OK adds
        /// SeatPosition. The list offers frames only, so the node DoorLeft is absent.
        /// </summary>
        [Fact]
        public void DatabaseFramesChosenInTheSymbolDialogGetTheirChannelNameAndPublisher()
        {
            using (Block b = new Block())
            {
                string[] listed = null;
                Timer failure = null;
                b.Host.SymbolSelectionDialogCreated += dlg => dlg.Shown += (s, e) =>
                {
                    failure = Block.OnNextForm(box => box.Close()); // a failing look-up reports in a message box, then throws
                    listed = dlg.SymbolList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    dlg.SelectByName("DoorLeftStatus", "SpareStatus");
                    dlg.ApplyButton.PerformClick();
                    dlg.SelectByName("SeatPosition");
                    dlg.OkButton.PerformClick();
                };
                // SpareStatus is added after the handler is attached but before the dialog opens,
                // with no publisher, so its grid row shows an empty Publisher ("SpareStatus//1").
                b.Host.Database.Files[0].Networks[0].AddFrame(0x30, "SpareStatus", Vector.COMdbLib.LINFrameType.LF_Type_Unconditional, 2);
                try
                {
                    b.ClickMenu("mToolStripDropDownButtonEdit", LFBStrings.CMD_ADD_FRAME_FROM_DATABASE);
                }
                finally
                {
                    // The timer is created inside the Shown handler, so it is null if the dialog
                    // never showed; otherwise it is disposed here even when no box appeared.
                    failure?.Dispose();
                }

                Assert.Contains("SeatPosition", listed);
                Assert.DoesNotContain("DoorLeft", listed);
                GridView grid = Frames(b);
                Assert.Equal(new[] { "DoorLeftStatus/DoorLeft/1", "SpareStatus//1", "SeatPosition/SeatMaster/2" },
                    Enumerable.Range(0, grid.RowCount).Select(h => grid.GetRowCellValue(h, grid.Columns["Name"]) + "/"
                        + grid.GetRowCellValue(h, grid.Columns["Publisher"]) + "/" + grid.GetRowCellValue(h, grid.Columns["Channel"])));
                // The hook holds the three frames in the order they were chosen: 0x11, 0x30 and
                // 0x23.
                Assert.Equal(new[] { 0x11u, 0x30u, 0x23u }, RegisteredFrames(b).Select(f => f.LINFrameID));
            }
        }

        /// <summary>
        /// Valid IDs run from 0 to 63. Decimal "64" and hex "0x40" are both 64 and refused, while
        /// "0x3F" is 63 and accepted.
        /// </summary>
        [Fact]
        public void IdDialogOfTheIdCellRefusesIdsOutOfRangeInDecimalAndHex()
        {
            using (Block b = new Block())
            {
                b.Model.CreateRawFrameFilter(0x10, 1);
                SelectRow(b, 0);
                Block.Answering(f =>
                {
                    RawFrameIdDlg dlg = (RawFrameIdDlg)f;
                    Assert.Equal("Invalid LIN frame ID. Valid range: [0..63]", EnterId(dlg, "64"));
                    Assert.Equal("Invalid LIN frame ID. Valid range: [0..63]", EnterId(dlg, "0x40"));
                    Assert.Null(EnterId(dlg, "0x3F"));
                }, PressIdButton(b));
                Assert.Equal(63u, RegisteredFrames(b).Single().LINFrameID);

                // With hexadecimal display a bare "40" is read as 0x40 = 64 and refused, while
                // "2A" is 42 and accepted and shown as "0x2A".
                b.Host.Options.HexadecimalNumberDisplay = true;
                Block.Answering(f =>
                {
                    RawFrameIdDlg dlg = (RawFrameIdDlg)f;
                    Assert.Equal("Invalid LIN frame ID. Valid range: [0..0x3F]", EnterId(dlg, "40"));
                    Assert.Null(EnterId(dlg, "2A"));
                }, PressIdButton(b));
                Assert.Equal(42u, RegisteredFrames(b).Single().LINFrameID);
                Assert.Equal("0x2A", Frames(b).GetRowCellValue(0, Frames(b).Columns["LINFrameIDString"]));

                // the ID cell of the frame grid keeps the same range
                GridView grid = Frames(b);
                // The grid's own ID editor applies the same range: "40" (64) and a value wider
                // than 32 bits are both refused, and the registered ID stays 42.
                grid.ClickCell(0, grid.Columns["LINFrameIDString"]);
                grid.ActiveEditor.Text = "40";
                Assert.False(grid.PostEditor());
                Assert.Equal("Invalid LIN frame ID. Valid range: [0..0x3F]", grid.EditorErrorText);
                grid.ActiveEditor.Text = "0x123456789"; // more than 32 bits
                Assert.False(grid.PostEditor());
                Assert.Equal("Invalid LIN frame ID. Valid range: [0..0x3F]", grid.EditorErrorText);
                Assert.Equal(42u, RegisteredFrames(b).Single().LINFrameID);
            }
        }

        /// <summary>
        /// Deactivating row 0 leaves only the channel 2 frame registered. "Activate all" brings
        /// back both, compared after ordering by channel, and "Select all" followed by Deactivate
        /// empties the hook.
        /// </summary>
        [Fact]
        public void DeactivateRemovesFramesFromTheHookAndActivateAddsThemBack()
        {
            using (Block b = new Block())
            {
                b.Model.CreateRawFrameFilter(0x10, 1);
                b.Model.CreateRawFrameFilter(0x20, 2);
                IConfiguredLINFrame[] frames = Filters(b).Select(f => f.ConfiguredLINFrameEvent).ToArray();

                SelectRow(b, 0);
                Assert.True(ContextMenu(b, LFBStrings.CMD_DEACTIVATE));
                Assert.Equal(new[] { frames[1] }, RegisteredFrames(b));
                Assert.Equal(false, Frames(b).GetRowCellValue(0, Frames(b).Columns["Enabled"]));

                b.ClickMenu("mToolStripDropDownButtonEdit", LFBStrings.CMD_ACTIVATE_ALL);
                Assert.Equal(frames, RegisteredFrames(b).OrderBy(f => f.ChannelNumber));

                Assert.True(ContextMenu(b, LFBStrings.CMD_SELECT_ALL));
                Assert.True(ContextMenu(b, LFBStrings.CMD_DEACTIVATE));
                Assert.Empty(RegisteredFrames(b));
            }
        }

        /// <summary>
        /// Paste is disabled until something has been copied. The clone must get its own registered
        /// frame with CSError copied, ValidFrame true and the other error flags false.
        /// </summary>
        [Fact]
        public void CopyThenPasteAddsARegisteredCloneWithTheSameFlags()
        {
            using (Block b = new Block())
            {
                b.Model.CreateRawFrameFilter(0x10, 1);
                FrameFilter original = Filters(b).Single();
                original.CsError = true;
                SelectRow(b, 0);
                Assert.False(ContextMenu(b, LFBStrings.CMD_PASTE));

                Assert.True(ContextMenu(b, LFBStrings.CMD_COPY));
                Key(b, 0x0102, 22); // Ctrl+V

                FrameFilter clone = Filters(b).Last();
                Assert.NotSame(original, clone);
                IConfiguredLINFrame frame = clone.ConfiguredLINFrameEvent;
                Assert.NotSame(original.ConfiguredLINFrameEvent, frame);
                Assert.Contains(frame, RegisteredFrames(b));
                Assert.Equal(new object[] { 0x10u, 1u, true, true, false, false },
                    new object[] { frame.LINFrameID, frame.ChannelNumber, frame.ValidFrame, frame.CSError, frame.NoResponse, frame.IllegalResponse });
                Assert.Equal(2, Frames(b).RowCount);
            }
        }

        /// <summary>
        /// Yes through the context menu removes row 0's filter and its frame. No after the Delete
        /// key keeps the remaining filter and its registration.
        /// </summary>
        [Fact]
        public void RemoveSelectedAfterYesRemovesFilterAndRegistrationAndNoKeepsThem()
        {
            using (Block b = new Block())
            {
                b.Model.CreateRawFrameFilter(0x10, 1);
                b.Model.CreateRawFrameFilter(0x20, 2);
                FrameFilter[] filters = Filters(b);

                SelectRow(b, 0);
                Block.Answering(mb => Block.Press(mb, "Yes"), () => Assert.True(ContextMenu(b, LFBStrings.CMD_REMOVE_SELECTED)));
                Assert.Equal(new[] { filters[1] }, Filters(b));
                Assert.Equal(new[] { filters[1].ConfiguredLINFrameEvent }, RegisteredFrames(b));
                Assert.Equal(1, Frames(b).RowCount);

                SelectRow(b, 0);
                Block.Answering(mb => Block.Press(mb, "No"), () => Key(b, 0x0100, 46)); // Delete
                Assert.Equal(new[] { filters[1] }, Filters(b));
                Assert.Equal(new[] { filters[1].ConfiguredLINFrameEvent }, RegisteredFrames(b));
            }
        }

        /// <summary>
        /// Setting SelectedItem on each opened ComboBox edits the property. The hook afterwards
        /// holds the same frame object, now on channel 2 with CSError set and ValidFrame cleared.
        /// </summary>
        [Fact]
        public void FlagsAndChannelEditedInThePropertiesReachTheConfiguredFrame()
        {
            using (Block b = new Block())
            {
                b.Model.CreateRawFrameFilter(0x11, 1);
                IConfiguredLINFrame frame = RegisteredFrames(b).Single();
                SelectRow(b, 0);

                ((ComboBox)EditProperty(b, LFBStrings.TEXT_CS_ERROR)).SelectedItem = LFBStrings.TEXT_PROP_YES;
                ((ComboBox)EditProperty(b, LFBStrings.TEXT_PROP_VALID_FRAME)).SelectedItem = LFBStrings.TEXT_PROP_NO;
                ((ComboBox)EditProperty(b, LFBStrings.TEXT_PROP_NAME_CHANNEL)).SelectedItem = "2";

                Assert.Equal(new object[] { true, false, 2u }, new object[] { frame.CSError, frame.ValidFrame, frame.ChannelNumber });
                Assert.Equal(new[] { frame }, RegisteredFrames(b));
                Assert.Equal(2u, Frames(b).GetRowCellValue(0, Frames(b).Columns["Channel"]));
            }
        }

        /// <summary>
        /// A node alone is refused, while a node together with a message is accepted. The drop
        /// creates a single frame filter for SeatCmd (0x20 on channel 2), and the node in the same
        /// drag creates no ECU filter.
        /// </summary>
        [Fact]
        public void DraggedLinMessageOntoTheFrameViewAddsAFrameFilterAndANodeAloneIsRefused()
        {
            using (Block b = new Block())
            {
                SymbolSelectionItem message = new SymbolSelectionItem { BusType = BusType.LIN, ItemType = SymbolItemType.Message, Name = "SeatCmd", MessageName = "SeatCmd", DatabaseName = "Seat", NetworkName = "SeatLIN" };
                SymbolSelectionItem node = new SymbolSelectionItem { BusType = BusType.LIN, ItemType = SymbolItemType.Node, Name = "SeatHeater", NodeName = "SeatHeater", DatabaseName = "Seat", NetworkName = "SeatLIN" };
                Func<SymbolSelectionItem[], DragEventArgs> drag = symbols =>
                    new DragEventArgs(DragAndDrop.CreateDataObject(symbols), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);

                DragEventArgs onlyNode = drag(new[] { node });
                Block.Call(View(b), "OnDragEnter", onlyNode);
                Assert.Equal(DragDropEffects.None, onlyNode.Effect);

                DragEventArgs both = drag(new[] { node, message });
                Block.Call(View(b), "OnDragEnter", both);
                Assert.Equal(DragDropEffects.Copy, both.Effect);
                // a failing look-up reports in a message box, then throws
                Block.Answering(box => box.Close(), () => Block.Call(View(b), "OnDragDrop", both));

                IConfiguredLINFrame frame = RegisteredFrames(b).Single();
                Assert.Equal(new object[] { 0x20u, 2u, "SeatCmd" }, new object[] { frame.LINFrameID, frame.ChannelNumber, Filters(b).Single().Name });
                Assert.Empty(b.Model.Filters.OfType<ECUFilter>());
            }
        }
    }
}
