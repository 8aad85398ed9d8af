/*
 * Checks that ObjectComparer orders data objects first by their type's Sort value and then by
 * display name compared naturally. It also checks that the false argument reverses only the name
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook;
using Welletec.Pilot.SDK.Stubs;
using Xunit;

namespace Welletec.Pilot.SDK.Controls3.Tests
{
    public class ObjectComparerTests
    {
        [Fact]
        public void SortsByTypeThenNaturallyByNameAndDescendingFlipsOnlyNames()
        {
            var first = new ObjectType { Sort = 1 };
            var second = new ObjectType { Sort = 2 };
            var folder = new DataObject { DisplayName = "a", Type = second };
            var item10 = new DataObject { DisplayName = "item 10", Type = first };
            var item9 = new DataObject { DisplayName = "item 9", Type = first };
            var objects = new List<IDataObject> { folder, item10, item9 };

            // item9 and item10 have type Sort 1, so both precede folder with Sort 2, and "item 9"
            // precedes "item 10" because 9 < 10.
            Assert.Equal(new[] { item9, item10, folder }, objects.OrderBy(o => o, new ObjectComparer()));
            // The two items swap, but folder stays last because the type order is not reversed.
            Assert.Equal(new[] { item10, item9, folder }, objects.OrderBy(o => o, new ObjectComparer(false)));
        }
    }
}
