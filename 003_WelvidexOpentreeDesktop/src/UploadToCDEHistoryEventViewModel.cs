/*
 * View model for an upload-to-CDE history event, registered under the DTO's type name so the date
 * group factory selects it; it adds nothing beyond the base.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(UploadToCDEHistoryEventDto))]
    class UploadToCDEHistoryEventViewModel : AbstractHistoryEventViewModel, IUploadToCDEHistoryEventViewModel
    {       
       public UploadToCDEHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            UploadToCDEHistoryEventDto dto = input.HistoryEvent as UploadToCDEHistoryEventDto;
        }
    }
}
