/*
 * Stand-in for the client SDK: objects and their types, with only the members that the library
 * uses. The second member of DataState and the first of ObjectState are the "other" cases that
 * the tested values are told from.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Pilot.SDK
{
    public enum TypeKind
    {
        None
    }

    public interface IType
    {
        int Id { get; }
        string Name { get; }
        string Title { get; }
        int Sort { get; }
        IEnumerable<int> Children { get; }
        bool IsService { get; }
        bool IsDeleted { get; }
        bool IsMountable { get; }
        bool HasFiles { get; }
        TypeKind Kind { get; }
    }

    public enum DataState
    {
        Loaded,
        NotLoaded
    }

    public enum ObjectState
    {
        Alive,
        InRecycleBin,
        DeletedPermanently
    }

    public interface IObjectStateInfo
    {
        ObjectState State { get; }
    }

    [Flags]
    public enum AccessLevel
    {
        None = 0,
        View = 1
    }

    public interface IDataObject
    {
        Guid Id { get; }
        string DisplayName { get; }
        IType Type { get; }
        IDictionary<string, object> Attributes { get; }
        IEnumerable<Guid> Children { get; }
        DataState State { get; }
        IObjectStateInfo ObjectStateInfo { get; }
    }
}
