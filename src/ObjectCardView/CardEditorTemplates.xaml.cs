/*
 * Serves the card's editor templates from a XAML resource dictionary that InitializeComponent
 * loads. Each property looks up the entry whose key is its own name through nameof, so a property
 * and its XAML key must be renamed together.
 */
using System.Windows;

namespace Welletec.Pilot.SDK.Controls3.ObjectCardView
{
    public partial class CardEditorTemplates : ResourceDictionary
    {
        private static CardEditorTemplates _instance;

        public CardEditorTemplates()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The shared instance is made on first read and reused after that; the public constructor
        /// still lets a caller build a separate copy, which loads the XAML again.
        /// </summary>
        public static CardEditorTemplates Instance => _instance ??= new CardEditorTemplates();

        /// <summary>
        /// The dictionary's indexer gives null for a missing key, so the property then returns
        /// null; an entry that is not a DataTemplate makes the cast throw.
        /// </summary>
        public DataTemplate StringEditTemplate => (DataTemplate)this[nameof(StringEditTemplate)];

        public DataTemplate ReferenceBookDialogEditTemplate => (DataTemplate)this[nameof(ReferenceBookDialogEditTemplate)];

        public DataTemplate ReferenceBookComboBoxEditTemplate => (DataTemplate)this[nameof(ReferenceBookComboBoxEditTemplate)];

        public DataTemplate ReferenceBookComboBoxEnumEditTemplate => (DataTemplate)this[nameof(ReferenceBookComboBoxEnumEditTemplate)];

        public DataTemplate ReferenceBookComboBoxOrgUnitEditTemplate => (DataTemplate)this[nameof(ReferenceBookComboBoxOrgUnitEditTemplate)];

        public DataTemplate ReferenceBookComboBoxTypeEditTemplate => (DataTemplate)this[nameof(ReferenceBookComboBoxTypeEditTemplate)];

        public DataTemplate LongEditTemplate => (DataTemplate)this[nameof(LongEditTemplate)];

        public DataTemplate DoubleEditTemplate => (DataTemplate)this[nameof(DoubleEditTemplate)];

        public DataTemplate DateEditTemplate => (DataTemplate)this[nameof(DateEditTemplate)];

        public DataTemplate DecimalEditTemplate => (DataTemplate)this[nameof(DecimalEditTemplate)];

        public DataTemplate NumeratorStringEditTemplate => (DataTemplate)this[nameof(NumeratorStringEditTemplate)];

        public DataTemplate NumeratorEditTemplate => (DataTemplate)this[nameof(NumeratorEditTemplate)];

        public DataTemplate StateEditTemplate => (DataTemplate)this[nameof(StateEditTemplate)];

        public DataTemplate OrgUnitEditTemplate => (DataTemplate)this[nameof(OrgUnitEditTemplate)];

        public DataTemplate ElementBookEditTemplate => (DataTemplate)this[nameof(ElementBookEditTemplate)];
    }
}
