/*
 * Lets the user pick how references are checked out for a single task item and sends that choice
 * to the server. Initialise loads the reference counts for the first item through the get unit of
 * work and publishes them as notifying properties. UpdatePolicy sets the selected policy from a
 * command parameter, and Next posts that policy for the same first item. Each server call is
 * wrapped in OperationStarted and OperationEnded, and both commands can execute only while the
 * view model is not busy.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Application.Common;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "PromptForReferencePolicyActionIdentifier")]
    class PromptForReferencePolicyActionViewModel
        : AbstractViewModel
        , IPromptForReferencePolicyActionViewModel
    {
        private readonly IPromptForReferencePolicyActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => this._input.ActionInformation;

        public IList<ActionTaskItem> Items => this._input.Items;

        public bool IsFinalAction => false;

        /// <summary>
        /// The policy starts as Nested until UpdatePolicy assigns another; Next posts whatever
        /// value is held here.
        /// </summary>
        private ReferenceRelationshipType _referenceCheckoutPolicy = ReferenceRelationshipType.Nested;

        public ReferenceRelationshipType ReferenceCheckoutPolicy
        {
            get => this._referenceCheckoutPolicy;
            // Private, so from outside the policy changes only through UpdatePolicy; each
            // assignment raises a change notification, even for an unchanged value.
            private set
            {
                this._referenceCheckoutPolicy = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The bound, direct, nested, superseded and selected counts are copied from the server
        /// response in RefreshImpl, and each setter raises a change notification so bound views
        /// update.
        /// </summary>
        private int _boundCount;

        public int BoundCount
        {
            get => this._boundCount;
            private set
            {
                this._boundCount = value;
                this.OnPropertyChanged();
            }
        }
        private int _directCount;

        public int DirectCount
        {
            get => this._directCount;
            private set
            {
                this._directCount = value;
                this.OnPropertyChanged();
            }
        }
        private int _nestedCount;

        public int NestedCount
        {
            get => this._nestedCount;
            private set
            {
                this._nestedCount = value;
                this.OnPropertyChanged();
            }
        }
        private int _supersededCount;

        public int SupersededCount
        {
            get => this._supersededCount;
            private set
            {
                this._supersededCount = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Derived rather than read from the server: it is the sum of DirectCount and NestedCount,
        /// so 3 direct and 4 nested give 7.
        /// </summary>
        private int _nonBoundReferenceCount;

        public int NonBoundReferenceCount
        {
            get => this._nonBoundReferenceCount;
            private set
            {
                this._nonBoundReferenceCount = value;
                this.OnPropertyChanged();
            }
        }

        private int _selectedCount;

        public int SelectedCount
        {
            get => this._selectedCount;
            private set
            {
                this._selectedCount = value;
                this.OnPropertyChanged();
            }
        }

        public ICommand UpdatePolicy { get; }

        public ICommand Back { get; }

        public ICommand Next { get; }

        public PromptForReferencePolicyActionViewModel(
            IPromptForReferencePolicyActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            this.Next = new RelayCommand(
                async o =>
                {
                    this.OperationStarted();
                    try
                    {
                        // Only the first item is posted, in line with SupportsMultiple being
                        // false; an empty Items list makes First throw InvalidOperationException
                        // before any request is sent.
                        await this._ioc.PostPromptForReferencePolicyActionUow(new PostPromptForReferencePolicyActionUowInput(
                            this.ActionInformation,
                            this._input.Items.First(),
                            this.ReferenceCheckoutPolicy,
                            this._input.Connection,
                            this._input.CancellationToken)).Run();
                    }
                    finally
                    {
                        this.OperationEnded();
                    }
                },
                o => !this.IsBusy);

            this.UpdatePolicy = new RelayCommand(
                o => this.ReferenceCheckoutPolicy = (ReferenceRelationshipType)o,
                o => !this.IsBusy);
        }

        public async Task Initialise()
        {
            await this.RefreshImpl();
        }

        /// <summary>
        /// A failed request propagates to Initialise after the finally block ends the busy period,
        /// and the counts keep their previous values because each is assigned only after the
        /// response arrives.
        /// </summary>
        private async Task RefreshImpl()
        {
            this.OperationStarted();
            
            try
            {
                var policy = await this._ioc.GetPromptForReferencePolicyActionUow(new GetPromptForReferencePolicyActionUowInput(
                            this.ActionInformation,
                            this._input.Items.First(),
                            this._input.Connection,
                            this._input.CancellationToken)).Run();

                this.BoundCount = policy.BoundCount;
                this.DirectCount = policy.DirectCount;
                this.NestedCount = policy.NestedCount;
                this.SupersededCount = policy.SupersededCount;
                // This must follow the DirectCount and NestedCount assignments above, because it
                // reads those properties rather than the response; placed earlier, it would sum
                // the previous refresh's values.
                this.NonBoundReferenceCount = this.DirectCount + this.NestedCount;
                this.SelectedCount = policy.SelectedCount;
            }
            finally
            {
                this.OperationEnded();
            }
        }
    }
}
