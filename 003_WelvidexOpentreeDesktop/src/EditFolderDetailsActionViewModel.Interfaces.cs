using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Serilog;
using System;
using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for the edit folder details action, created fresh per aggregate. The get and
    /// post Uows come back Owned and must be disposed after each request.
    /// </summary>
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IEditFolderDetailsActionViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// The view mediator for showing messages.
        /// </summary>
        IViewMediator ViewMediator { get; set; }

        /// <summary>
        /// Create a message box view model for the confirmation of a reload.
        /// </summary>
        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        /// <summary>
        /// Create a message box view for the confirmation of a reload.
        /// </summary>
        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        /// <summary>
        /// Create a get uow for the edit folder details action.
        /// </summary>
        Func<EditFolderDetailsActionGetUowInput, Owned<IEditFolderDetailsActionGetUow>> EditFolderDetailsActionGetUow { get; set; }

        /// <summary>
        /// Create a post uow for the edit folder details action.
        /// </summary>
        Func<EditFolderDetailsActionPostUowInput, Owned<IEditFolderDetailsActionPostUow>> EditFolderDetailsActionPostUow { get; set; }
    }

    /// <summary>
    /// Folder details being edited, with inherit flags beside the values they govern.
    /// </summary>
    public interface IEditFolderDetailsActionViewModel : IActionViewModel, IViewModel
    {
        string Name { get; set; }
        string Description { get; set; }
        string Prefix { get; set; }
        string ReferencePrefix { get; set; }
        /// <summary>
        /// Read-only: the parent's prefix is shown for reference and is not edited here.
        /// </summary>
        string ParentPrefix { get; }
        string ParentReferencePrefix { get; }
        bool InheritKeywords { get; set; }
        bool InheritIntents { get; set; }
        bool InheritPrefix { get; set; }
        bool InheritReferencePrefix { get; set; }
        /// <summary>
        /// Observable so the view updates as the get request fills the choices.
        /// </summary>
        ObservableCollection<BasicFolderDetailsNumberingSystemViewModel> NumberingSystems { get; }
        ObservableCollection<BasicFolderDetailsFolderTypeViewModel> FolderTypes { get; }
    }
}
