/*
 * Action view model for choosing files to import. It has an observable UserFiles collection, an
 * Uploading flag with an integer Progress, commands to add and delete a file and to refresh, and
 * Dispose.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISelectFilesForImportActionViewModel : IActionViewModel, IViewModel, INotifyPropertyChanged, IDisposable
    {
        ObservableCollection<UserFileViewModel> UserFiles { get; }

        bool Uploading { get; }

        int Progress { get; }

        ICommand DeleteFile { get; }

        ICommand AddFile { get; }

        ICommand Refresh { get; }
    }
}
