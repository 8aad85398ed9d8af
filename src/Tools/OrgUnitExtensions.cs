/*
 * Finds the person on an organisation position: among people whose positions include the id, the
 * one with the lowest Order for it, or null when nobody holds it.
 */
using System.Linq;

namespace Welletec.Pilot.SDK.Controls3.Tools
{
    public static class OrgUnitExtensions
    {
        public static IPerson? GetPersonOnOrganizationUnit(this IObjectsRepository repository, int id)
        {

            var person = repository.GetPeople()
                .Where(p => p.Positions.Select(m => m.Position).Contains(id))
                .OrderBy(o => o.Positions.First(x => x.Position == id).Order)
                .FirstOrDefault();

            return person;
        }
    }
}
