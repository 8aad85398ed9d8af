/*
 * View model behind one attribute editor on an object card. It holds the current value, a DValue
 * snapshot of the initial value for change detection, the display format and culture, and
 * read-only and validation flags, raising change notifications for binding. For reference-book
 * attributes it opens selection dialogs and writes the chosen entries back as one "; "-joined
 * string, optionally auto-filling other card fields. For element-book attributes it stores the
 * selected object ids as a string array and reloads a joined title asynchronously whenever Value
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Welletec.Pilot.SDK.Controls3.Commands;
using Welletec.Pilot.SDK.Controls3.ObjectCardView.ElementBook;
using Welletec.Pilot.SDK.Controls3.Tools;
using Welletec.Pilot.Theme.Tools;

namespace Welletec.Pilot.SDK.Controls3.ObjectCardView
{
    public class CardControlViewModel2: PropertyChangedBase, ISingleValidationErrorHandler
    {        
        protected readonly IType _type;
        protected readonly IPilotDialogService _dialogService;
        protected readonly IObjectsRepository _repository;
        protected readonly IAttributeFormatParser _attributeFormatParser;

        /// <summary>
        /// Set only for ElementBook attributes, by InitializeElementBook; null for other attribute
        /// types.
        /// </summary>
        private IElementBookConfiguration _elementBookConfiguration;
        private IElementBookUtils _elementBookUtils;

        private object? _value;

        private bool _hasValidationError;
        private bool _isReadOnly;

        /// <summary>
        /// Snapshot of the constructor value that IsDataChanged compares the current Value against.
        /// </summary>
        private readonly DValue _originalValue;

        private string? _format;
        private string? _culture;
        private bool _isElementBookEnabled;
        private string _elementBookTitle;

        /// <summary>
        /// Supplies the parent window handle for the dialogs opened by this view model.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        public CardControlViewModel2(IAttribute attribute, IType type, object? initValue, bool isReadOnly, IPilotDialogService dialogService, IObjectsRepository repository,
            IObjectCardAutoComplete autoComplete, IAttributeFormatParser attributeFormatParser, ITransitionManager transitionManager, bool editMode)
        {
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _attributeFormatParser = attributeFormatParser ?? throw new ArgumentNullException(nameof(attributeFormatParser));
            TransitionManager = transitionManager ?? throw new ArgumentNullException(nameof(transitionManager));
            AutoComplete = autoComplete ?? throw new ArgumentNullException(nameof(autoComplete));
            Attribute = attribute ?? throw new ArgumentNullException(nameof(attribute));
            _type = type;
            EditMode = editMode;

            _originalValue = DValue.GetDValue(initValue);
            // Writes the field, not the property, so no notification is raised here; the
            // element-book title is loaded by InitializeElementBook instead.
            _value = initValue;
            IsReadOnly = isReadOnly;

            if (attribute.Type == AttributeType.ElementBook)
            {
                // Must follow the assignment of Attribute, because InitializeElementBook reads
                // Attribute.Configuration2().
                InitializeElementBook(initValue, repository);
            }

            Format = _attributeFormatParser.GetAttributeFormat(attribute.Configuration2());
            if (_originalValue != null)
            {
                // A date value with no configured format falls back to the current culture's short
                // date pattern, e.g. "M/d/yyyy" under en-US.
                if (_originalValue.DateValue is not null && Format == null)
                    Format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }

            Culture = _attributeFormatParser.GetAttributeFormatCulture(attribute.Configuration2());
        }

        private void InitializeElementBook(object? initValue, IObjectsRepository repository)
        {
            _attributeFormatParser.TryParseElementBookConfiguration(Attribute.Configuration2(), out _elementBookConfiguration);

            _elementBookUtils = new ElementBookUtils(repository);
            // Must be set before the title load below, since ShowElementBookTitleAsync returns at
            // once while this is false.
            IsElementBookEnabled = _elementBookConfiguration?.Description != null;
            // Started without awaiting; the constructor returns before the title arrives.
            ShowElementBookTitleAsync(initValue);
        }

        private static bool IsReadOnlyReferenceBookAttribute(IAttribute attribute, IAttributeFormatParser attributeFormatParser)
        {
            if (attribute.Configuration2() is null)
                      return false;
            var result = attributeFormatParser.TryParseReferenceBookConfiguration(attribute.Configuration2(), out var configuration);
            // True only when the configuration parses and is marked not editable; attributes
            // without a configuration, or whose configuration fails to parse, count as editable.
            return result && !configuration.IsEditable;
        }

        /// <summary>
        /// Parses the configuration again on every read.
        /// </summary>
        public bool IsNotEditableReferenceBookAttribute => IsReadOnlyReferenceBookAttribute(Attribute, _attributeFormatParser);

        public IObjectsRepository Repository => _repository;

        public IObjectCardAutoComplete AutoComplete { get; }

        public ITransitionManager TransitionManager { get; }

        public IType Type => _type;

        public bool IsDataChanged
        {
            get
            {
                // Converts the current Value the same way as the snapshot, then compares the two
                // with Equals.
                var dValue = DValue.GetDValue(Value);
                return !_originalValue.Equals(dValue);
            }
        }

        public IAttribute Attribute { get; }

        public IAttributeFormatParser AttributeFormatParser => _attributeFormatParser;

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                NotifyOfPropertyChange(nameof(IsReadOnly));
            }
        }

        public object? Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;

                if (Attribute.Type == AttributeType.ElementBook)
                {
                    // Starts a title load for every new value without awaiting it; the load later
                    // drops its result if Value has changed again meanwhile.
                    _ = ShowElementBookTitleAsync(value);
                }

                NotifyOfPropertyChange(nameof(Value));
            }
        }

        public string? Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
                NotifyOfPropertyChange(nameof(Format));
            }
        }

        public string? Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                _culture = value;
                NotifyOfPropertyChange(nameof(Culture));
            }
        }

        public bool HasValidationError
        {
            get
            {
                return _hasValidationError;
            }
            set
            {
                _hasValidationError = value;
                NotifyOfPropertyChange(nameof(HasValidationError));
            }
        }

        public string? ElementBookTitle
        {
            get
            {
                return _elementBookTitle;
            }
            set
            {
                _elementBookTitle = value;
                NotifyOfPropertyChange(nameof(ElementBookTitle));
            }
        }

        public bool IsElementBookEnabled
        {
            get
            {
                return _isElementBookEnabled;
            }
            set
            {
                _isElementBookEnabled = value;
                NotifyOfPropertyChange(nameof(IsElementBookEnabled));
            }
        }

        public string? Error { get; set; }

        /// <summary>
        /// Each read builds a new DelegateCommand.
        /// </summary>
        public ICommand ShowReferenceBookViewCommand => new DelegateCommand(ShowReferenceBookView);

        public ICommand ShowElementBookViewCommand => new DelegateCommand(ShowElementBookView);

        public bool EditMode { get; }

        public IElementBookConfiguration ElementBookConfiguration => _elementBookConfiguration;

        private void ShowElementBookView()
        {
            // Element-book values are arrays of Guid strings; they become the dialog's initially
            // checked nodes, or none when Value is not a string array.
            var currentAttrGuids = (Value as string[])?.Select(n => Guid.Parse(n))?.ToList() ?? new List<Guid>();

            var options = _dialogService.NewOptions();
            options.WithAllowChecking(true);
            options.WithParentWindow(GetActiveWindow());
            options.WithAllowMultiSelect(_elementBookConfiguration.Description.AllowMultiSelect);
            options.WithCheckedNodes(currentAttrGuids.Cast<object>());

            var res = _dialogService.ShowElementBookDialog(Attribute.Configuration2(), _type.Name + "-" + Attribute.Name, options);

            if (res != null)
            {
                // The selected objects' ids become a new string array, which through the setter
                // also reloads the title.
                Value =res.Select(n=>n.Id.ToString()).ToArray();
            }
        }

        private void ShowReferenceBookView()
        {
            if (!_attributeFormatParser.TryParseReferenceBookConfiguration(Attribute.Configuration2(), out var configuration))
                return;

            // Org-unit references use the position selector instead: each chosen position maps to
            // the name of its first person, the names are joined with "; ", and nothing changes
            // when no position was chosen.
            if (configuration.Kind == RefBookKind.OrgUnits)
            {
                var positions = _dialogService.NewOptions()
                    .WithAllowChecking(true)
                    .WithAllowMultiSelect(true)
                    .WithOkButtonCaption("Ok")
                    .WithParentWindow(GetActiveWindow());

                var persons = _dialogService.ShowPositionSelectorDialog(positions).Select(x => GetEffectiveAttributeTitle(x.Id)).ToList();
                if (!persons.Any())
                    return;

                Value = string.Join("; ", persons);
                return;
            }

            var options = _dialogService.NewOptions();
            options.WithAllowChecking(true);
            options.WithParentWindow(GetActiveWindow());
            options.WithAllowMultiSelect(configuration.AllowMultiSelect);

            var values = _dialogService.ShowReferenceBookDialog(Attribute.Configuration2(), _type.Name + "-" + Attribute.Name, options).ToList();

            if (!values.Any())
                return;

            // Each entry's text is built by AttributesFormat when the configuration has a
            // StringFormat, otherwise it is the object's DisplayName.
            var result = values.Select(n => GetEffectiveAttributeTitle(n, configuration.StringFormat));
            Value = string.Join("; ", result);

            // Only a single selection auto-fills the card: each attribute of that object is passed
            // to AutoComplete.Fill under its key.
            if (values.Count() == 1)
            {
                foreach (KeyValuePair<string, object?> pair in values.First().Attributes)
                {
                    AutoComplete.Fill(pair.Key, pair.Value);
                }
            }
        }

        private string GetEffectiveAttributeTitle(IDataObject obj, string? stringFormat)
        {
            if (!string.IsNullOrEmpty(stringFormat))
            {
                return _attributeFormatParser.AttributesFormat(stringFormat, obj.Attributes.ToDictionary(x => x.Key, x => x.Value));
            }

            return obj.DisplayName;
        }

        private string GetEffectiveAttributeTitle(int orgUnitId)
        {
            // Among people holding the position, picks the one with the lowest Order for it; an
            // empty string is returned when nobody holds it.
            var person = _repository.GetPeople().ToList()
                .Where(p => p.Positions.Select(m => m.Position).Contains(orgUnitId))
                .OrderBy(o => o.Positions.First(x => x.Position == orgUnitId).Order)
                .FirstOrDefault();

            if (person != null)
            {
                return person.DisplayName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Does nothing unless element books are enabled and the value is a string array; an empty
        /// array clears the title without loading.
        /// </summary>
        private async Task ShowElementBookTitleAsync(object? attrValue)
        {
            if (!IsElementBookEnabled)
                return;
            if(attrValue is not string[] value)
                return;

            if (!value.Any())
            {
                ElementBookTitle = string.Empty;

                return;
            }

            var linkedObjects = await _repository.LoadObjectsAsync(value.Select(id => Guid.Parse(id)).ToArray());
            // A reference comparison: if Value was replaced while loading, this result is stale
            // and dropped, so a slow earlier load cannot overwrite the title of a newer value.
            if (attrValue != _value)
                return;

            // Only objects that CanCreateElementBook accepts for the configured description appear
            // in the title, each formatted by its StringFormat.
            var attributeTitles = linkedObjects.Where(o => _elementBookUtils.CanCreateElementBook(o, _elementBookConfiguration.Description))
                .Select(n => _elementBookUtils.GetEffectiveAttributeTitle(n, _elementBookConfiguration.Description.StringFormat));

            ElementBookTitle = string.Join("; ", attributeTitles);
        }
    }
}
