/*
 * Declares removal of every registration held for a given recipient.
 */
namespace Welvidex.Opentree
{
    interface IInternalModelMessenger
    {
        void Unregister(
            object recipient);
    }
}
