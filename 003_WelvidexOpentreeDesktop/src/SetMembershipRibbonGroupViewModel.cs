/*
 * Backs the set-membership ribbon group with a header and an enabled flag that raises property
 * change, and keeps its input, which must not be null.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    class SetMembershipRibbonGroupViewModel : AbstractViewModel, ISetMembershipRibbonGroupViewModel
    {
        private readonly SetMembershipRibbonGroupViewModelInput _input;

        public IRibbonGroupHeaderViewModel Header
        {
            // A new header is built on every read.
            get => new SetMembershipRibbonGroupHeaderViewModel();
        }

        private bool _isEnabled = true;

        public bool Enabled { get => _isEnabled; set { _isEnabled = value; OnPropertyChanged(); } }

        public SetMembershipRibbonGroupViewModel(SetMembershipRibbonGroupViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
