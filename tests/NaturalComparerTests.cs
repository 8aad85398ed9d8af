/*
 * Checks NaturalComparer.Compare, which orders digit runs by their numeric value, ignores letter
 * case and accepts null.
 */
using Welletec.Pilot.SDK.Controls3.Tools;
using Xunit;

namespace Welletec.Pilot.SDK.Controls3.Tests
{
    public class NaturalComparerTests
    {
        [Fact]
        public void ComparesNumbersAsNumbersAndIgnoresCase()
        {
            Assert.True(NaturalComparer.Compare("item 9", "item 10") < 0);
            Assert.Equal(0, NaturalComparer.Compare("Item 7", "item 7"));
        }

        [Fact]
        public void PutsALeadingZeroFirstAndNullBeforeText()
        {
            // Both strings have the value two, so the form with the leading zero sorts first.
            Assert.True(NaturalComparer.Compare("02", "2") < 0);
            // Null sorts before any text and equals another null.
            Assert.True(NaturalComparer.Compare(null, "a") < 0);
            Assert.Equal(0, NaturalComparer.Compare(null, null));
        }
    }
}
