/*
 * Holds one import intent as a tree node: its id and name, the document creation target stages it
 * carries, and a child list that starts empty.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    class ImportIntentViewModel : AbstractTreeNodeViewModel, IImportIntentViewModel
    {
        /// <summary>
        /// Only creationStages is checked; a null name is stored as given.
        /// </summary>
        public ImportIntentViewModel(long id, string name, IList<DocumentCreationTargetStageDto> creationStages)
        {
            this.Id = id;
            this.Name = name;
            this.CreationStages = creationStages ?? throw new ArgumentNullException(nameof(creationStages));
        }

        public IList<DocumentCreationTargetStageDto> CreationStages { get; }

        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();
    }
}
