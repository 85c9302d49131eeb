/*
 * Base for objects attached to a PopupControl: Link attaches one to a parent, Unlink detaches it,
 * and GetDataContext supplies the popup's data context.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System.Resources;
    using System.Windows;

    public abstract class PopupPositioning : DependencyObject
    {
        public abstract void Link(PopupControl parent);

        public abstract void Unlink();

        public abstract object GetDataContext();
    }
}
