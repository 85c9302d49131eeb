/*
 * Presents a FileTypeCriteriaDto as an entry in the available criteria list. Its constructor asks
 * the aggregate service for a selector, handing over this instance and the input's view id,
 * connection and token.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// nameof yields "FileTypeCriteriaDto", which differs from this class's own name; the key
    /// follows the enum member.
    /// </summary>
    [IocType(Key = nameof(CriteriaType.FileTypeCriteriaDto))]
    internal class TypeAvailableCriteriaViewModel : AbstractViewModel, ITypeAvailableCriteriaViewModel
    {
        ////Private fields
        ////Services
        private readonly ITypeAvailableCriteriaViewModelAggregateService _ioc;

        ////Data
        private readonly AvailableCriteriaViewModelInput _input;

        /// <summary>
        /// Represents specific criteria checkbox with his label
        /// </summary>
        public ICriteriaSelectorViewModel Selector { get; }

        /// <summary>
        /// Set by the initializer before the constructor body, so the selector can read it through
        /// this instance straight away.
        /// </summary>
        public CriteriaDto Criteria { get; } = new FileTypeCriteriaDto();

        public TypeAvailableCriteriaViewModel(ITypeAvailableCriteriaViewModelAggregateService ioc,
                                                 AvailableCriteriaViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            Selector = _ioc.CreateCritieriaSelectorViewModel(new CriteriaSelectorViewModelInput(this,
                                                                                                _input.ViewId,
                                                                                                _input.Connection,
                                                                                                _input.CancellationToken));
        }
    }
}
