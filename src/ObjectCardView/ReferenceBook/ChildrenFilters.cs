/*
 * Gives the children of a catalog object that the loader walks into.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Collections.Generic;

    internal static class ChildrenFilters
    {
        public static IEnumerable<Guid> GetChildrenForListView(IDataObject obj, IObjectsRepository repository)
        {
            return obj.Children;
        }
    }
}
