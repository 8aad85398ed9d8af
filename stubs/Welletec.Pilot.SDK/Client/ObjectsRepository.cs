/*
 * Stand-in for the client program's repository: it holds the objects, types, people and
 * organisation units that it is given, in memory, and the access granted per object and person.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welletec.Pilot.SDK.Stubs
{
    public class ObjectsRepository : IObjectsRepository
    {
        private readonly Dictionary<(Guid, int), AccessLevel> _access = new();

        public Dictionary<Guid, IDataObject> Objects { get; } = new();
        public List<IType> Types { get; } = new();
        public List<IPerson> People { get; } = new();
        /// <summary>The root unit first.</summary>
        public List<IOrganisationUnit> OrganisationUnits { get; } = new();
        public IPerson CurrentPerson { get; set; }

        public void Add(params IDataObject[] objects)
        {
            foreach (var obj in objects)
                Objects[obj.Id] = obj;
        }

        public void Grant(Guid objectId, int personId, AccessLevel access) => _access[(objectId, personId)] = access;

        public IEnumerable<IPerson> GetPeople() => People;

        public IPerson GetCurrentPerson() => CurrentPerson;

        public AccessLevel GetCurrentAccess(Guid objectId, int personId) => _access.GetValueOrDefault((objectId, personId));

        public Task<IEnumerable<IDataObject>> LoadObjectsAsync(Guid[] ids) => Task.FromResult(Held(ids));

        public IObservable<IDataObject> SubscribeObjects2(Guid[] ids) => new HeldObjects(Held(ids));

        public IEnumerable<IOrganisationUnit> GetOrganisationUnits() => OrganisationUnits;

        public IOrganisationUnit GetOrganisationUnit(int id) => OrganisationUnits.First(u => u.Id == id);

        public IEnumerable<IType> GetTypes() => Types;

        public IEnumerable<IDataObject> Held(IEnumerable<Guid> ids) => ids.Where(Objects.ContainsKey).Select(id => Objects[id]).ToList();

        /// <summary>
        /// Sends each held object to a subscriber at once, as a repository that has them at hand.
        /// </summary>
        private class HeldObjects : IObservable<IDataObject>, IDisposable
        {
            private readonly IEnumerable<IDataObject> _objects;

            public HeldObjects(IEnumerable<IDataObject> objects)
            {
                _objects = objects;
            }

            public IDisposable Subscribe(IObserver<IDataObject> observer)
            {
                foreach (var obj in _objects)
                    observer.OnNext(obj);
                return this;
            }

            public void Dispose()
            {
            }
        }
    }
}
