using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
}
