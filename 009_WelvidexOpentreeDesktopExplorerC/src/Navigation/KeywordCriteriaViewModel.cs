/*
 * Builds a keyword criterion whose container kind follows the data type of the keyword carried by
 * the DTO supplied through _input. Each new conjunction gets a text container for string keywords
 * and for system integer keywords. Other integer keywords get a keyword container that receives
 * the keyword itself, and date keywords get a date-time container. AddLogicElements then runs on
 * the conjunction.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType(Key = "KeywordAvailableCriteriaViewModel")]
    class KeywordCriteriaViewModel : AbstractCriteriaViewModel, IKeywordCriteriaViewModel
    {
        #region Private Fields
        private readonly IKeywordCriteriaViewModelAggregateService _ioc;
        /// <summary>
        /// Read on every AddNewConjunction call for the view id, connection and cancellation token
        /// passed to whichever container is chosen.
        /// </summary>
        private readonly CriteriaViewModelInput _input;
        #endregion Private Fields
        #region Public Properties
        public override Type TypeDto => typeof(KeywordCriteriaDto);
        #endregion Public Properties
        #region Public Constructors
        public KeywordCriteriaViewModel(IKeywordCriteriaViewModelAggregateService ioc, CriteriaViewModelInput input) : base(ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // The DTO is taken from the input rather than created, since the keyword is read from
            // it. AddNewConjunction casts it to KeywordCriteriaDto, so any other DTO type here
            // makes that cast throw InvalidCastException.
            Criteria = input.Criteria;
        }
        #endregion Public Constructors
        #region Protected Methods
        protected override void AddNewConjunction(IConjunctionViewModel conjunction)
        {
            if (conjunction == null) throw new ArgumentNullException(nameof(conjunction));
            KeywordCriteriaDto keywordCriteria = (KeywordCriteriaDto)Criteria;
            // A data type with no matching case adds no container, but AddLogicElements below
            // still runs on the conjunction.
            switch (keywordCriteria.Keyword.DataType)
            {
                case KeywordDataType.String:
                    conjunction.CriteriaContainers.Add(
                        _ioc.CreateTextCriteriaContainerViewModel(
                            new TextCriteriaContainerViewModelInput(conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                        )
                    );
                    break;
                case KeywordDataType.Integer:
                    // System integer keywords fall back to a plain text container; only non-system
                    // ones get a keyword container built around the keyword.
                    if (keywordCriteria.Keyword.KeywordType == SearchKeywordType.System)
                    {
                        conjunction.CriteriaContainers.Add(
                            _ioc.CreateTextCriteriaContainerViewModel(
                                new TextCriteriaContainerViewModelInput(conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                            )
                        );
                    }
                    else
                    {
                        conjunction.CriteriaContainers.Add(
                            _ioc.CreateKeywordCriteriaContainerViewModel(
                                new KeywordCriteriaContainerViewModelInput(keywordCriteria.Keyword, conjunction, _input.ViewId, _input.Connection, _input.CancellationToken)
                            )
                        );
                    }
                    break;
                case KeywordDataType.Date:
                    conjunction.CriteriaContainers.Add(
                        _ioc.CreateDateTimeCriteriaContainerViewModel(
                            new DateTimeCriteriaContainerViewModelInput(conjunction, _input.ViewId)
                        )
                    );
                    break;
            }
            AddLogicElements(conjunction);
        }
        #endregion Protected Methods
    }
}
