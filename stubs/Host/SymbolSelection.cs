// Stand-in for the measurement host's symbol selection dialog: lists the LIN messages or the LIN
// sender nodes of the application's databases; Apply, OK and Cancel as in the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using COMdbLib;
using Vector.CANalyzer;
using Vector.COMdbLib;

namespace Vector.SymbolSelection.Controls
{
    public class DialogAppliedEventArgs : EventArgs
    {
    }

    public delegate void DialogAppliedEventHandler(object sender, DialogAppliedEventArgs e);

    public class SymbolSelectionDialogOptions
    {
        public bool MultiSelect { get; set; }
        public BusTypes VisibleBusTypes { get; set; } = BusTypes.BusTypeLIN;
    }

    public class SymbolSelectionDialog : Form
    {
        private readonly HostDatabase mDatabase;
        private List<SymbolSelectionItem> mClosedSelection;

        public SymbolSelectionDialog(HostDatabase database)
        {
            mDatabase = database;
            Text = "Symbol Selection";
            Width = 520;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            SymbolList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            SymbolList.Columns.Add("Name", 160);
            SymbolList.Columns.Add("Kind", 80);
            SymbolList.Columns.Add("Network", 110);
            SymbolList.Columns.Add("Database", 110);

            ApplyButton = new Button { Text = "Apply", Dock = DockStyle.Right };
            OkButton = new Button { Text = "OK", Dock = DockStyle.Right, DialogResult = DialogResult.OK };
            CancelDialogButton = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            ApplyButton.Click += (s, e) => DialogApplied?.Invoke(this, new DialogAppliedEventArgs());

            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { ApplyButton, CancelDialogButton, OkButton });
            Controls.Add(SymbolList);
            Controls.Add(buttons);
            AcceptButton = OkButton;
            CancelButton = CancelDialogButton;
        }

        /// <summary>Raised by the Apply button; the dialog stays open.</summary>
        public event DialogAppliedEventHandler DialogApplied;

        public SymbolTypes SelectableSymbolTypes { get; set; } = SymbolTypes.SymbolTypeMessage;
        public SymbolSelectionDialogOptions Options { get; } = new SymbolSelectionDialogOptions();

        /// <summary>The listed symbols; each ListViewItem's Tag is its SymbolSelectionItem.</summary>
        public ListView SymbolList { get; }
        public Button ApplyButton { get; }
        public Button OkButton { get; }
        public Button CancelDialogButton { get; }

        /// <summary>The selected symbols (after closing: those selected when it closed).</summary>
        public IEnumerable<SymbolSelectionItem> SelectedItems
        {
            get
            {
                if (mClosedSelection != null)
                    return mClosedSelection;
                return SymbolList.SelectedItems.Cast<ListViewItem>().Select(i => (SymbolSelectionItem)i.Tag).ToList();
            }
        }

        /// <summary>Selects the listed symbols with these names, as a user's clicks would.</summary>
        public void SelectByName(params string[] names)
        {
            foreach (ListViewItem item in SymbolList.Items)
                item.Selected = names.Contains(item.Text);
        }

        /// <summary>Fills the list for the symbol kinds and buses asked for.</summary>
        public void FillList()
        {
            SymbolList.BeginUpdate();
            SymbolList.Items.Clear();
            SymbolList.MultiSelect = Options.MultiSelect;
            if ((Options.VisibleBusTypes & BusTypes.BusTypeLIN) != 0)
            {
                foreach (LinNetwork network in mDatabase.Files.SelectMany(f => f.Networks))
                {
                    if ((SelectableSymbolTypes & SymbolTypes.SymbolTypeMessage) != 0)
                    {
                        foreach (LinFrame frame in network.Frames)
                            AddItem(network, SymbolItemType.Message, frame.Name, frame.Name, null);
                    }
                    if ((SelectableSymbolTypes & SymbolTypes.SymbolTypeSender) != 0)
                    {
                        foreach (LinNode node in network.Nodes.Cast<LinNode>().Where(n => n.TxFrameOrPDUs.Any()))
                            AddItem(network, SymbolItemType.MessageSender, node.Name, null, node.Name);
                    }
                }
            }
            SymbolList.EndUpdate();
        }

        private void AddItem(LinNetwork network, SymbolItemType type, string name, string messageName, string nodeName)
        {
            SymbolSelectionItem symbol = new SymbolSelectionItem
            {
                BusType = BusType.LIN,
                ItemType = type,
                Name = name,
                MessageName = messageName,
                NodeName = nodeName,
                DatabaseName = network.File.Name,
                NetworkName = network.Name
            };
            ListViewItem item = new ListViewItem(new[] { name, type == SymbolItemType.Message ? "Message" : "Node", network.Name, network.File.Name });
            item.Tag = symbol;
            SymbolList.Items.Add(item);
        }

        protected override void OnLoad(EventArgs e)
        {
            mClosedSelection = null;
            FillList();
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            mClosedSelection = (List<SymbolSelectionItem>)SelectedItems;
            base.OnFormClosed(e);
        }
    }
}
