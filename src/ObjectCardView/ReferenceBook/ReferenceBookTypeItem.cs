/*
 * Wraps an object type for the type picker, keeping its numeric Id and Title. Categories is always
 * empty, so these items never form groups. ToString gives the title.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Collections.Generic;

    public class ReferenceBookTypeItem
    {
        public ReferenceBookTypeItem(IType type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            Title = type.Title;
            Id = type.Id;
            Categories = new List<string>();
        }

        public int Id { get; private set; }

        public string Title { get; private set; }

        public List<string> Categories { get; private set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
