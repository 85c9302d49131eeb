/*
 * Registered type with only an empty parameterless constructor.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Settings.Workflow.Stages.ViewModel
{
    [IocType]
    internal class StageViewModel
    {
        public StageViewModel()
        {
        }
    }
}
