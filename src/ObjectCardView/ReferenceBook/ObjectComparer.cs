/*
 * Orders catalog objects for the picker: first by the type's Sort value, then by display name
 * through NaturalComparer, and finally by the two hash codes.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Tools;

    internal class ObjectComparer : IComparer<IDataObject>, IComparer
    {
        private readonly int _direction;

        public ObjectComparer(bool ascending = true)
        {
            _direction = ascending ? 1 : -1;
        }

        public int Compare(IDataObject x, IDataObject y)
        {
            var result = x.Type.Sort.CompareTo(y.Type.Sort);
            if (result != 0)
            {
                return result;
            }

            result = NaturalComparer.Compare(x.DisplayName, y.DisplayName);
            if (result != 0)
            {
                // The direction flips only the name and hash steps; types always stay ascending by
                // Sort.
                return _direction * result;
            }

            return _direction * x.GetHashCode().CompareTo(y.GetHashCode());
        }

        /// <summary>
        /// This overload serves APIs that take a non-generic IComparer. Both arguments are cast
        /// with as before the typed comparison.
        /// </summary>
        public int Compare(object x, object y)
        {
            var dataObject1 = x as IDataObject;
            var dataObject2 = y as IDataObject;
            return Compare(dataObject1, dataObject2);
        }
    }
}
