// The measurement host's part of the example: creates the stand-in host with the sample LIN
// database, creates the filter block and shows its window beside the host's own actions.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Vector.CANalyzer;
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.LIN.FilterBlock;
using Vector.COMdbLib;

namespace LinFilterBlockExample
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its main thread, and the OLE drag and
        /// drop started by the symbol list relies on it.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            HostApplication host = new HostApplication();
            // The database is filled before the window is built, because the window's constructor
            // reads it for the symbol list and creates the block right away.
            SampleDatabase.Create(host);
            Application.Run(new HostWindow(host));
        }
    }

    /// <summary>The host's window: its actions in a tool bar, its symbols to drag from, and the block's window.</summary>
    internal sealed class HostWindow : Form
    {
        private readonly HostApplication mHost;
        private readonly Panel mBlockPanel = new Panel { Dock = DockStyle.Fill };
        private readonly ToolStripButton mStart = new ToolStripButton("Start measurement");
        private readonly ToolStripButton mStop = new ToolStripButton("Stop measurement") { Enabled = false };
        /// <summary>
        /// With CheckOnClick, WinForms flips Checked before raising Click, so the Click handlers
        /// below read the new state.
        /// </summary>
        private readonly ToolStripButton mHex = new ToolStripButton("Hexadecimal") { CheckOnClick = true };
        private readonly ToolStripButton mActive = new ToolStripButton("Block active") { CheckOnClick = true };
        /// <summary>
        /// The block that is shown and registered with the host. ShowBlock sets it and CloseBlock
        /// sets it back to null.
        /// </summary>
        private ApplicationProxy mProxy;

        public HostWindow(HostApplication host)
        {
            mHost = host;
            Text = "LIN filter block example";
            Width = 1200;
            Height = 720;

            mStart.Click += (s, e) => SetRunning(true);
            mStop.Click += (s, e) => SetRunning(false);
            mHex.Click += (s, e) => mHost.Options.HexadecimalNumberDisplay = mHex.Checked;
            // ShowBlock sets mProxy at the end of this constructor, so it is not null by the time
            // a user can click.
            mActive.Click += (s, e) => mProxy.Hook.Activated = mActive.Checked;
            ToolStrip tools = new ToolStrip();
            tools.Items.AddRange(new ToolStripItem[]
            {
                mStart, mStop, new ToolStripSeparator(), mHex, mActive, new ToolStripSeparator(),
                new ToolStripButton("Save block...", null, (s, e) => SaveBlock()),
                new ToolStripButton("Open block...", null, (s, e) => OpenBlock())
            });

            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            // This is set on Load, once the docked container has the form's width. Set now, 270
            // could lie outside the range allowed for the container's smaller initial size.
            Load += (s, e) => split.SplitterDistance = 270;
            split.Panel1.Controls.Add(CreateSymbolList());
            split.Panel2.Controls.Add(mBlockPanel);
            // The Fill container is added before the tool strip, so it is in front in the z-order.
            // WinForms docks from the back, so the tool strip takes the top edge and the container
            // fills the rest.
            Controls.Add(split);
            Controls.Add(tools);

            ShowBlock(new ApplicationProxy(mHost));
        }

        /// <summary>The database's LIN messages and nodes; selected entries can be dragged onto the block.</summary>
        private ListView CreateSymbolList()
        {
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            list.Columns.Add("Symbol", 130);
            list.Columns.Add("Kind", 60);
            list.Columns.Add("Network", 65);
            // Symbols are listed network by network, with each network's frames first and then its
            // nodes.
            foreach (LinNetwork network in mHost.Database.Files.SelectMany(f => f.Networks))
            {
                foreach (LinFrame frame in network.Frames)
                    AddSymbol(list, network, SymbolItemType.Message, frame.Name);
                foreach (LinNode node in network.Nodes.Cast<LinNode>())
                    AddSymbol(list, network, SymbolItemType.Node, node.Name);
            }
            // A drag carries the SymbolSelectionItem from the Tag of every selected row, not just
            // the dragged one, and offers only the Copy effect.
            list.ItemDrag += (s, e) => list.DoDragDrop(
                DragAndDrop.CreateDataObject(list.SelectedItems.Cast<ListViewItem>().Select(i => (SymbolSelectionItem)i.Tag)),
                DragDropEffects.Copy);
            return list;
        }

        private static void AddSymbol(ListView list, LinNetwork network, SymbolItemType type, string name)
        {
            // Exactly one of MessageName and NodeName is set. A message such as BodyCmd gets
            // MessageName BodyCmd and NodeName null, and a node such as DoorLeft gets the reverse.
            bool message = type == SymbolItemType.Message;
            SymbolSelectionItem symbol = new SymbolSelectionItem
            {
                BusType = BusType.LIN,
                ItemType = type,
                Name = name,
                MessageName = message ? name : null,
                NodeName = message ? null : name,
                DatabaseName = network.File.Name,
                NetworkName = network.Name
            };
            list.Items.Add(new ListViewItem(new[] { name, message ? "Message" : "Node", network.Name }) { Tag = symbol });
        }

        private void ShowBlock(ApplicationProxy proxy)
        {
            // The proxy is registered as a measurement client before its control is shown. The
            // Activated button then follows the hook through the event and is also set once from
            // the current state, since a restored block may already be active.
            mProxy = proxy;
            mHost.AddMeasurementClient(proxy);
            proxy.Hook.ActivatedChanged += (s, e) => mActive.Checked = e.Activated;
            mActive.Checked = proxy.Hook.Activated;
            Control control = proxy.Control;
            control.Dock = DockStyle.Fill;
            mBlockPanel.Controls.Add(control);
        }

        private void CloseBlock()
        {
            // The proxy is unregistered from the host first, so the host keeps no client once the
            // proxy is disposed below. The panel is emptied before disposal so that it holds no
            // disposed control.
            mHost.RemoveMeasurementClient(mProxy);
            mBlockPanel.Controls.Clear();
            mProxy.Dispose();
            mProxy = null;
        }

        private void SetRunning(bool running)
        {
            if (running)
                mHost.Measurement.Start();
            else
                mHost.Measurement.Stop();
            mStart.Enabled = !running;
            mStop.Enabled = running;
        }

        private void SaveBlock()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Filter block (*.lfb)|*.lfb", FileName = "block.lfb" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                using (FileStream stream = File.Create(dialog.FileName))
                    mHost.SaveComponent(stream, mProxy);
            }
        }

        private void OpenBlock()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Filter block (*.lfb)|*.lfb" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                ApplicationProxy restored;
                // The saved block is read completely before the current one is closed. An
                // unreadable file therefore only shows its error and leaves the shown block in
                // place.
                try
                {
                    using (FileStream stream = File.OpenRead(dialog.FileName))
                        restored = (ApplicationProxy)mHost.OpenComponent(stream);
                }
                catch (Exception error)
                {
                    MessageBox.Show(this, error.Message, Text);
                    return;
                }
                // The old block goes first, so the panel and the host hold only one block. The
                // configuration event is raised last, and only after a successful open.
                CloseBlock();
                ShowBlock(restored);
                mHost.Configuration.RaiseConfigurationOpened();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // mProxy is null only after CloseBlock, so this guard keeps the block from being
            // closed and disposed twice.
            if (mProxy != null)
                CloseBlock();
            base.OnFormClosed(e);
        }
    }
}
