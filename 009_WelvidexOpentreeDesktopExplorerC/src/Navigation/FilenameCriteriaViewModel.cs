/*
 * Text-based criterion registered as FilenameAvailableCriteriaViewModel whose DTO is
 * FilenameCriteriaDto; AbstractTextCriteriaViewModel supplies the containers.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "FilenameAvailableCriteriaViewModel")]
    class FilenameCriteriaViewModel : AbstractTextCriteriaViewModel, IFilenameCriteriaViewModel
    {
        public override Type TypeDto => typeof(FilenameCriteriaDto);
        public FilenameCriteriaViewModel(ITextCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc, input)
        {
            // This constructor does not set MonitorCriteriaItemChange, unlike the user-based
            // variants.
            Criteria = new FilenameCriteriaDto();
        }
    }
}
