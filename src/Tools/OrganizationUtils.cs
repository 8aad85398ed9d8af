/*
 * Builds display titles for organisation units. Non-position units show their own title; a vacant
 * position shows title and id padded to four digits, e.g. "Engineer - 0042"; a filled one shows
 * "Name (Title)", the name falling back to the login when the display name is empty.
 */
namespace Welletec.Pilot.SDK.Controls3.Tools
{
    public static class OrganizationUtils
    {
        private const string DISPLAY_ID_FORMAT = "D4";


        public static string GetTitle(this IOrganisationUnit organizationUnit, IPerson? personOnPosition)
        {
            if (organizationUnit.Kind() != OrganizationUnitKind.Position)
                return organizationUnit.Title;

            if (personOnPosition == null)
                return GetTitle(organizationUnit.Title, organizationUnit.Id);

            return GetTitle(GetActualDisplayName(personOnPosition), organizationUnit.Title);
        }

        public static string GetActualDisplayName(IPerson person) => string.IsNullOrEmpty(person.DisplayName) ? person.Login : person.DisplayName;

        public static string GetTitle(string? personName, string organizationUnitName)
        {
            // An empty unit name returns just the person name; an empty person name gives
            // "(Title)" without a leading space.
            return string.IsNullOrEmpty(organizationUnitName)
                ? personName
                : $"{(!string.IsNullOrEmpty(personName) ? $"{personName} " : "")}({organizationUnitName})";
        }

        public static string GetTitle(string organizationUnitTitle, int organizationUnitId)
        {
            return $"{organizationUnitTitle} - {organizationUnitId.ToString(DISPLAY_ID_FORMAT)}";
        }
    }
}
