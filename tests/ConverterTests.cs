/*
 * Checks the text converters used by the grid. One is the hexadecimal converter for unsigned
 * values. The others are option-code converters that list their choices as "N: text" yet also
 * accept and show plain numbers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace LorraVia.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// The 0x prefix is optional, and both the prefix and the digits may be in either case.
        /// </summary>
        [Theory]
        [InlineData("0x1A2B")]
        [InlineData("1A2B")]
        [InlineData("0X1a2b")]
        public void HexTextTurnsIntoItsValue(string text)
        {
            Assert.Equal(0x1A2Bu, new HexadecimalConverter().ConvertFromString(text));
        }

        [Fact]
        public void HexShowsEightUppercaseDigitsAndRefusesOtherText()
        {
            HexadecimalConverter converter = new HexadecimalConverter();

            // Output is padded to eight uppercase digits, so 0xABCDEF shows as 0x00ABCDEF.
            Assert.Equal("0x00ABCDEF", converter.ConvertToString(0xABCDEFu));
            Assert.ThrowsAny<Exception>(() => converter.ConvertFromString("0xZZ"));
            // A prefix with no digits is refused rather than read as zero.
            Assert.ThrowsAny<Exception>(() => converter.ConvertFromString("0x"));
        }

        /// <summary>
        /// Every standard value shows as "N: text" and converts back to its own code.
        /// </summary>
        [Fact]
        public void OptionCodeChoicesRoundTrip()
        {
            TypeConverter converter = new QuickStopOptionCodeConverter();

            short[] codes = converter.GetStandardValues().Cast<short>().ToArray();

            Assert.True(converter.GetStandardValuesSupported());
            // Quick stop lists codes 0 through 8, while the halt converter below lists only 1 to
            // 4.
            Assert.Equal(Enumerable.Range(0, 9).Select(i => (short)i), codes);
            Assert.Equal("6: Slow down on quick stop ramp and stay in quick stop", converter.ConvertToString((short)6));
            foreach (short code in codes)
                Assert.Equal(code, converter.ConvertFromString(converter.ConvertToString(code)));
            Assert.Equal(new short[] { 1, 2, 3, 4 }, new HaltOptionCodeConverter().GetStandardValues().Cast<short>());
        }

        [Fact]
        public void OptionCodeTakesPlainNumbersShowsUnknownCodesAndRefusesOtherText()
        {
            TypeConverter converter = new ShutdownOptionCodeConverter();

            Assert.Equal((short)1, converter.ConvertFromString("1"));
            // A code outside the list shows as its bare number and reads back the same.
            Assert.Equal("-2", converter.ConvertToString((short)-2));
            Assert.Equal((short)-2, converter.ConvertFromString("-2"));
            Assert.ThrowsAny<Exception>(() => converter.ConvertFromString("fast"));
        }
    }
}
