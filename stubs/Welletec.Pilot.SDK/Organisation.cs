/*
 * Stand-in for the client SDK: people and the organisation structure, with only the members that
 * the library uses.
 */
using System.Collections.Generic;

namespace Welletec.Pilot.SDK
{
    public enum OrganizationUnitKind
    {
        Department,
        Position
    }

    public interface IOrganisationUnit
    {
        int Id { get; }
        string Title { get; }
        bool IsPosition { get; }
        IEnumerable<int> Children { get; }
        OrganizationUnitKind Kind();
    }

    /// <summary>
    /// A person's place on a position: the position's unit id and the person's order on it.
    /// </summary>
    public interface IPosition
    {
        int Position { get; }
        int Order { get; }
    }

    public interface IPerson
    {
        int Id { get; }
        string DisplayName { get; }
        string Login { get; }
        IEnumerable<IPosition> Positions { get; }
    }
}
