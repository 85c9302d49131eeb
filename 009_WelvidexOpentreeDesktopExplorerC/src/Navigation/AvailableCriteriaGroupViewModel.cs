/*
 * Holds a named group of available criteria for one view. The input class checks and carries the
 * arguments, and the group view model exposes the name and the same list instance for binding.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class AvailableCriteriaGroupViewModelInput
    {  
        public Guid ViewId { get; }
        public string Name { get; }
        public List<IAvailableCriteriaViewModel> Criteria { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public AvailableCriteriaGroupViewModelInput(Guid viewId, string name, List<IAvailableCriteriaViewModel> criteria, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid is rejected with ArgumentNullException, the same exception type the
            // null checks below use.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            // Whitespace-only names such as "  " are rejected, as are null and empty ones.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }
            Name = name;
            // The list is stored as given, with no null check, so the caller and the group share
            // one list object.
            Criteria = criteria;
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class AvailableCriteriaGroupViewModel : AbstractViewModel, IAvailableCriteriaGroupViewModel
    {
        ////Private fields
        private readonly AvailableCriteriaGroupViewModelInput _input;
        ////Data
        public string Name { get; }
        public IList<IAvailableCriteriaViewModel> CriteriaItems { get; set; } = new List<IAvailableCriteriaViewModel>();

        public AvailableCriteriaGroupViewModel(AvailableCriteriaGroupViewModelInput input)
        {
            _input = input;

            Name = input.Name;
            // CriteriaItems keeps a public setter, so the list assigned here can later be swapped
            // by callers or bindings.
            CriteriaItems = input.Criteria;
        }
    }
}
