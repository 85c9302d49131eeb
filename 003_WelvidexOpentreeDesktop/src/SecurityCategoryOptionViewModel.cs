/*
 * Menu option that opens the security settings category. Its input class checks the view id and
 * connection once. The option keeps that input and copies its values into a new
 * SecurityCategoryViewModelInput on every GetViewModel call. Each call therefore returns a new
 * security category view model that shares the same view id, connection and cancellation token.
 */
using System;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class SecurityCategoryOptionViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public SecurityCategoryOptionViewModelInput(
            Guid viewId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                // An empty view id throws ArgumentNullException, the same as in the other input
                // classes here.
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class SecurityCategoryOptionViewModel : AbstractViewModel, ISecurityCategoryOptionViewModel
    {
        private readonly ISecurityCategoryOptionViewModelAggregateService _ioc;
        private readonly SecurityCategoryOptionViewModelInput _input;

        public ICategoryViewModel Category { get; set; }

        public SecurityCategoryOptionViewModel(
            ISecurityCategoryOptionViewModelAggregateService ioc,
            SecurityCategoryOptionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// The settings main menu's SelectOption calls this through the dispatcher; each call asks
        /// the aggregate service for a new instance.
        /// </summary>
        public ISettingsContainerViewModel GetViewModel()
        {
            return _ioc.CreateSecurityCategoryViewModel(
                new SecurityCategoryViewModelInput(
                    _input.ViewId,
                    _input.Connection,
                    _input.CancellationToken));
        }
    }
}
