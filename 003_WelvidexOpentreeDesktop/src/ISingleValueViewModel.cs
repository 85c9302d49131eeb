/*
 * Contract for a view model holding one keyword value and its editor, initialised explicitly and
 * re-pointed at a parent keyword value by id.
 */
using GalaSoft.MvvmLight;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;
    using Application;

    public interface ISingleValueViewModel : IViewModel
    {
        IKeywordValueEditorViewModel ValueEditor { get; set; }

        IKeywordValue Value { get; set; }

        void Initialise();

        void UpdateParent(long parentKeywordValueId);
    }
}
