/*
 * Decides whether an element book can be built for an object, and picks the title to show for an
 * object. The current person is read once in the constructor and used for every access check.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ElementBook
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class ElementBookUtils : IElementBookUtils
    {
        private IObjectsRepository _repository;
        private IPerson _person;

        public ElementBookUtils(IObjectsRepository repository)
        {
            _repository = repository;
            _person = _repository.GetCurrentPerson();
        }

        /// <summary>
        /// Returns false when the object is not fully loaded, is permanently deleted, is in the
        /// recycle bin, or lacks the View flag for that person. Otherwise returns true when no
        /// element types are configured or the object's type name is listed.
        /// </summary>
        public bool CanCreateElementBook(IDataObject obj, IElementBookDescription config)
        {
            if (obj.State != DataState.Loaded || obj.ObjectStateInfo.State == ObjectState.DeletedPermanently ||
                obj.ObjectStateInfo.State == ObjectState.InRecycleBin)
            {
                return false;
            }

            var accessLevel = _repository.GetCurrentAccess(obj.Id, _person.Id);
            if (!accessLevel.HasFlag(AccessLevel.View))
            {
                return false;
            }

            return config.ElementsTypes == null || !config.ElementsTypes.Any() || config.ElementsTypes.Contains(obj.Type.Name);
        }
        
        /// <summary>
        /// A non-empty format is filled from the object's attributes with the current thread
        /// culture; otherwise the display name is returned.
        /// </summary>
        public string GetEffectiveAttributeTitle(IDataObject obj, string stringFormat)
        {
            if (!string.IsNullOrEmpty(stringFormat))
            {
                return DictionaryStringFormatterEx.Format(stringFormat, (IReadOnlyDictionary<string, object>)obj.Attributes, Thread.CurrentThread.CurrentCulture, true);
            }
            return obj.DisplayName;
        }
    }
}
