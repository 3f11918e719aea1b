/*
 * Checks the state of a freshly built block. It has eight event filters of distinct types, all
 * registered with the hook in pass mode, an unconfigured and enabled hook, a three-tab main
 * window, and MainControl as the proxy's control.
 */
using System.Linq;
using System.Windows.Forms;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.LIN.FilterBlock;
using Xunit;

namespace LinFilterBlock.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewBlockHoldsEightRegisteredEventFiltersAndOpensTheMainWindow()
        {
            using (Block block = new Block())
            {
                LINEventFilter[] events = block.Model.Filters.OfType<LINEventFilter>().ToArray();
                Assert.Equal(8, events.Length);
                Assert.Equal(8, events.Select(e => e.LINEventType).Distinct().Count());
                // Pass mode: the events are Ignored, and Ignored passes, so every one is registered.
                Assert.All(events, e => Assert.Contains(Block.Get<IConfiguredLINEvent>(e, "mConfigEvent"), block.Registered));
                // Pass mode leaves the hook flagged unconfigured.
                Assert.True(block.Hook.BlockUnconfigured);
                Assert.True(block.Hook.BlockEnabled);

                TabControl tabs = Block.Get<TabControl>(block.Main, "mTabControl");
                Assert.Equal(3, tabs.TabPages.Count);
                Assert.IsType<MainControl>(block.Proxy.Control);
            }
        }
    }
}
