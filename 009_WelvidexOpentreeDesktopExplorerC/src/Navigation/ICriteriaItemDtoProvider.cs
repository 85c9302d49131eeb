/*
 * Round-trips a single criteria item between its ICriteriaItem DTO and the view model.
 */
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface ICriteriaItemDtoProvider
    {
        void SetDto(ICriteriaItem item);

        ICriteriaItem ToDto();
    }
}
