/*
 * Checks that frame ids parse from text and format back: a 0x or 0X prefix, even amid spaces,
 * means hex, bare digits are hex only when the flag is set, and "3C" read as decimal or empty text
 * gives -1.
 */
using Vector.CANalyzer.LIN.FilterBlock;
using Xunit;

namespace LinFilterBlock.Tests
{
    public class HelperTests
    {
        [Theory]
        [InlineData("60", false, 60)]
        [InlineData("3C", true, 60)]
        [InlineData("0x3C", false, 60)]
        [InlineData(" 0X3c ", false, 60)]
        [InlineData("3C", false, -1)]
        [InlineData("-1", true, -1)]
        [InlineData("", false, -1)]
        public void ParsesIdsInHexOrDecimal(string text, bool hex, int expected)
        {
            Assert.Equal(expected, Helper.GetHexDecNumberFromText(text, hex));
        }

        [Fact]
        public void FormatsIdsInHexOrDecimal()
        {
            // Hex output gets the 0x prefix and uppercase digits, so 60 becomes 0x3C.
            Assert.Equal("0x3C", Helper.GetHexDecNumberAsText(60, true));
            Assert.Equal("60", Helper.GetHexDecNumberAsText(60, false));
        }
    }
}
