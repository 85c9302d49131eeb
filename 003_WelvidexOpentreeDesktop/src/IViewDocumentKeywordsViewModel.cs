/*
 * Declares the side panel view of a document's keywords, identified by instance id and document
 * id. It carries a keywords view model, a close command and an asynchronous Initialise. Its
 * transient aggregate supplies the messenger, a keywords view model factory and a unit of work,
 * named GetKeywordsUow, that fetches document keywords.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IViewDocumentKeywordsViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<KeywordsViewModelInput, IKeywordsViewModel> CreateKeywordsViewModel { get; set; }

        Func<GetDocumentKeywordsUowInput, Owned<IGetDocumentKeywordsUow>> GetKeywordsUow { get; set; }
    }

    public interface IViewDocumentKeywordsViewModel : IDisplayInSidePanelViewModel
    {
        long InstanceId { get; }
        long DocumentId { get; }
        IKeywordsViewModel Keywords { get; }

        ICommand Close { get; }
        Task Initialise();
    }
}
