/*
 * Stand-in for the client program's dialogs: it stands for the user's choice. The caller sets
 * which object ids or position ids the user picks; the dialogs give the held ones, only the first
 * when multi-select is off. An empty choice stands for a cancelled dialog. The options that a
 * dialog was given are kept for a run to see.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Pilot.SDK.Stubs
{
    public class DialogService : IPilotDialogService
    {
        private readonly ObjectsRepository _repository;

        public DialogService(ObjectsRepository repository)
        {
            _repository = repository;
        }

        public List<Guid> ChosenObjects { get; } = new();
        public List<int> ChosenPositions { get; } = new();
        public DialogOptions Options { get; private set; }

        public IPilotDialogOptions NewOptions() => new DialogOptions();

        public IEnumerable<IDataObject> ShowReferenceBookDialog(string configuration, string title, IPilotDialogOptions options) =>
            Pick(_repository.Held(ChosenObjects), options);

        /// <summary>
        /// A cancelled element book dialog gives null, as its caller expects.
        /// </summary>
        public IEnumerable<IDataObject> ShowElementBookDialog(string configuration, string title, IPilotDialogOptions options)
        {
            var picked = Pick(_repository.Held(ChosenObjects), options);
            return picked.Any() ? picked : null;
        }

        public IEnumerable<IOrganisationUnit> ShowPositionSelectorDialog(IPilotDialogOptions options) =>
            Pick(_repository.OrganisationUnits.Where(u => ChosenPositions.Contains(u.Id)), options);

        private IEnumerable<T> Pick<T>(IEnumerable<T> chosen, IPilotDialogOptions options)
        {
            Options = (DialogOptions)options;
            return Options.AllowMultiSelect ? chosen.ToList() : chosen.Take(1).ToList();
        }
    }

    public class DialogOptions : IPilotDialogOptions
    {
        public bool AllowMultiSelect { get; private set; }
        public IEnumerable<object> CheckedNodes { get; private set; } = new List<object>();

        public IPilotDialogOptions WithAllowChecking(bool allowChecking) => this;

        public IPilotDialogOptions WithAllowMultiSelect(bool allowMultiSelect)
        {
            AllowMultiSelect = allowMultiSelect;
            return this;
        }

        public IPilotDialogOptions WithOkButtonCaption(string caption) => this;

        public IPilotDialogOptions WithParentWindow(IntPtr parentWindow) => this;

        public IPilotDialogOptions WithCheckedNodes(IEnumerable<object> checkedNodes)
        {
            CheckedNodes = checkedNodes.ToList();
            return this;
        }
    }
}
