/*
 * Picker over CriteriaItemValueDto values that lists the templates to choose from as empty-text
 * display-value view models.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface ITemplatePickerViewModel : ICriteriaPicker<CriteriaItemValueDto>
    {
        IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableTemplates { get; }

    }
}
