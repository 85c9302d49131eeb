/*
 * A tree node view model that can hold children and exposes a read-only list of document creation
 * target stages from the application layer.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IImportIntentViewModel : ITreeNodeWithChildrenViewModel, ITreeNodeViewModel, IViewModel, INotifyPropertyChanged
    {
        IList<DocumentCreationTargetStageDto> CreationStages { get; }
    }
}
