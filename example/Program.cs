// Does the client's part for three fields of a contract's card: a catalog pick, a position pick
// and an element book, each run as a click on its button would, with the stand-ins of stubs/.
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Pilot.SDK;
using Welletec.Pilot.SDK.Controls3.ObjectCardView;
using Welletec.Pilot.SDK.Stubs;

// The dialog and every field read from this one in-memory instance.
var repository = new ObjectsRepository();
// The dialog returns only the chosen ids that the repository holds, so an object must be added
// before it is picked.
var dialog = new DialogService(repository);
var card = new ObjectCardAutoComplete();
var contract = new ObjectType { Id = 1, Name = "Contract", Title = "Contract" };

// A catalog: a folder of fasteners.
var itemType = new ObjectType { Id = 3, Name = "Item", Title = "Item" };
var folderType = new ObjectType { Id = 2, Name = "Folder", Title = "Folder", Children = new[] { itemType.Id } };
// ListViewTypeFilter keeps an object only when its type id is registered here and that type is not
// a service type.
repository.Types.AddRange(new[] { contract, folderType, itemType });
// These attribute keys are the names a field's StringFormat refers to. With "{code} {name}", the
// bolt formats as "B-01 Bolt M8".
DataObject Item(string code, string name, string material) => new()
{
    DisplayName = name, Type = itemType,
    Attributes = new Dictionary<string, object> { ["code"] = code, ["name"] = name, ["material"] = material }
};
// Each DataObject gets a new Guid when it is built, so these ids can be used before the objects
// are added.
var bolt = Item("B-01", "Bolt M8", "steel");
var nut = Item("N-01", "Nut M8", "brass");
// ChildrenFilters passes these ids to the catalog loader unchanged, so they are the items it walks
// into.
var fasteners = new DataObject { DisplayName = "Fasteners", Type = folderType, Children = new[] { bolt.Id, nut.Id } };
repository.Add(fasteners, bolt, nut);

// An organisation: a department with two positions; two people share the second one.
repository.OrganisationUnits.AddRange(new IOrganisationUnit[]
{
    new OrganisationUnit { Id = 10, Title = "Design", Children = new[] { 11, 12 } },
    new OrganisationUnit { Id = 11, Title = "Chief engineer", IsPosition = true },
    new OrganisationUnit { Id = 12, Title = "Engineer", IsPosition = true }
});
var ann = new Person { Id = 1, DisplayName = "Ann Lee", Login = "ann", Positions = new[] { new PersonPosition { Position = 11 } } };
// Bob and Cid share position 12. The position test expects the person with Order 1 to be named,
// which here is Cid.
repository.People.AddRange(new IPerson[]
{
    ann,
    new Person { Id = 2, DisplayName = "Bob Park", Login = "bob", Positions = new[] { new PersonPosition { Position = 12, Order = 2 } } },
    new Person { Id = 3, DisplayName = "Cid Moss", Login = "cid", Positions = new[] { new PersonPosition { Position = 12, Order = 1 } } }
});
repository.CurrentPerson = ann;

// An element book of drawings; one of them is in the recycle bin.
var drawingType = new ObjectType { Id = 4, Name = "Drawing", Title = "Drawing" };
repository.Types.Add(drawingType);
DataObject Drawing(string code, ObjectState state) => new()
{
    DisplayName = code, Type = drawingType, Attributes = new Dictionary<string, object> { ["code"] = code },
    ObjectStateInfo = new ObjectStateInfo { State = state }
};
// DR-3 is in the recycle bin, yet the element-book test expects every picked id to stay in the
// value.
var drawings = new[] { Drawing("DR-1", ObjectState.Alive), Drawing("DR-2", ObjectState.Alive), Drawing("DR-3", ObjectState.InRecycleBin) };
foreach (var drawing in drawings)
{
    repository.Add(drawing);
    // Access is kept per object and person; a pair with no grant reads as AccessLevel.None.
    repository.Grant(drawing.Id, ann.Id, AccessLevel.View);
}

// Every field starts with a null value, so IsDataChanged compares later values with null.
CardControlViewModel2 Field(string name, AttributeType type, string configuration) =>
    new(new CardAttribute { Name = name, Type = type, Configuration = configuration }, contract, null, false, dialog, repository,
        card, new AttributeFormatParser(), new TransitionManager(), true);

// In the interpolated string, doubled braces give single ones. The configuration therefore carries
// the folder's Guid as Source and "{code} {name}" as StringFormat.
var part = Field("Part", AttributeType.Reference,
    $"{{\"Kind\":\"References\",\"Source\":\"{fasteners.Id}\",\"StringFormat\":\"{{code}} {{name}}\"}}");
// Only the bolt is chosen. The reference test shows that a single pick also copies the object's
// attributes into the card, which the next lines print.
dialog.ChosenObjects.Add(bolt.Id);
part.ShowReferenceBookViewCommand.Execute(null);
Console.WriteLine($"Part: Value = {part.Value}; changed = {part.IsDataChanged}");
Console.WriteLine("  filled: " + string.Join(", ", card.Fields.Select(f => $"{f.Key} = {f.Value}")));

var responsible = Field("Responsible", AttributeType.Reference, "{\"Kind\":\"OrgUnits\"}");
// These are unit ids, not people. By the position test, the value names the people who hold these
// positions.
dialog.ChosenPositions.AddRange(new[] { 11, 12 });
responsible.ShowReferenceBookViewCommand.Execute(null);
Console.WriteLine($"Responsible: Value = {responsible.Value}; changed = {responsible.IsDataChanged}");

var sheets = Field("Drawings", AttributeType.ElementBook,
    "{\"Description\":{\"AllowMultiSelect\":true,\"StringFormat\":\"{code}\",\"ElementsTypes\":[\"Drawing\"]}}");
// ChosenObjects is shared with the catalog pick, so the bolt's id is cleared first.
dialog.ChosenObjects.Clear();
dialog.ChosenObjects.AddRange(drawings.Select(d => d.Id));
sheets.ShowElementBookViewCommand.Execute(null);
// The element book's value is an array of id strings, one per picked drawing: three here.
Console.WriteLine($"Drawings: Value = {((string[])sheets.Value).Length} ids; ElementBookTitle = {sheets.ElementBookTitle}; changed = {sheets.IsDataChanged}");
