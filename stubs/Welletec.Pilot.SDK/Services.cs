/*
 * Stand-in for the client SDK: the services that the client hands to the card's fields, with only
 * the members that the library uses.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welletec.Pilot.SDK
{
    public interface IObjectsRepository
    {
        IEnumerable<IPerson> GetPeople();
        IPerson GetCurrentPerson();
        AccessLevel GetCurrentAccess(Guid objectId, int personId);
        Task<IEnumerable<IDataObject>> LoadObjectsAsync(Guid[] ids);
        IObservable<IDataObject> SubscribeObjects2(Guid[] ids);
        IEnumerable<IOrganisationUnit> GetOrganisationUnits();
        IOrganisationUnit GetOrganisationUnit(int id);
        IEnumerable<IType> GetTypes();
    }

    public interface IPilotDialogOptions
    {
        IPilotDialogOptions WithAllowChecking(bool allowChecking);
        IPilotDialogOptions WithAllowMultiSelect(bool allowMultiSelect);
        IPilotDialogOptions WithOkButtonCaption(string caption);
        IPilotDialogOptions WithParentWindow(IntPtr parentWindow);
        IPilotDialogOptions WithCheckedNodes(IEnumerable<object> checkedNodes);
    }

    public interface IPilotDialogService
    {
        IPilotDialogOptions NewOptions();
        IEnumerable<IDataObject> ShowReferenceBookDialog(string configuration, string title, IPilotDialogOptions options);
        IEnumerable<IDataObject> ShowElementBookDialog(string configuration, string title, IPilotDialogOptions options);
        IEnumerable<IOrganisationUnit> ShowPositionSelectorDialog(IPilotDialogOptions options);
    }

    public interface IObjectCardAutoComplete
    {
        void Fill(string attributeName, object value);
    }

    public interface ITransitionManager
    {
    }
}
