namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    /// <summary>
    /// Unit of work that groups the necessary operations related to the Post of the FolderApi.EditFolderAction endpoint.
    /// All external dependencies have been abstracted, that allows for simple and quick unit and integration testing.<br/>
    /// All classes with the at least one ioc dependency should follow <see cref="EditFolderDetailsActionPostUow"/> structure in order for unit tests to validate all dependencies are passed in. 
    /// </summary>
    [IocType]
    internal class EditFolderDetailsActionPostUow
        : IEditFolderDetailsActionPostUow
    {
        private readonly IEditFolderDetailsActionPostUowAggregateService _ioc;
        private readonly EditFolderDetailsActionPostUowInput _input;

        /// <summary>Initializes a new instance of the <see cref="EditFolderDetailsActionPostUow"/> class.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="ioc"/> argument is <see langword="null"/>
        /// or
        /// input argument is <see langword="null"/>.</exception>
        public EditFolderDetailsActionPostUow(
            IEditFolderDetailsActionPostUowAggregateService ioc,
            EditFolderDetailsActionPostUowInput input)
        {
            // Both dependencies are required; failing here keeps Run from meeting a null later.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>Runs the unit of work.</summary>
        /// <exception cref="FolderNameInUseFault">The folder name is already in use for the given parent.</exception>
        public async Task Run()
        {
            // The service address is looked up on every run rather than cached, so each call
            // follows the address the directory currently reports.
            var baseUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);
            // The FolderApi instance is disposed as soon as the single request finishes; nothing
            // from it outlives this method.
            using (var folderApi = new FolderApi(baseUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // A name clash reaches the caller as a fault exception from this call; nothing
                // here catches it, so callers must handle FolderNameInUseFault themselves.
                await folderApi.EditFolderAction(
                    _input.Item.InstanceId,
                    _input.Item.ChildId,
                    _input.Item.ChildTaskId,
                    _input.Name,
                    _input.Description,
                    _input.FolderTypeId,
                    _input.NumberingSystemId,
                    _input.Prefix,
                    _input.ReferencePrefix,
                    _input.InheritKeywords,
                    _input.InheritIntents,
                    _input.InheritPrefix,
                    _input.InheritReferencePrefix,
                    _input.CancellationToken);
            }
        }
    }
}
