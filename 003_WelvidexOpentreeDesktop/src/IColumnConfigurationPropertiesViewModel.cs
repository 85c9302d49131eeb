using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Properties of a column configuration shown by the current view ribbon group.
    /// </summary>
    public interface IColumnConfigurationPropertiesViewModel : IViewModel
    {
    }
}
