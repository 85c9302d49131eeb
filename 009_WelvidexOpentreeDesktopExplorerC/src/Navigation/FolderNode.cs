/*
 * Folder tree node built from an instance id, a folder id and a hidden flag. Its observable child
 * list starts empty.
 */
using System;
using System.Collections.ObjectModel;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class FolderNodeInput
    {
        public long InstanceId { get; }
        public long FolderId { get; }
        public bool Hidden { get; }

        public FolderNodeInput(long instanceId, long folderId, bool hidden)
        {
            this.InstanceId = instanceId;
            this.FolderId = folderId;
            this.Hidden = hidden;
        }
    }

    [IocType]
    public class FolderNode : AbstractTreeNodeViewModel, IFolderNode
    {
        private bool _hidden;

        public long InstanceId { get; }
        /// <summary>
        /// Every set raises PropertyChanged, even when the value is unchanged, so bound views
        /// re-read it.
        /// </summary>
        public bool Hidden 
        {
            get { return _hidden; }
            set
            {
                _hidden = value;
                this.OnPropertyChanged(nameof(Hidden));
            }
        }

        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();

        public FolderNode(FolderNodeInput input)
        {
            if (input == null) throw new ArgumentNullException(nameof(input));

            this.InstanceId = input.InstanceId;
            // Expand and navigate requests send this Id as FolderId, together with InstanceId.
            this.Id = input.FolderId;
            // Goes through the property setter, so a change notification is raised during
            // construction too.
            this.Hidden =input.Hidden;
        }
    }
}
