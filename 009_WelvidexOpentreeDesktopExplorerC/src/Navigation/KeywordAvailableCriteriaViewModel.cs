/*
 * Exposes one keyword as an available criteria. Unlike most siblings, it takes its dto from the
 * input and reads the display name from that dto's keyword before building the selector through
 * the aggregate service.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// The key is the literal "KeywordCriteriaDto" from nameof, not the enum value.
    /// </summary>
    [IocType(Key = nameof(CriteriaType.KeywordCriteriaDto))]
    internal class KeywordAvailableCriteriaViewModel : AbstractViewModel, IKeywordAvailableCriteriaViewModel
    {
        ////Private fields
        ////Services
        private readonly IKeywordAvailableCriteriaViewModelAggregateService _ioc;

        ////Data
        private readonly AvailableCriteriaViewModelInput _input;

        /// <summary>
        /// Represents specific criteria checkbox with his label
        /// </summary>
        public ICriteriaSelectorViewModel Selector { get; }

        public CriteriaDto Criteria { get; } = new KeywordCriteriaDto();

        public string Name { get; }

        public KeywordAvailableCriteriaViewModel(IKeywordAvailableCriteriaViewModelAggregateService ioc,
                                                 AvailableCriteriaViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // This replaces the initializer's default dto, and it happens before the selector is
            // built, so the selector sees the input's dto.
            Criteria = _input.Criteria;
            // The cast throws InvalidCastException if the input holds another CriteriaDto type; a
            // null dto or a null Keyword throws NullReferenceException.
            Name = ((KeywordCriteriaDto)_input.Criteria).Keyword.Name;
            Selector = _ioc.CreateCritieriaSelectorViewModel(new CriteriaSelectorViewModelInput(this,
                                                                                                _input.ViewId,
                                                                                                _input.Connection,
                                                                                                _input.CancellationToken));
        }
    }
}
