/*
 * A numbering view model with observable collections of free types, sequences and versions. It
 * also holds read-only name and filename values with their formats, a UseSourceFilenames flag and
 * an IsValid flag. Three methods are void: Initialise, UpdateAvailableSequences, which takes one
 * sequences view model, and UpdateFormat.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface INumberingViewModel : IViewModel, INotifyPropertyChanged
    {
        ObservableCollection<IFreetypeViewModel> Freetypes { get; }

        ObservableCollection<ISequencesViewModel> Sequences { get; }

        ObservableCollection<IVersionsViewModel> Versions { get; }

        bool UseSourceFilenames { get; }

        string Filename { get; }

        string Name { get; }

        bool IsValid { get; }

        string FilenameFormat { get; }

        string NameFormat { get; }

        void Initialise();

        void UpdateAvailableSequences(ISequencesViewModel sequences);

        void UpdateFormat();
    }
}
