/*
 * Text-based criterion registered as FolderPathAvailableCriteriaViewModel;
 * AbstractTextCriteriaViewModel supplies the containers.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "FolderPathAvailableCriteriaViewModel")]
    class FolderPathCriteriaViewModel : AbstractTextCriteriaViewModel, IFolderPathCriteriaViewModel
    {
        /// <summary>
        /// Shares PathCriteriaDto with PathCriteriaViewModel, so TypeDto alone does not tell the
        /// two apart.
        /// </summary>
        public override Type TypeDto => typeof(PathCriteriaDto);
        public FolderPathCriteriaViewModel(ITextCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc, input)
        {
            Criteria = new PathCriteriaDto();
        }
    }
}
