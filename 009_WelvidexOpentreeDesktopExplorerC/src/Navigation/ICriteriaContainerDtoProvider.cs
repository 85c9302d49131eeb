/*
 * Moves container state both ways: SetDto loads it from conjunction DTOs and ToDto writes it back.
 */
using Welvidex.Opentree.Application;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface ICriteriaContainerDtoProvider
    {
        void SetDto(IEnumerable<ConjunctionDto> conjunctionDtos);

        CriteriaContainerDto ToDto();
    }
}
