/*
 * Loads a catalog subtree asynchronously by subscribing to the repository. Starting at a source
 * object, each arriving object whose type passes ListViewTypeFilter is kept, and its listed
 * children are subscribed in turn. A set of pending ids tracks what has been requested but not yet
 * received. When that set empties, Completed is raised on the UI dispatcher with a copy of
 * everything kept.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using IDataObject = Welletec.Pilot.SDK.IDataObject;

    public class ReferenceBookLoader : IObserver<IDataObject>, IDisposable
    {
        public class ReferenceBookLoadedEventArgs : EventArgs
        {
            public ReferenceBookLoadedEventArgs(Dictionary<Guid, IDataObject> objects)
            {
                Objects = objects;
            }

            public Dictionary<Guid, IDataObject> Objects { get; private set; }
        }

        public event EventHandler<ReferenceBookLoadedEventArgs> Completed;

        private Guid _sourceId;
        private IDisposable _subscription;
        private readonly ConcurrentBag<IDisposable> _childSubscriptions = new ConcurrentBag<IDisposable>();
        /// <summary>
        /// _loaded holds the accepted objects. _toLoad serves as a concurrent set of requested ids,
        /// and its byte values are not used.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IDataObject> _loaded = new ConcurrentDictionary<Guid, IDataObject>();
        private readonly ConcurrentDictionary<Guid, byte> _toLoad = new ConcurrentDictionary<Guid, byte>();
        private readonly IObjectsRepository _repository;
        private readonly ListViewTypeFilter _filter;

        public ReferenceBookLoader(IObjectsRepository repository)
        {
            _repository = repository;
            _filter = new ListViewTypeFilter(() => _repository);
        }

        public void Load(Guid sourceId)
        {
            _sourceId = sourceId;
            StartLoad();
        }

        private void StartLoad()
        {
            _toLoad[_sourceId] = 0;
            _subscription = _repository.SubscribeObjects2(new[] { _sourceId }).Subscribe(this);
        }

        /// <summary>
        /// Trace: Load(S) leaves {S} pending. S arrives with children c1 and c2, so pending becomes
        /// {c1, c2}. Each arrival removes its own id, and the arrival that empties the set
        /// completes the load; an object that was not pending completes nothing. Objects rejected
        /// by the filter are not kept, and their children are never requested.
        /// </summary>
        public void OnNext(IDataObject value)
        {
            byte dummy;
            if (_loaded.ContainsKey(value.Id))
            {
                if (_toLoad.TryRemove(value.Id, out dummy) && !_toLoad.Any())
                {
                    OnCompleted();
                }

                return;
            }

            var match = _filter.Matches(value.Type.Id);
            if (match)
            {
                _loaded[value.Id] = value;
            }

            var pending = _toLoad.TryRemove(value.Id, out dummy);

            if (match && ChildrenFilters.GetChildrenForListView(value, _repository).Any())
            {
                var toLoad = ChildrenFilters.GetChildrenForListView(value, _repository).ToList();
                foreach (var id in toLoad)
                {
                    _toLoad[id] = 0;
                }

                _childSubscriptions.Add(_repository.SubscribeObjects2(toLoad.ToArray()).Subscribe(this));
            }

            if (pending && !_toLoad.Any())
            {
                OnCompleted();
            }
        }

        /// <summary>
        /// An error ends the load early, and Completed still fires with whatever was kept.
        /// </summary>
        public void OnError(Exception error)
        {
            OnCompleted();
        }

        public void OnCompleted()
        {
            if (Completed != null)
            {
                Application.Current.Dispatcher.BeginInvoke((Action) (() => Completed(this, new ReferenceBookLoadedEventArgs(_loaded.ToDictionary(x => x.Key, x => x.Value)))));
            }
        }

        public void Dispose()
        {
            _subscription?.Dispose();
            foreach (var subscription in _childSubscriptions)
            {
                subscription.Dispose();
            }
        }
    }
}
