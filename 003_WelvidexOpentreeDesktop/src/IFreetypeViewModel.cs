/*
 * Declares a view model with a read-only format tag, an editable current value and length, linked
 * to a numbering view model.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    public interface IFreetypeViewModel : IViewModel
    {
        INumberingViewModel NumberingViewModel { get; set; }

        string FormatTag { get; }
        string CurrentValue { get; set; }
        short Length { get; set; }
    }
}
