/*
 * Declares element-book helpers: whether an object may get an element book, and an object's title
 * made by a string format.
 */
namespace Welletec.Pilot.SDK.Controls3.ObjectCardView.ElementBook
{
    public interface IElementBookUtils
    {
        bool CanCreateElementBook(IDataObject obj, IElementBookDescription config);

        string GetEffectiveAttributeTitle(IDataObject obj, string stringFormat);
    }
}
