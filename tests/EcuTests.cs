/*
 * Tests the ECUs tab by driving it the way a user does, through the Edit menu, grid cell clicks,
 * the symbol selection dialog and the drag handlers, and then checks which configured LIN frames
 * the hook holds. Each test builds a Block with the sample database and adds node filters by
 * answering the symbol selection dialog from its Shown event. Registered intersects a filter's Tx
 * or Rx frame list with the hook's current events, so the tests see exactly what is registered.
 * Yes/No boxes and failure boxes are answered by Block.Answering while the modal loop runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LinFilterBlockExample;
using Vector.CANalyzer;
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.LIN.FilterBlock;
using Vector.COMdbLib;
using Vector.SymbolSelection.Controls;
using Xunit;

namespace LinFilterBlock.Tests
{
    /// <summary>The ECUs tab: node filters from the database, direction, channel, flags, frame filter overrides.</summary>
    public class EcuTests
    {
        /// <summary>
        /// Indices of the pages in mTabControl; Menu selects one of them before clicking, because
        /// both tabs share the same Edit drop-down.
        /// </summary>
        private const int FramesTab = 0, EcusTab = 1;

        /// <summary>Runs a command of the selected tab's Edit menu, as a click on it.</summary>
        private static void Menu(Block block, int tab, string text)
        {
            // Selecting the tab first decides which tab's filters the shared Edit command works
            // on, e.g. "Remove selected" on FramesTab removes a frame filter and not a node.
            Block.Get<TabControl>(block.Main, "mTabControl").SelectedIndex = tab;
            block.ClickMenu("mToolStripDropDownButtonEdit", text);
        }

        /// <summary>Picks the named symbols in the symbol selection dialog that the menu command opens, then OK.</summary>
        private static void AddFromDatabase(Block block, int tab, string command, params string[] names)
        {
            // The dialog is shown modally, so the picking has to run from inside its own message
            // loop; Shown is the first point where the dialog is up, and pressing OK there ends
            // the modal call.
            Action<SymbolSelectionDialog> pick = dlg => dlg.Shown += (s, e) =>
            {
                dlg.SelectByName(names);
                dlg.OkButton.PerformClick();
            };
            // The handler is attached only around this one menu click, so a later dialog in the
            // same test is not answered automatically with these names.
            block.Host.SymbolSelectionDialogCreated += pick;
            Menu(block, tab, command);
            block.Host.SymbolSelectionDialogCreated -= pick;
        }

        private static ECUFilter AddNode(Block block, string node)
        {
            AddFromDatabase(block, EcusTab, "Add ECUs from database...", node);
            // Relies on the model appending each new filter, so when AddNode is called twice the
            // second call returns the second node.
            return block.Model.Filters.OfType<ECUFilter>().Last();
        }

        private static GridView Grid(Block block, string name)
        {
            // The ECU list and the ECU properties grid are both private grids of the
            // ECUFilterControl, which is itself a private field of MainControl.
            return Block.GridViewOf(Block.Get<ECUFilterControl>(block.Main, "mECUFilterControl"), name);
        }

        private static GridView Ecus(Block block)
        {
            return Grid(block, "mGridControlECUs");
        }

        /// <summary>Opens the combo box of a cell by a click and picks the item.</summary>
        private static void Pick(GridView view, int row, string field, string item)
        {
            // The click opens the cell's own editor, and the cast expects a ComboBox there. If the
            // item is missing, IndexOf gives -1 and nothing is selected. CloseEditor posts the
            // value, so the filter and its registrations are updated before Pick returns.
            view.ClickCell(row, view.Columns[field]);
            ComboBox box = (ComboBox)view.ActiveEditor;
            box.SelectedIndex = box.Items.IndexOf(item);
            view.CloseEditor();
        }

        /// <summary>IDs of the filter's frames (Tx or Rx) that are registered with the hook now.</summary>
        private static uint[] Registered(Block block, IEnumerable<IConfiguredLINFrame> frames)
        {
            // block.Registered takes a new snapshot of the hook for every frame. The IDs are
            // sorted ascending, so DoorLeft's Tx frames come out as 0x11 (17), 0x13 (19), 61.
            return frames.Where(f => block.Registered.Contains(f)).Select(f => f.LINFrameID).OrderBy(id => id).ToArray();
        }

        private static uint[] Ids(IEnumerable<IConfiguredLINFrame> frames)
        {
            return frames.Select(f => f.LINFrameID).OrderBy(id => id).ToArray();
        }

        /// <summary>
        /// A slave added from the dialog lands on channel 1 and gets the focus; its three Tx and
        /// two Rx frames are all registered, and 60 among the Rx frames is the master request.
        /// </summary>
        [Fact]
        public void AddingASlaveFromTheDialogRegistersItsTxAndRxFrames()
        {
            using (Block block = new Block())
            {
                ECUFilter door = AddNode(block, "DoorLeft");

                Assert.Same(door, Ecus(block).GetRow(Ecus(block).FocusedRowHandle));
                Assert.Equal(1u, door.Channel);
                Assert.Equal(new uint[] { 0x11, 0x13, 61 }, Registered(block, door.ConfiguredTxFramesList));
                Assert.Equal(new uint[] { 0x10, 60 }, Registered(block, door.ConfiguredRxFramesList));
                // The master request carries the slave's NADs, supplier and function id.
                IConfiguredLINFrame request = door.ConfiguredRxFramesList.Single(f => f.LINFrameID == 60);
                // InitialNAD 0x10 and ConfiguredNAD 0x11 are expected here, with
                // ConsiderConfiguredNAD set, so the request only matches this slave's addresses.
                Assert.Equal(new object[] { true, (byte)0x10, (byte)0x11, 0x1Eu, 0x101u },
                    new object[] { request.ConsiderConfiguredNAD, request.InitialNAD, request.ConfiguredNAD, request.SupplierID, request.FunctionID });
            }
        }

        /// <summary>
        /// DoorLeft has 3 Tx and 2 Rx frames, so Tx/Rx must register all 3 + 2 = 5 again after Rx
        /// and Tx have each dropped the other side.
        /// </summary>
        [Fact]
        public void DirectionRxLeavesOnlyTheRxFramesAndTxRxBringsTheTxFramesBack()
        {
            using (Block block = new Block())
            {
                ECUFilter door = AddNode(block, "DoorLeft");

                Pick(Ecus(block), 0, "Direction", "Rx");
                Assert.Empty(Registered(block, door.ConfiguredTxFramesList));
                Assert.Equal(2, Registered(block, door.ConfiguredRxFramesList).Length);

                Pick(Ecus(block), 0, "Direction", "Tx");
                Assert.Equal(3, Registered(block, door.ConfiguredTxFramesList).Length);
                Assert.Empty(Registered(block, door.ConfiguredRxFramesList));

                Pick(Ecus(block), 0, "Direction", "Tx/Rx");
                Assert.Equal(5, Registered(block, door.ConfiguredTxFramesList.Concat(door.ConfiguredRxFramesList)).Length);
            }
        }

        /// <summary>
        /// DoorLeftStatus is frame 0x11. While an active frame filter holds it, the node registers
        /// only 0x13 and 61, and 0x11 comes back to the node only after the removal is confirmed
        /// with Yes.
        /// </summary>
        [Fact]
        public void AnActiveFrameFilterTakesItsFrameFromTheNodeUntilItIsDeleted()
        {
            using (Block block = new Block())
            {
                ECUFilter door = AddNode(block, "DoorLeft");
                AddFromDatabase(block, FramesTab, "Add frames from database...", "DoorLeftStatus");
                IConfiguredLINFrame status = block.Model.Filters.OfType<FrameFilter>().Single().ConfiguredLINFrameEvent;

                Assert.Contains(status, block.Registered);
                Assert.Equal(new uint[] { 0x13, 61 }, Registered(block, door.ConfiguredTxFramesList));

                Block.Answering(f => Block.Press(f, "Yes"), () => Menu(block, FramesTab, "Remove selected"));
                Assert.DoesNotContain(status, block.Registered);
                Assert.Equal(new uint[] { 0x11, 0x13, 61 }, Registered(block, door.ConfiguredTxFramesList));
            }
        }

        /// <summary>
        /// The six direction changes end on Tx/Rx. The node must still leave out 0x11, taken by
        /// DoorLeftStatus, and its other Rx frame, taken by BodyCmd, so the node's Rx list keeps
        /// only 60.
        /// </summary>
        [Fact]
        public void AFrameLeftToAFrameFilterStaysWithItThroughDirectionChanges()
        {
            using (Block block = new Block())
            {
                ECUFilter door = AddNode(block, "DoorLeft");
                AddFromDatabase(block, FramesTab, "Add frames from database...", "DoorLeftStatus", "BodyCmd");

                foreach (string direction in new[] { "Rx", "Tx/Rx", "Tx", "Rx", "Tx", "Tx/Rx" })
                    Pick(Ecus(block), 0, "Direction", direction);

                Assert.Equal(new uint[] { 0x13, 61 }, Registered(block, door.ConfiguredTxFramesList));
                Assert.Equal(new uint[] { 60 }, Registered(block, door.ConfiguredRxFramesList));
            }
        }

        /// <summary>
        /// In the default configuration channel 2 carries another network, so DoorLeft has no
        /// database connection there. The filter is disabled, none of its frames stays registered,
        /// and the hook holds no LIN frame at all.
        /// </summary>
        [Fact]
        public void ChangingTheChannelToOneWithoutTheNodeDisconnectsTheFilter()
        {
            using (Block block = new Block())
            {
                ECUFilter door = AddNode(block, "DoorLeft");
                List<IConfiguredLINFrame> frames = door.ConfiguredTxFramesList.Concat(door.ConfiguredRxFramesList).ToList();

                Pick(Ecus(block), 0, "Channel", "2");

                Assert.Equal(2u, door.Channel);
                Assert.False(door.DBConnectionExists);
                Assert.False(door.Enabled);
                Assert.Empty(Registered(block, frames));
                Assert.Empty(block.Registered.OfType<IConfiguredLINFrame>());
                // A filter without its node takes no more edits.
                Ecus(block).ClickCell(0, Ecus(block).Columns["Direction"]);
                // No active editor after the click means the Direction cell stays locked for a
                // node filter without its node.
                Assert.Null(Ecus(block).ActiveEditor);
            }
        }

        [Fact]
        public void ADeactivatedFilterMovedToAnotherChannelOfItsNetworkRegistersNoFrames()
        {
            using (Block block = new Block())
            {
                // Channels 1 and 3 both carry BodyLIN, so moving DoorLeft to 3 keeps its database
                // connection (true) while it stays deactivated (false) from "Deactivate all".
                block.Host.Configuration.SetLINChannels("BodyLIN", "SeatLIN", "BodyLIN");
                ECUFilter door = AddNode(block, "DoorLeft");
                Pick(Ecus(block), 0, "Direction", "Tx");
                Menu(block, EcusTab, "Deactivate all");

                Pick(Ecus(block), 0, "Channel", "3");

                Assert.Equal(new object[] { 3u, true, false }, new object[] { door.Channel, door.DBConnectionExists, door.Enabled });
                Assert.Empty(block.Registered.OfType<IConfiguredLINFrame>());
            }
        }

        /// <summary>
        /// The properties row is looked up by its display name rather than by position. BodyMaster
        /// has six frames across Tx and Rx, and every one of them must get CSError from the node's
        /// flag.
        /// </summary>
        [Fact]
        public void AFlagSetOnTheNodeFilterReachesAllItsFrames()
        {
            using (Block block = new Block())
            {
                ECUFilter master = AddNode(block, "BodyMaster");
                GridView properties = Grid(block, "mGridControlECUproperties");
                int row = Enumerable.Range(0, properties.RowCount)
                    .Single(r => ((IFilterProperty)properties.GetRow(r)).DisplayName == "Checksum error");

                Pick(properties, row, "Value", "Yes");

                Assert.True(master.CsError);
                Assert.Equal(6, master.ConfiguredTxFramesList.Concat(master.ConfiguredRxFramesList).Count(f => f.CSError));
            }
        }

        /// <summary>
        /// The clone copies name, channel 1 and direction Rx, so only its Rx frames 0x10 and 60 are
        /// registered. Switching row 0 (the original) to Tx/Rx must leave the clone at Rx with no
        /// Tx frames registered.
        /// </summary>
        [Fact]
        public void CopyAndPasteMakesAnIndependentClone()
        {
            using (Block block = new Block())
            {
                ECUFilter door = AddNode(block, "DoorLeft");
                Pick(Ecus(block), 0, "Direction", "Rx");

                Menu(block, EcusTab, "Copy");
                Menu(block, EcusTab, "Paste");

                ECUFilter clone = block.Model.Filters.OfType<ECUFilter>().Last();
                Assert.NotSame(door, clone);
                Assert.Equal(2, Ecus(block).RowCount);
                Assert.Equal(new object[] { "DoorLeft", 1u, "Rx" }, new object[] { clone.Name, clone.Channel, clone.Direction });
                Assert.Equal(new uint[] { 0x10, 60 }, Registered(block, clone.ConfiguredRxFramesList));
                Assert.Empty(Registered(block, clone.ConfiguredTxFramesList));

                Pick(Ecus(block), 0, "Direction", "Tx/Rx");
                Assert.Equal("Rx", clone.Direction);
                Assert.Empty(Registered(block, clone.ConfiguredTxFramesList));
                Assert.Equal(3, Registered(block, door.ConfiguredTxFramesList).Length);
            }
        }

        /// <summary>
        /// With BodyLIN on channels 1 and 3, pasting opens a message box, which is closed here; a
        /// second row still appears on channel 1 with DBName BodyLIN and DoorLeft's three Tx frames
        /// registered.
        /// </summary>
        [Fact]
        public void PasteClonesANodeWhoseNetworkIsOnTwoChannels()
        {
            using (Block block = new Block())
            {
                block.Host.Configuration.SetLINChannels("BodyLIN", "SeatLIN", "BodyLIN");
                AddNode(block, "DoorLeft");
                Menu(block, EcusTab, "Copy");

                // a failing clone reports in a message box, then throws
                Block.Answering(box => box.Close(), () => Menu(block, EcusTab, "Paste"));

                ECUFilter clone = block.Model.Filters.OfType<ECUFilter>().Last();
                Assert.Equal(new object[] { 2, 1u, "BodyLIN" }, new object[] { Ecus(block).RowCount, clone.Channel, clone.DBName });
                Assert.Equal(new uint[] { 0x11, 0x13, 61 }, Registered(block, clone.ConfiguredTxFramesList));
            }
        }

        /// <summary>
        /// "Select all" marks both nodes. No must leave both rows, and Yes must empty the grid and
        /// the model and unregister every LIN frame.
        /// </summary>
        [Fact]
        public void RemoveSelectedUnregistersEveryFrameOnlyWhenConfirmed()
        {
            using (Block block = new Block())
            {
                AddNode(block, "DoorLeft");
                AddNode(block, "BodyMaster");
                Menu(block, EcusTab, "Select all");

                Block.Answering(f => Block.Press(f, "No"), () => Menu(block, EcusTab, "Remove selected"));
                Assert.Equal(2, Ecus(block).RowCount);

                Block.Answering(f => Block.Press(f, "Yes"), () => Menu(block, EcusTab, "Remove selected"));
                Assert.Equal(0, Ecus(block).RowCount);
                Assert.Empty(block.Model.Filters.OfType<ECUFilter>());
                Assert.Empty(block.Registered.OfType<IConfiguredLINFrame>());
            }
        }

        /// <summary>
        /// OnDragEnter and OnDragDrop are protected, so they are invoked by reflection with a
        /// DragEventArgs that allows Copy and starts at None. A message is refused (None), while a
        /// node is accepted (Copy) and dropping it creates SeatMaster on channel 2, where SeatLIN
        /// sits.
        /// </summary>
        [Fact]
        public void ADraggedLinNodeCreatesTheFilterAndAMessageIsRefused()
        {
            using (Block block = new Block())
            {
                ECUFilterControl view = Block.Get<ECUFilterControl>(block.Main, "mECUFilterControl");
                Func<SymbolItemType, string, DragEventArgs> drag = (type, name) => new DragEventArgs(
                    DragAndDrop.CreateDataObject(new[] { new SymbolSelectionItem { BusType = BusType.LIN, ItemType = type, Name = name,
                        NodeName = name, MessageName = name, DatabaseName = "Seat", NetworkName = "SeatLIN" } }),
                    0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);

                DragEventArgs message = drag(SymbolItemType.Message, "SeatCmd");
                Block.Call(view, "OnDragEnter", message);
                Assert.Equal(DragDropEffects.None, message.Effect);

                DragEventArgs node = drag(SymbolItemType.Node, "SeatMaster");
                Block.Call(view, "OnDragEnter", node);
                Assert.Equal(DragDropEffects.Copy, node.Effect);
                Block.Call(view, "OnDragDrop", node);

                ECUFilter master = block.Model.Filters.OfType<ECUFilter>().Single();
                Assert.Equal(new object[] { "SeatMaster", 2u }, new object[] { master.Name, master.Channel });
                Assert.Equal(new uint[] { 0x20, 0x23, 60 }, Registered(block, master.ConfiguredTxFramesList));
                Assert.Equal(1, Ecus(block).RowCount);
            }
        }

        /// <summary>
        /// The host is built ahead of the Block so that the body network can get an extra slave,
        /// Sensor, added with null arguments and publishing frame 0x30.
        /// </summary>
        [Fact]
        public void NodeAddressShowsMasterOrTheSlavesNadInHexOrDecimal()
        {
            HostApplication host = new HostApplication();
            SampleDatabase.Create(host);
            LinNetwork body = host.Database.Files[0].Networks[0];
            body.AddFrame(0x30, "SensorStatus", LINFrameType.LF_Type_Unconditional, 1).PublishedBy(body.AddSlave("Sensor", null, null));
            using (Block block = new Block(host: host))
            {
                AddNode(block, "BodyMaster");
                AddNode(block, "DoorLeft");
                AddNode(block, "Sensor");
                GridView ecus = Ecus(block);
                Func<string[]> addresses = () => Enumerable.Range(0, ecus.RowCount)
                    .Select(r => (string)ecus.GetRowCellValue(r, ecus.Columns["NodeAddress"])).ToArray();

                // DoorLeft's address shows its configured NAD 0x11 as 17. Sensor shows "-", and
                // the master shows no number.
                Assert.Equal(new[] { "Master", "17 (Slave)", "- (Slave)" }, addresses());
                // Switching the host's hexadecimal option changes the texts on the next read, e.g.
                // 17 becomes 0x11, with no re-adding needed.
                block.Host.Options.HexadecimalNumberDisplay = true;
                Assert.Equal(new[] { "Master", "0x11 (Slave)", "- (Slave)" }, addresses());

                // Clicking row 1 focuses DoorLeft, so the properties grid now lists its
                // properties, where the node address is shown read-only in the same text.
                ecus.ClickCell(1, ecus.Columns["Name"]);
                GridView properties = Grid(block, "mGridControlECUproperties");
                IFilterProperty address = Enumerable.Range(0, properties.RowCount).Select(r => (IFilterProperty)properties.GetRow(r))
                    .Single(p => p.DisplayName == "Node address");
                Assert.Equal("0x11 (Slave)", address.Value);
                Assert.True(address.ReadOnly);
            }
        }
    }
}
