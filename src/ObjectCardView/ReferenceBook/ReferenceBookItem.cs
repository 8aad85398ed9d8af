/*
 * One selectable catalog entry: the source object, its shown title and the folder path that the
 * collection view groups by. Null for any argument raises ArgumentNullException. Categories is
 * copied, so later edits to the caller's list do not reach the item, and ToString gives the title
 * shown in the ComboBox.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Collections.Generic;

    internal class ReferenceBookItem
    {
        public ReferenceBookItem(IDataObject obj, string title, IEnumerable<string> categories)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            if (title == null)
            {
                throw new ArgumentNullException("title");
            }

            if (categories == null)
            {
                throw new ArgumentNullException("categories");
            }

            Object = obj;
            Title = title;
            Categories = new List<string>(categories);
        }

        public IDataObject Object { get; private set; }

        public string Title { get; private set; }

        public List<string> Categories { get; private set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
