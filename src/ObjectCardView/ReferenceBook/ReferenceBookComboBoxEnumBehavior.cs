/*
 * Fills a drop-down with the fixed values listed in the field's configuration, with no repository
 * access or grouping.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;

    using System.Windows;
    using System.Windows.Controls;

    class ReferenceBookComboBoxEnumBehavior
    {
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.RegisterAttached("ViewModel", typeof(CardControlViewModel2), typeof(ReferenceBookComboBoxEnumBehavior), new PropertyMetadata(null, OnViewModelChanged));

        public static CardControlViewModel2 GetViewModel(DependencyObject obj)
        {
            return (CardControlViewModel2)obj.GetValue(ViewModelProperty);
        }

        public static void SetViewModel(DependencyObject obj, CardControlViewModel2 value)
        {
            obj.SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// Parses the attribute configuration when the ViewModel is attached, and editability comes
        /// from that configuration. A target other than a ComboBox raises NotSupportedException,
        /// and a configuration that does not parse leaves the box without handlers.
        /// </summary>
        private static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ComboBox;
            if (comboBox == null)
            {
                throw new NotSupportedException();
            }

            var viewModel = (CardControlViewModel2)e.NewValue;

            IReferenceBookConfiguration config;
            if (!viewModel.AttributeFormatParser.TryParseReferenceBookConfiguration(viewModel.Attribute.Configuration2(), out config))
            {
                return;
            }

            comboBox.IsReadOnly = !config.IsEditable;

            // ItemsSource is set to the same configured values on every opening, so the list stays
            // empty until the user first opens it.
            comboBox.DropDownOpened += (o, a) =>
            {
                comboBox.ItemsSource = config.Values;
            };
        }
    }
}
