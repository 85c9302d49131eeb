/*
 * Bundles the view id and conjunction that an OR criteria container is built from, and checks them
 * once when constructed.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;

    public class OrCriteriaContainerViewModelInput
    {
        public IConjunctionViewModel Conjunction { get; }

        public Guid ViewId { get; }

        public OrCriteriaContainerViewModelInput(Guid viewId, IConjunctionViewModel conjunction)
        {
            // An empty view id throws ArgumentNullException, and a null conjunction throws too.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Conjunction = conjunction ?? throw new ArgumentNullException(nameof(conjunction));
        }
    }
}
