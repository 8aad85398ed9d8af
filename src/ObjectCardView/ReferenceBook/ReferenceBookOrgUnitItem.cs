/*
 * One entry of the organisation picker: the shown text and the department path used for grouping.
 * It holds no id, so a selection gives back only the text. Null arguments raise
 * ArgumentNullException, and categories is copied.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Collections.Generic;

    public class ReferenceBookOrgUnitItem
    {
        public ReferenceBookOrgUnitItem(string title, IEnumerable<string> categories)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }

            if (categories == null)
            {
                throw new ArgumentNullException("categories");
            }

            Title = title;
            Categories = new List<string>(categories);
        }

        public string Title { get; private set; }

        public List<string> Categories { get; private set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
