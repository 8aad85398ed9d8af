/*
 * Tells which objects the catalog loader keeps: those whose type the repository has and that is
 * not a service type.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Linq;

    internal class ListViewTypeFilter
    {
        private readonly Func<IObjectsRepository> _repository;

        public ListViewTypeFilter(Func<IObjectsRepository> repository)
        {
            _repository = repository;
        }

        public bool Matches(int typeId)
        {
            return _repository().GetTypes().Any(t => t.Id == typeId && !t.IsService);
        }
    }
}
