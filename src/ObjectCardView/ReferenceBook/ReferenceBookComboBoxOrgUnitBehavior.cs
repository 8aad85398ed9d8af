/*
 * Fills a drop-down with the organisation structure. Departments become group levels, and each
 * position is shown by the name of the person who holds it, or by the position title when nobody
 * does. The walk starts from the first organisation unit the repository returns and is rebuilt
 * each time the drop-down opens. The items are grouped by their Categories path in a
 * ListCollectionView, in the same way as the catalog picker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welletec.Pilot.SDK;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ReferenceBook
{
    class ReferenceBookComboBoxOrgUnitBehavior
    {
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.RegisterAttached("ViewModel", typeof(CardControlViewModel2), typeof(ReferenceBookComboBoxOrgUnitBehavior), new PropertyMetadata(null, OnViewModelChanged));

        private static readonly DependencyProperty DetachProperty =
            DependencyProperty.RegisterAttached("Detach", typeof(Action), typeof(ReferenceBookComboBoxOrgUnitBehavior));

        public static CardControlViewModel2 GetViewModel(DependencyObject obj)
        {
            return (CardControlViewModel2)obj.GetValue(ViewModelProperty);
        }

        public static void SetViewModel(DependencyObject obj, CardControlViewModel2 value)
        {
            obj.SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// The configuration is parsed only to read IsEditable; no other setting is used here. The
        /// handler of an earlier view model is removed first.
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

            EventHandler opened = (o, a) =>
            {
                comboBox.ItemsSource = GetCollectionView(viewModel.Repository);
            };
            comboBox.DropDownOpened += opened;
            comboBox.SetValue(DetachProperty, (Action)(() => comboBox.DropDownOpened -= opened));
        }

        /// <summary>
        /// The root unit's own title is never a category, so the root's direct positions get an
        /// empty path. One grouping level is added per path depth. Returns null when there is no
        /// organisation unit or the structure yields no positions.
        /// </summary>
        private static IEnumerable GetCollectionView(IObjectsRepository repository)
        {
            var items = new List<ReferenceBookOrgUnitItem>();
            var organisationUnit = repository.GetOrganisationUnits().FirstOrDefault();
            if (organisationUnit == null)
            {
                return null;
            }

            BuildReferenceBookItems(repository, GetSortedChildren(organisationUnit, repository), items, new string[] { });

            if (items.Any())
            {
                var cv = new ListCollectionView(items);
                var maxGroupsCount = items.Max(x => x.Categories.Count);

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

        private static IEnumerable<IOrganisationUnit> GetSortedChildren(IOrganisationUnit unit, IObjectsRepository repository)
        {
            var children = unit.Children.Select(repository.GetOrganisationUnit).ToList();

            // Последовательность элементов в справочнике такая же, как в профайле
            var sortedChildren = children.OrderBy(c => !c.IsPosition);
            return sortedChildren;
        }

        private static void BuildReferenceBookItems(IObjectsRepository repository, IEnumerable<IOrganisationUnit> positions, ICollection<ReferenceBookOrgUnitItem> items, IList<string> categories)
        {
            var persons = repository.GetPeople().ToList();

            foreach (var unit in positions)
            {
                if (unit.IsPosition)
                {
                    // Among the people holding this position, the one whose own entry for it has
                    // the lowest Order is shown. Example: two holders with orders 2 and 1 give the
                    // name of the holder with order 1.
                    var pers = persons.Where(p => p.Positions.Select(m => m.Position).Contains(unit.Id)).
                        OrderBy(o => o.Positions.First(x => x.Position == unit.Id).Order).FirstOrDefault();
                    if (pers == null)
                    {
                        items.Add(new ReferenceBookOrgUnitItem(unit.Title, categories.ToList()));
                    }                         
                    else items.Add(new ReferenceBookOrgUnitItem(pers.DisplayName, categories.ToList()));
                }
                else
                {
                    // Departments recurse with their title appended, and people are fetched again
                    // on each call. Union drops a title already in the path.
                    BuildReferenceBookItems(repository, GetSortedChildren(unit, repository), items, categories.Union(new[] { unit.Title }).ToList());
                }
            }
        }
    }
}
