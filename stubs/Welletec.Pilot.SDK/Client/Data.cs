/*
 * Stand-in for the client program: plain data for the SDK's attributes, types, objects, people
 * and organisation units, filled by whoever runs the library.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Pilot.SDK.Stubs
{
    public class CardAttribute : IAttribute
    {
        public string Name { get; set; }
        public AttributeType Type { get; set; }
        public string Configuration { get; set; }
        public string Configuration2() => Configuration;
    }

    public class ObjectType : IType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public int Sort { get; set; }
        public IEnumerable<int> Children { get; set; } = new List<int>();
        public bool IsService { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsMountable { get; set; }
        public bool HasFiles { get; set; }
        public TypeKind Kind { get; set; }
    }

    public class ObjectStateInfo : IObjectStateInfo
    {
        public ObjectState State { get; set; }
    }

    public class DataObject : IDataObject
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string DisplayName { get; set; }
        public IType Type { get; set; }
        public IDictionary<string, object> Attributes { get; set; } = new Dictionary<string, object>();
        public IEnumerable<Guid> Children { get; set; } = new List<Guid>();
        public DataState State { get; set; }
        public IObjectStateInfo ObjectStateInfo { get; set; } = new ObjectStateInfo();
    }

    public class PersonPosition : IPosition
    {
        public int Position { get; set; }
        public int Order { get; set; }
    }

    public class Person : IPerson
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Login { get; set; }
        public IEnumerable<IPosition> Positions { get; set; } = new List<IPosition>();
    }

    public class OrganisationUnit : IOrganisationUnit
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public bool IsPosition { get; set; }
        public IEnumerable<int> Children { get; set; } = new List<int>();
        public OrganizationUnitKind Kind() => IsPosition ? OrganizationUnitKind.Position : OrganizationUnitKind.Department;
    }
}
