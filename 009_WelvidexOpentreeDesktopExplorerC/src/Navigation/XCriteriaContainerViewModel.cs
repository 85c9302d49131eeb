/*
 * Criteria container with a single item created at construction. It is hidden by default, its mode
 * cannot be changed and its criterion cannot be removed.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Constructor arguments. Guid.Empty as the view id or a null conjunction throws
    /// ArgumentNullException.
    /// </summary>
    public class XCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction { get; }

        public Guid ViewId { get; }

        public XCriteriaContainerViewModelInput(IConjunctionViewModel conjunction, Guid viewId)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
        }
    }

    [IocType(InstanceRegistrationType.Factory, IocExternalFactoryKey =typeof(IXCriteriaContainerViewModelAggregateService), IocUseAggregateServiceFactory = true, IocUseInstanceWithParameters = true)]
    internal class XCriteriaContainerViewModel : AbstractCriteriaContainerViewModel, IXCriteriaContainerViewModel
    {
        private readonly IXCriteriaContainerViewModelAggregateService _ioc;
        private readonly XCriteriaContainerViewModelInput _input;

        public XCriteriaContainerViewModel(IXCriteriaContainerViewModelAggregateService ioc, XCriteriaContainerViewModelInput input) : base(ioc, input?.Conjunction, input.ViewId)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            VisibleByDefault = false;
            AllowModeChange = false;

            // The container passes itself to the factory, so the new item is created for this
            // container.
            CriteriaItem = _ioc.CreateXCriteriaItemViewModel(this);
            CanRemoveCriteria = false;
        }
    }
}
