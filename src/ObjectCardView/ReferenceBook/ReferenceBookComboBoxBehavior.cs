/*
 * Turns a catalog folder from the repository into the grouped item list of a card's drop-down
 * field. Attaching a ViewModel parses the field's configuration and hooks handlers. Each opening
 * of the drop-down starts a ReferenceBookLoader on the configured source, and its Completed event
 * walks the loaded objects into a collection view. Folders become group levels named after them,
 * and leaves become items sorted with ObjectComparer. Choosing an item copies its attributes into
 * other fields of the card.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using Welletec.Pilot.Theme.Tools;
    using IDataObject = Welletec.Pilot.SDK.IDataObject;

    internal static class ReferenceBookComboBoxBehavior
    {
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.RegisterAttached("ViewModel", typeof(CardControlViewModel2), typeof(ReferenceBookComboBoxBehavior), new PropertyMetadata(null, OnViewModelChanged));

        private static readonly DependencyProperty DetachProperty =
            DependencyProperty.RegisterAttached("Detach", typeof(Action), typeof(ReferenceBookComboBoxBehavior));

        public static CardControlViewModel2 GetViewModel(DependencyObject obj)
        {
            return (CardControlViewModel2)obj.GetValue(ViewModelProperty);
        }

        public static void SetViewModel(DependencyObject obj, CardControlViewModel2 value)
        {
            obj.SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// A target other than a ComboBox raises NotSupportedException. The handlers of an earlier
        /// view model are removed first. If there is no view model or the configuration does not
        /// parse, no handlers are attached.
        /// </summary>
        private static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ComboBox;
            if (comboBox == null)
            {
                throw new NotSupportedException();
            }

            (comboBox.GetValue(DetachProperty) as Action)?.Invoke();
            var viewModel = (CardControlViewModel2)e.NewValue;

            IReferenceBookConfiguration config;
            if (viewModel == null || !viewModel.AttributeFormatParser.TryParseReferenceBookConfiguration(viewModel.Attribute.Configuration2(), out config))
            {
                return;
            }

            comboBox.IsReadOnly = !config.IsEditable;
            
            // A new loader is made on every opening, so the list is rebuilt from the repository
            // each time. The loading flag stays on until Completed fires.
            EventHandler opened = (o, a) =>
            {
                ComboBoxEx.SetIsLoading(comboBox, true);

                var loader = new ReferenceBookLoader(viewModel.Repository);
                loader.Completed += (l, args) =>
                                        {
                                            // Completed is raised through the dispatcher, so this
                                            // runs on the UI thread. Disposing the loader first
                                            // ends its subscription.
                                            loader.Dispose();

                                            // ReSharper disable once AccessToDisposedClosure
                                            comboBox.ItemsSource = GetCollectionView(config.Source, args.Objects, config.StringFormat, config.ElementsTypes.ToList(), viewModel.AttributeFormatParser);
                                            ComboBoxEx.SetIsLoading(comboBox, false);
                                        };

                loader.Load(config.Source);
            };
            comboBox.DropDownOpened += opened;

            // При выборе объекта из справочником: если в карточке есть поля, которые должны быть заполнены
            // атрибутами выбранного объекта, то заполяем их.
            SelectionChangedEventHandler selected = (o, a) =>
                                         {
                                             var selectedObject = comboBox.SelectedItem as ReferenceBookItem;
                                             if (selectedObject != null)
                                             {
                                                 foreach (var pair in selectedObject.Object.Attributes)
                                                 {
                                                     // Every attribute of the chosen object goes to
                                                     // AutoComplete.Fill, except one named like this
                                                     // field's own attribute.
                                                     var attrName = viewModel.Attribute.Name;
                                                     if (attrName != pair.Key)
                                                     {
                                                         viewModel.AutoComplete.Fill(pair.Key, pair.Value);
                                                     }
                                                 }
                                             }
                                         };
            comboBox.SelectionChanged += selected;
            comboBox.SetValue(DetachProperty, (Action)(() =>
            {
                comboBox.DropDownOpened -= opened;
                comboBox.SelectionChanged -= selected;
            }));
        }

        /// <summary>
        /// Flattens the tree under sourceId into items and adds one grouping level per category
        /// depth. Example: a leaf under folders "A" then "B" gets Categories ["A","B"]; if no path
        /// is deeper, two group descriptions are added, "Categories[0]" and "Categories[1]".
        /// Returns null when no leaf survives filtering, which leaves the drop-down without items.
        /// </summary>
        private static IEnumerable GetCollectionView(Guid sourceId, Dictionary<Guid, IDataObject> objects, string stringFormat, IList<string> typesToShow, IAttributeFormatParser attributeFormatParser)
        {
            var result = new List<ReferenceBookItem>();
            BuildReferenceBookItems(sourceId, objects, new string[] {}, stringFormat, result, typesToShow, attributeFormatParser);

            if (result.Any())
            {
                var cv = new ListCollectionView(result);
                var maxGroupsCount = result.Max(x => x.Categories.Count);

                // Add grouping criteria
                int i = 0;
                while (i < maxGroupsCount)
                {
                    cv.GroupDescriptions.Add(new PropertyGroupDescription(string.Format("Categories[{0}]", i)));
                    i++;
                }

                return cv;
            }

            return null;
        }

        /// <summary>
        /// Walks the tree depth-first. Leaves get a title and a copy of the current category path,
        /// and folders recurse with their display name appended. Union drops a name already in the
        /// path, so folder "A" inside another "A" gives the path ["A"].
        /// </summary>
        private static void BuildReferenceBookItems(Guid parentId, Dictionary<Guid, IDataObject> objects, IList<string> categories, string stringFormat, List<ReferenceBookItem> result, IList<string> typesToShow, IAttributeFormatParser attributeFormatParser)
        {
            var children = GetSortedChildren(parentId, objects, typesToShow);
            if (children == null)
            {
                return;
            }

            foreach (var child in children)
            {
                var displayName = child.DisplayName;

                if (IsLeaf(child))
                {
                    var childTitle = string.IsNullOrEmpty(stringFormat) ? displayName : attributeFormatParser.AttributesFormat(stringFormat, child.Attributes.ToDictionary(x => x.Key, x => x.Value));
                    result.Add(new ReferenceBookItem(child, childTitle, categories.ToList()));
                }
                else
                {
                    BuildReferenceBookItems(child.Id, objects, categories.Union(new[] { displayName }).ToList(), stringFormat, result, typesToShow, attributeFormatParser);
                }
            }
        }

        /// <summary>
        /// Returns null when the parent was not loaded, which ends that branch. Child ids missing
        /// from the dictionary, such as objects the loader's type filter rejected, are skipped.
        /// Folders are always kept. Leaves are kept only if typesToShow is empty or holds their
        /// type name.
        /// </summary>
        private static IEnumerable<IDataObject> GetSortedChildren(Guid parentId, Dictionary<Guid, IDataObject> objects, IList<string> typesToShow)
        {
            IDataObject dataObject;
            if (!objects.TryGetValue(parentId, out dataObject))
            {
                return null;
            }

            var result = dataObject.Children.Where(objects.ContainsKey).Select(x => objects[x]).Where(x => !typesToShow.Any() || !IsLeaf(x) || typesToShow.Contains(x.Type.Name)).ToList();
            result.Sort(new ObjectComparer());
            return result;
        }

        /// <summary>
        /// A leaf is an object whose type allows no child types, even if the object has children. A
        /// folder whose type has child types is still walked when it is empty, and it simply adds
        /// nothing.
        /// </summary>
        private static bool IsLeaf(IDataObject obj)
        {
            return !obj.Type.Children.Any();
        }
    }

}
