/*
 * Checks two organisation helpers against stub objects: GetTitle, which builds a unit's display
 * title, and GetPersonOnOrganizationUnit, which finds the person holding a position in a
 * repository.
 */
using Welletec.Pilot.SDK.Controls3.Tools;
using Welletec.Pilot.SDK.Stubs;
using Xunit;

namespace Welletec.Pilot.SDK.Controls3.Tests
{
    public class OrganizationUtilsTests
    {
        private static readonly OrganisationUnit Engineer = new() { Id = 2, Title = "Engineer", IsPosition = true };

        [Fact]
        public void GetTitleNamesDepartmentsPositionsAndTheirPeople()
        {
            // A unit that is not a position shows its title alone.
            Assert.Equal("Design", new OrganisationUnit { Id = 1, Title = "Design" }.GetTitle(null));
            Assert.Equal("Ann (Engineer)", Engineer.GetTitle(new Person { DisplayName = "Ann", Login = "ann" }));
            // With no person, a position's title gets its Id padded to four digits, so Id 2 gives
            // 0002.
            Assert.Equal("Engineer - 0002", Engineer.GetTitle(null));
            // A person without a display name falls back to the login.
            Assert.Equal("ann (Engineer)", Engineer.GetTitle(new Person { Login = "ann" }));
        }

        [Fact]
        public void GetPersonOnOrganizationUnitTakesTheLowestOrder()
        {
            var repository = new ObjectsRepository();
            var ann = new Person { DisplayName = "Ann", Positions = new[] { new PersonPosition { Position = 2, Order = 2 } } };
            var bob = new Person { DisplayName = "Bob", Positions = new[] { new PersonPosition { Position = 2, Order = 1 } } };
            repository.People.AddRange(new[] { ann, bob });

            // Both people hold position 2, and Bob's Order 1 wins over Ann's Order 2. Nobody holds
            // unit 3, so that lookup gives null.
            Assert.Same(bob, repository.GetPersonOnOrganizationUnit(2));
            Assert.Null(repository.GetPersonOnOrganizationUnit(3));
        }
    }
}
