/*
 * Immutable message requesting navigation to a settings view model. The target is required, and it
 * may name a container to return to.
 */
using System;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class GotoSettingMessage
    {
        public IViewModel SelectedViewModel { get; }
        public ISettingsContainerViewModel ReturnViewModel { get; }

        public GotoSettingMessage(IViewModel selectedViewModel, ISettingsContainerViewModel returnViewModel = null)
        {
            SelectedViewModel = selectedViewModel ?? throw new ArgumentNullException(nameof(selectedViewModel));
            // May stay null: the security category's home command sends null here.
            ReturnViewModel = returnViewModel;
        }
    }
}
