using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welletec.Pilot.SDK.Controls3.ObjectCardView;
using Welletec.Pilot.SDK.Stubs;
using Xunit;

namespace Welletec.Pilot.SDK.Controls3.Tests
{
    public class CardControlViewModel2Tests
    {
        private readonly ObjectsRepository _repository = new();
        private readonly ObjectCardAutoComplete _card = new();
        private readonly DialogService _dialog;

        public CardControlViewModel2Tests()
        {
            _dialog = new DialogService(_repository);
        }

        /// <summary>
        /// The value argument is the field's first value, which IsDataChanged compares against.
        /// </summary>
        private CardControlViewModel2 Field(AttributeType type, string configuration, object value = null)
        {
            var attribute = new CardAttribute { Name = "Field", Type = type, Configuration = configuration };
            return new CardControlViewModel2(attribute, new ObjectType { Name = "Contract" }, value, false, _dialog, _repository,
                _card, new AttributeFormatParser(), new TransitionManager(), true);
        }

        /// <summary>
        /// The type defaults to a fresh type named Item. Attribute names become the dictionary that
        /// StringFormat reads, and a repeated name makes ToDictionary throw.
        /// </summary>
        private DataObject Item(string displayName, IType type = null, params (string Name, object Value)[] attributes)
        {
            var item = new DataObject
            {
                DisplayName = displayName,
                Type = type ?? new ObjectType { Name = "Item" },
                Attributes = attributes.ToDictionary(a => a.Name, a => a.Value)
            };
            _repository.Add(item);
            return item;
        }

        [Fact]
        public void ReferenceBookDialogGivesTitlesAndOnePickFillsTheCard()
        {
            var bolt = Item("Bolt", null, ("code", "01"), ("name", "Bolt"));
            var nut = Item("Nut", null, ("code", "02"), ("name", "Nut"));
            // AllowMultiSelect is true, so the dialog gives back both chosen objects.
            var field = Field(AttributeType.Reference, "{\"Kind\":\"References\",\"StringFormat\":\"{code} {name}\",\"AllowMultiSelect\":true}");

            _dialog.ChosenObjects.AddRange(new[] { bolt.Id, nut.Id });
            field.ShowReferenceBookViewCommand.Execute(null);
            // Each pick is formatted by "{code} {name}" ("01" + " " + "Bolt"), and the picks are
            // joined with "; ".
            Assert.Equal("01 Bolt; 02 Nut", field.Value);
            // A multi-object pick leaves the card's other fields untouched.
            Assert.Empty(_card.Fields);

            _dialog.ChosenObjects.Remove(nut.Id);
            // With one pick, each attribute of the object is filled into the card under its own
            // name.
            field.ShowReferenceBookViewCommand.Execute(null);
            Assert.Equal("01 Bolt", field.Value);
            Assert.Equal("01", _card.Fields["code"]);
            Assert.Equal("Bolt", _card.Fields["name"]);

            _dialog.ChosenObjects.Clear();
            // An empty choice stands for a cancelled dialog, and the field keeps its value.
            field.ShowReferenceBookViewCommand.Execute(null);
            Assert.Equal("01 Bolt", field.Value);
        }

        [Fact]
        public void PositionDialogGivesThePeopleOnThePickedPositions()
        {
            _repository.OrganisationUnits.AddRange(new[]
            {
                new OrganisationUnit { Id = 2, Title = "Engineer", IsPosition = true },
                new OrganisationUnit { Id = 3, Title = "Manager", IsPosition = true }
            });
            _repository.People.AddRange(new[]
            {
                new Person { DisplayName = "Ann", Positions = new[] { new PersonPosition { Position = 2, Order = 2 } } },
                new Person { DisplayName = "Bob", Positions = new[] { new PersonPosition { Position = 2, Order = 1 } } },
                new Person { DisplayName = "Cid", Positions = new[] { new PersonPosition { Position = 3 } } }
            });
            // The configuration sets no multi-select, yet both positions come back, so the field
            // must ask the dialog for multi-select; without it the dialog gives only the first.
            var field = Field(AttributeType.Reference, "{\"Kind\":\"OrgUnits\"}");

            _dialog.ChosenPositions.AddRange(new[] { 2, 3 });
            field.ShowReferenceBookViewCommand.Execute(null);

            // Position 2 is held by Ann (Order 2) and Bob (Order 1), and Bob is named; position 3
            // has only Cid.
            Assert.Equal("Bob; Cid", field.Value);

            _dialog.ChosenPositions.Clear();
            field.ShowReferenceBookViewCommand.Execute(null);
            Assert.Equal("Bob; Cid", field.Value);
        }

        [Fact]
        public void ElementBookPicksIdsAndNamesOnlyTheObjectsItLetsThrough()
        {
            // Grants are keyed by this person's id, 7.
            var reader = new Person { Id = 7 };
            _repository.CurrentPerson = reader;
            var drawing = new ObjectType { Name = "Drawing" };
            var shown = Item("Shown", drawing, ("code", "D-1"));
            var binned = Item("Binned", drawing);
            binned.ObjectStateInfo = new ObjectStateInfo { State = ObjectState.InRecycleBin };
            var deleted = Item("Deleted", drawing);
            deleted.ObjectStateInfo = new ObjectStateInfo { State = ObjectState.DeletedPermanently };
            var notLoaded = Item("NotLoaded", drawing);
            notLoaded.State = DataState.NotLoaded;
            var hidden = Item("Hidden", drawing);
            var otherType = Item("OtherType");
            // Hidden gets no grant, so its access reads as AccessLevel.None.
            foreach (var obj in new[] { shown, binned, deleted, notLoaded, otherType })
                _repository.Grant(obj.Id, reader.Id, AccessLevel.View);

            var field = Field(AttributeType.ElementBook,
                "{\"Description\":{\"AllowMultiSelect\":true,\"StringFormat\":\"{code}\",\"ElementsTypes\":[\"Drawing\"]}}",
                new[] { shown.Id.ToString() });
            Assert.True(field.IsElementBookEnabled);
            // The title comes from StringFormat "{code}" applied to Shown.
            Assert.Equal("D-1", field.ElementBookTitle);

            var picked = new[] { shown, binned, deleted, notLoaded, hidden, otherType }.Select(o => o.Id).ToList();
            _dialog.ChosenObjects.AddRange(picked);
            field.ShowElementBookViewCommand.Execute(null);

            // The ids of the current value reach the dialog as Guids, although the value holds
            // strings.
            Assert.Equal(new object[] { shown.Id }, _dialog.Options.CheckedNodes);
            // The value keeps every picked id, even the binned, deleted, not loaded, hidden and
            // other-typed ones.
            Assert.Equal(picked.Select(id => id.ToString()), (string[])field.Value);
            // None of the five other objects adds anything to the title.
            Assert.Equal("D-1", field.ElementBookTitle);

            _dialog.ChosenObjects.Clear();
            field.ShowElementBookViewCommand.Execute(null);
            // A cancelled element-book dialog gives null, and the six ids remain.
            Assert.Equal(picked.Count, ((string[])field.Value).Length);

            // An empty configuration fails to parse, so the element book is disabled.
            Assert.False(Field(AttributeType.ElementBook, "").IsElementBookEnabled);
        }

        [Fact]
        public void IsDataChangedComparesWithTheFirstValue()
        {
            var field = Field(AttributeType.Reference, null, "a");
            Assert.False(field.IsDataChanged);
            field.Value = "b";
            Assert.True(field.IsDataChanged);
            field.Value = "a";
            Assert.False(field.IsDataChanged);

            var ids = Field(AttributeType.Reference, null, new[] { "x" });
            // A new array with equal elements counts as unchanged, because string arrays compare
            // element by element.
            ids.Value = new[] { "x" };
            Assert.False(ids.IsDataChanged);

            var empty = Field(AttributeType.Reference, null);
            Assert.False(empty.IsDataChanged);
            empty.Value = "x";
            Assert.True(empty.IsDataChanged);
        }

        [Fact]
        public void ADateWithNoFormatGetsTheShortDatePattern()
        {
            var date = new DateTime(2026, 12, 18);
            // With no configuration, a date field takes the current culture's short date pattern.
            Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, Field(AttributeType.DateTime, null, date).Format);
            Assert.Equal("yyyy", Field(AttributeType.DateTime, "{\"Format\":\"yyyy\"}", date).Format);
        }

        [Fact]
        public void PropertyChangedNamesTheChangedProperty()
        {
            var field = Field(AttributeType.Reference, null);
            var changed = new List<string>();
            field.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            field.Value = "x";
            field.IsReadOnly = true;

            // Events arrive in the order the properties were set.
            Assert.Equal(new[] { nameof(field.Value), nameof(field.IsReadOnly) }, changed);
        }
    }
}
