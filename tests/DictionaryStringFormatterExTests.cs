/*
 * Checks the string extension Format, which fills {name} and {name:spec} placeholders from an
 * attribute dictionary under a given culture.
 */
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace Welletec.Pilot.SDK.Controls3.Tests
{
    public class DictionaryStringFormatterExTests
    {
        private static readonly Dictionary<string, object> Attributes = new()
        {
            ["code"] = "A-1",
            ["price"] = 12.5m
        };

        [Fact]
        public void FillsAttributesWithTheirFormatSpec()
        {
            Assert.Equal("A-1: 12.50", "{code}: {price:F2}".Format(Attributes, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void SkipsAMissingAttributeOrGivesEmptyWhenSkippingIsOff()
        {
            // By default, the missing placeholder and its space are dropped. Passing false gives
            // an empty result for the whole string instead.
            Assert.Equal("A-1", "{code} {missing}".Format(Attributes, CultureInfo.InvariantCulture));
            Assert.Equal(string.Empty, "{code} {missing}".Format(Attributes, CultureInfo.InvariantCulture, false));
        }
    }
}
