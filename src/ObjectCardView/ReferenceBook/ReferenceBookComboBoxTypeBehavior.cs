/*
 * Fills a drop-down with object types from the repository, leaving out service and deleted types.
 * The list is set when the control loads, not when it opens, and text search ignores case. Which
 * types are offered depends on the field's attribute name.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    internal class ReferenceBookComboBoxTypeBehavior
    {
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.RegisterAttached("ViewModel", typeof(CardControlViewModel2), typeof(ReferenceBookComboBoxTypeBehavior), new PropertyMetadata(null, OnViewModelChanged));

        public static CardControlViewModel2 GetViewModel(DependencyObject obj)
        {
            return (CardControlViewModel2)obj.GetValue(ViewModelProperty);
        }

        public static void SetViewModel(DependencyObject obj, CardControlViewModel2 value)
        {
            obj.SetValue(ViewModelProperty, value);
        }

        private static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ComboBox;

            if (comboBox == null)
            {
                throw new NotSupportedException();
            }

            var viewModel = (CardControlViewModel2)e.NewValue;

            // Loaded can fire more than once, for example when the control re-enters the visual
            // tree, and the list is rebuilt each time.
            comboBox.Loaded += (o, a) =>
            {
                comboBox.ItemsSource = GetCollection(viewModel);
                comboBox.IsTextSearchCaseSensitive = false;
            };
        }

        private static IEnumerable GetCollection(CardControlViewModel2 viewModel)
        {
            var repository = viewModel.Repository;
            var items = new List<ReferenceBookTypeItem>();

            var types = repository.GetTypes().Where(t => (!t.IsService) && (!t.IsDeleted));
            // For the attribute with this exact name, only types that are mountable and have files
            // are offered. Every other attribute gets the types whose Kind is TypeKind.None.
            // Repository order is kept, and no grouping is set.
            var itemTypes = (viewModel.Attribute.Name == "Document_template_type_id_0D8595C0-45CF-4C98-8AB2-EE5C9276DE3E")
                                ? types.Where(t => t.IsMountable && t.HasFiles)
                                : types.Where(t => t.Kind == TypeKind.None);
            items.AddRange(itemTypes.Select(t => new ReferenceBookTypeItem(t)));

            return items;
        }
    }
}
