/*
 * Saves a configured block through the host into a memory stream, opens it into a new proxy, and
 * compares both sides as lists of strings. Describe flattens three things into those strings: the
 * filters in model order, the registered hook events sorted, and the mode, on/off and view
 * settings. A single Assert.Equal then covers everything that must survive the round trip. A
 * second test checks how an ECU channel above 32 is written, depending on the configuration
 * version the host reports.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Vector.CANalyzer;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.LIN.FilterBlock;
using Vector.CANalyzer.LIN.FilterBlock.Controls;
using Vector.CANalyzer.Serialization;
using Xunit;

namespace LinFilterBlock.Tests
{
    /// <summary>The host saves the block and opens it again into a new proxy.</summary>
    public class SaveRestoreTests
    {
        private static ApplicationProxy SaveAndOpen(Block block)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                block.Host.SaveComponent(stream, block.Proxy);
                // The stream is rewound so that opening reads from the start of what was saved.
                stream.Position = 0;
                return (ApplicationProxy)block.Host.OpenComponent(stream);
            }
        }

        private static string Describe(IConfiguredEvent e)
        {
            // A registered event is either a frame, described by id, channel, direction and status
            // flags, or a LIN event, described by its event type. Anything else would throw on the
            // cast.
            IConfiguredLINFrame f = e as IConfiguredLINFrame;
            return f == null ? "event " + ((IConfiguredLINEvent)e).FilterEventType
                : $"frame {f.LINFrameID}@{f.ChannelNumber} dir {f.DirFlag} {f.ValidFrame}{f.NoResponse}{f.CSError}{f.IllegalResponse}";
        }

        /// <summary>Every filter with its settings, the events registered with the hook, mode, on/off and view settings.</summary>
        private static string[] Describe(Block block)
        {
            ComponentConfiguration config = block.Component.ComponentConfiguration;
            return block.Model.Filters.Select(f =>
                f is FrameFilter frame ? $"{frame.Name} {frame.LINFrameID}@{frame.Channel} {frame.Enabled} {frame.ValidFrame}{frame.NoResponse}{frame.CsError}{frame.IllegalResponse}"
                : f is ECUFilter ecu ? $"{ecu.Name}@{ecu.Channel} {ecu.Enabled} {ecu.Direction} {ecu.NodeAddress}"
                : $"{((LINEventFilter)f).LINEventType} {((LINEventFilter)f).Enabled}")
                .Concat(block.Registered.Select(Describe).OrderBy(s => s))
                .Concat(new[] { $"{config.FilterMode} {config.FilterEnabled} {block.Hook.BlockUnconfigured} {block.Hook.BlockEnabled}",
                    $"{config.OverviewVisible} {string.Join(",", new[] { "mFrameFilterControl", "mECUFilterControl", "mEventFilterControl" }.Select(v => Block.Get<IFilterControlView>(block.Main, v).GetGroupIndex()))}" })
                .ToArray();
        }

        [Fact]
        public void SavedBlockOpensWithTheSameFiltersRegistrationsAndSettings()
        {
            using (Block block = new Block())
            {
                block.Model.CreateRawFrameFilter(0x10, 1);
                block.Model.CreateRawFrameFilter(0x21, 2);
                FrameFilter[] frames = block.Model.Filters.OfType<FrameFilter>().ToArray();
                frames[0].Enabled = false;
                frames[1].ValidFrame = false;
                frames[1].CsError = true;
                block.Model.CreateECUFilter("DoorLeft", "Body", "BodyLIN");
                block.Model.Filters.OfType<ECUFilter>().Single().Direction = "Rx";
                LINEventFilter[] events = block.Model.Filters.OfType<LINEventFilter>().ToArray();
                events[0].Enabled = new ActivationFlagPresenter(ActivationFlag.Enabled);
                events[1].Enabled = new ActivationFlagPresenter(ActivationFlag.Disabled);
                // Index 1 of the mode combo is block mode. Clicking the overview menu item hides
                // the overview, so the saved view line starts with False.
                Block.Get<ToolStripComboBoxEx>(block.Main, "mFilterTypeToolStripComboBox").ComboBoxExControl.SelectedIndex = 1;
                Block.Get<ToolStripMenuItem>(block.Main, "mMenuButtonOverview").PerformClick();
                Block.Get<FrameFilterControl>(block.Main, "mFrameFilterControl").SetGroupIndex(1);
                Block.Get<ECUFilterControl>(block.Main, "mECUFilterControl").SetGroupIndex(1);
                string[] saved = Describe(block);
                // The fields are FilterMode, FilterEnabled, BlockUnconfigured and BlockEnabled; in
                // block mode the block is no longer unconfigured.
                Assert.Contains("BlockFilter True False True", saved);
                // Overview hidden, frames and ECUs grouped by channel (index 1), events ungrouped
                // (index 0).
                Assert.Contains("False 1,1,0", saved);

                // The restored block shares the same host but wraps the proxy produced by
                // OpenComponent.
                using (Block restored = new Block(true, block.Host, SaveAndOpen(block)))
                {
                    Assert.Equal(saved, Describe(restored));
                    // Beyond the strings, the hidden overview must also restore the layout: the
                    // main split container is absent from Main's controls and the menu item is
                    // unchecked.
                    Assert.DoesNotContain(Block.Get<SplitContainer>(restored.Main, "mSplitContainerMain"), restored.Main.Controls.Cast<Control>());
                    Assert.False(Block.Get<ToolStripMenuItem>(restored.Main, "mMenuButtonOverview").Checked);
                    Assert.Equal(1, Block.Get<ToolStripComboBoxEx>(restored.Main, "mFilterTypeToolStripComboBox").ComboBoxExControl.SelectedIndex);
                }
            }
        }

        [Theory]
        [InlineData(8, 32u)]
        [InlineData(9, 40u)]
        public void OlderConfigurationStoresAnEcuChannelAbove32As32(int minor, uint expected)
        {
            using (Block block = new Block(false))
            {
                // Thirty-nine channels named SeatLIN followed by BodyLIN put BodyLIN on channel
                // 40, so the ECU filter lands above 32.
                block.Host.Configuration.SetLINChannels(Enumerable.Repeat("SeatLIN", 39).Concat(new[] { "BodyLIN" }).ToArray());
                block.Model.CreateECUFilter("DoorLeft", "Body", "BodyLIN");
                Assert.Equal(40u, block.Model.Filters.OfType<ECUFilter>().Single().Channel);
                // As the two data rows require, version 4.8 restores the channel as 32 and version
                // 4.9 keeps 40.
                block.Host.ConfigurationVersion = SerializationVersion.MakeVersion(4, minor, 0);
                using (Block restored = new Block(false, block.Host, SaveAndOpen(block)))
                {
                    Assert.Equal(expected, restored.Model.Filters.OfType<ECUFilter>().Single().Channel);
                }
            }
        }
    }
}
