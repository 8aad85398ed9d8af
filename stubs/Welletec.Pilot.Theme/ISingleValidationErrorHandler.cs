/*
 * Stand-in for the theme library's ISingleValidationErrorHandler, which the card field implements.
 * Nothing in the library calls a member of it, so it holds none.
 */
namespace Welletec.Pilot.Theme.Tools
{
    public interface ISingleValidationErrorHandler
    {
    }
}
