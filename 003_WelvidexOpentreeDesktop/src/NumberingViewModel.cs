/*
 * Drives a numbering form that builds a name and a filename from two format strings. Initialise
 * turns the input's required freetypes, sequences and versions into child view models, each
 * holding a reference back here. A sequence step calls UpdateAvailableSequences and UpdateFormat,
 * and a version change calls UpdateFormat; together they recompute which sequence values are still
 * free against the issued sequences and substitute every current value into the formats. IsValid
 * is recomputed on each format update, so Initialise must run before the properties mean anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class NumberingViewModel : AbstractViewModel, INumberingViewModel
    {
        /// <summary>
        /// Supplies the formats, the multiple-file flag, the required parts and the issued
        /// sequences; it is read on every recompute and not changed by this class.
        /// </summary>
        private readonly NumberingViewModelInput _input;

        private bool _useSourceFilenames;
        private string _filename;
        private string _name;
        private bool _isValid;


        public string FilenameFormat => _input.FilenameFormat;
        public string NameFormat => _input.NameFormat;

        public bool UseSourceFilenames
        {
            get => _useSourceFilenames;
            set
            {
                _useSourceFilenames = value;
                OnPropertyChanged(nameof(UseSourceFilenames));
            }
        }
        public string Filename
        {
            get => _filename;
            set
            {
                _filename = value;
                OnPropertyChanged(nameof(Filename));
            }
        }
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
                // Asks WPF to re-query CanExecute on commands, so anything bound to the validity
                // refreshes its enabled state.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        public ObservableCollection<IFreetypeViewModel> Freetypes { get; } = new ObservableCollection<IFreetypeViewModel>();
        public ObservableCollection<ISequencesViewModel> Sequences { get; } = new ObservableCollection<ISequencesViewModel>();
        public ObservableCollection<IVersionsViewModel> Versions { get; } = new ObservableCollection<IVersionsViewModel>();

        public NumberingViewModel(NumberingViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public void Initialise()
        {
            // Clearing first lets Initialise run again without duplicating children.
            Freetypes.Clear();
            Versions.Clear();
            Sequences.Clear();

            // Freetypes
            if (!_input.IsMultiple)
            {
                // In multiple mode no freetype children are made; UpdateFormat then fills those
                // tags with the translated multiple-files text instead.
                foreach (var requiredFreetype in _input.RequiredFreetypes)
                {
                    var f = new FreetypeViewModel
                    {
                        Length = requiredFreetype.Length,
                        CurrentValue = requiredFreetype.DefaultValue,
                        FormatTag = requiredFreetype.FormatTag,
                        NumberingViewModel = this,
                    };
                    Freetypes.Add(f);
                }
            }

            // Sequences
            foreach (var requiredSequence in _input.RequiredSequences)
            {
                // Index is this part's position in RequiredSequences; it lines the view model up
                // with its slot in Sequences and with the matching part of each issued sequence.
                var s = new SequencesViewModel() {
                    RangeStart = requiredSequence.RangeStart,
                    RangeEnd = requiredSequence.RangeEnd,
                    FormatTag = requiredSequence.FormatTag,
                    SequenceType = requiredSequence.SequenceType,
                    TextStyle = requiredSequence.TextStyle,
                    Padding = requiredSequence.Padding,

                    Index = _input.RequiredSequences.IndexOf(requiredSequence),
                    NumberingViewModel = this,
                };
                Sequences.Add(s);
            }

            // Update the available sequences
            if (_input.RequiredSequences.Any())
            {
                // Starting from the first sequence recomputes every sequence, because
                // UpdateAvailableSequences walks from the given index to the end; each gets its
                // first free value because none has a current value yet.
                this.UpdateAvailableSequences(Sequences.First());
            }


            // Versions
            foreach (var requiredVersion in _input.RequiredVersions)
            {
                var v = new VersionsViewModel();

                string versionTypeAlias = null;
                // The label depends on how many versions came before: the first is Major Version,
                // the second Minor Version, and from the third on the translated Version text plus
                // Count + 1, so the third gets 3 appended.
                if (Versions.Count == 0)
                {
                    StringTranslatorCs.StaticTranslateString("Major Version", ref versionTypeAlias);
                }
                else if (Versions.Count == 1)
                {
                    StringTranslatorCs.StaticTranslateString("Minor Version", ref versionTypeAlias);
                }
                else
                {
                    StringTranslatorCs.StaticTranslateString("Version", ref versionTypeAlias);
                    versionTypeAlias = $"{versionTypeAlias} {Versions.Count + 1}";
                }
                v.VersionTypeAlias = versionTypeAlias;


                foreach (var version in requiredVersion.Versions)
                {
                    v.AvailableVersions.Add(version);
                }
                // CurrentValue is set before NumberingViewModel, so the setter's format refresh
                // does nothing while building; one UpdateFormat runs at the end instead.
                if (v.AvailableVersions.Any())
                {
                    v.CurrentValue = v.AvailableVersions.FirstOrDefault();
                }
                v.FormatTag = requiredVersion.FormatTag;
                v.NumberingViewModel = this;

                Versions.Add(v);
            }

            this.UpdateFormat();
        }


        /// <summary>
        /// Recomputes the available values of the given sequence and every later one, in ascending
        /// order. Later sequences are reset to their first free value, and because each later
        /// computation reads the current values of earlier sequences, each reset must happen before
        /// the next one is computed. The given sequence's Index must equal its position in
        /// Sequences for the Skip to start at it.
        /// </summary>
        public void UpdateAvailableSequences(ISequencesViewModel specifiedSequencesViewModel)
        {
            if (specifiedSequencesViewModel == null)
            {
                throw new ArgumentNullException(nameof(specifiedSequencesViewModel));
            }

            // Update this and all remaining Sequence ViewModels
            foreach (var sequencesViewModel in this.Sequences.Skip(specifiedSequencesViewModel.Index))
            {
                this.UpdateAvailableSequencesImpl(sequencesViewModel);

                // Specified View Model doesn't perform this. A sequence with every value issued gets
                // no value, so its tag stays in the name and the name is not valid.
                if (!ReferenceEquals(sequencesViewModel, specifiedSequencesViewModel) || sequencesViewModel.CurrentValue == null) 
                {
                    sequencesViewModel.CurrentValue = sequencesViewModel.AvailableValues.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Fills AvailableValues with each value from RangeStart to RangeEnd inclusive that is
        /// still free; a RangeEnd below RangeStart yields an empty list.
        /// </summary>
        private void UpdateAvailableSequencesImpl(ISequencesViewModel sequencesViewModel)
        {
            if (sequencesViewModel == null)
            {
                throw new ArgumentNullException(nameof(sequencesViewModel));
            }
            // The list is rebuilt from new SequenceViewModel objects, so an existing CurrentValue
            // is no longer the same instance as any list item.
            sequencesViewModel.AvailableValues.Clear();

            for (var i = sequencesViewModel.RangeStart; i <= sequencesViewModel.RangeEnd; ++i)
            {
                // Find all issued IssueSequences that match our candidate value within the same indexes up to and including the current sequence index
                var matchingIssuedSequences = _input.IssuedSequences.Where(iss =>
                {
                    if (sequencesViewModel.Index == 0)
                    {
                        return iss.Sequences[sequencesViewModel.Index].Value == i;
                    }
                    // Each earlier part of the issued sequence must equal the current value of
                    // that earlier sequence, and this sequence's part must equal the candidate.
                    foreach (var (issuedSequence, seqIndex) in iss.Sequences.Skip(0).Take(sequencesViewModel.Index + 1).Select((s, k) => (s, k)))
                    {
                        if (seqIndex == sequencesViewModel.Index)
                        {
                            if (iss.Sequences[sequencesViewModel.Index].Value != i)
                            {
                                return false;
                            }
                            continue;
                        }
                        // An earlier sequence with no current value compares null with an int,
                        // which never matches, so that issued sequence is excluded from the
                        // matches.
                        if (this.Sequences[seqIndex].CurrentValue?.Value != issuedSequence.Value)
                        {
                            return false;
                        }
                    }
                    return true;
                }).ToList();

                // If there are no such matching IssuedSequences, then we are free to use it
                // Otherwise, we need to do a deeper check to see if we are still free to have it, because all the sub values have to be filled up first
                var freeValue = true;
                // A candidate already issued with the same earlier parts stays available only
                // while some later sequence still has free values under it. Example: if the
                // next sequence's range is 1 to 3 and only 1 and 2 were issued under this
                // candidate, it is still offered.
                if (matchingIssuedSequences.Any())
                {
                    // With no later sequence, any match means the candidate is used up. Worked
                    // case: two sequences, the second ranging 1 to 3, issued (1,1), (1,2), (1,3)
                    // and (2,1); for the first sequence, candidate 1 has three distinct second
                    // values, not below 3, so it is dropped, while candidate 2 has one, so it is
                    // offered.
                    freeValue = false;
                    if (sequencesViewModel.Index + 1 < _input.RequiredSequences.Count)
                    {
                        // One later sequence with room is enough; each is checked on its own
                        // against the same matches.
                        freeValue = _input.RequiredSequences.Skip(sequencesViewModel.Index + 1).Any(nextRequiredSequence =>
                        {
                            // IndexOf gives the later sequence's position, used to read that part
                            // of each issued sequence.
                            var requiredSequenceIndex = _input.RequiredSequences.IndexOf(nextRequiredSequence);
                            // Get a list of all the next Sequence's issued sequences (index+1)
                            var nextRequiredSequenceLength = (nextRequiredSequence.RangeEnd - nextRequiredSequence.RangeStart) + 1;
                            // ToWhere with IndexOf equal to the index keeps only the first
                            // occurrence of each value, so this counts distinct issued values.
                            var issuedValues = matchingIssuedSequences
                                .Select(iss => iss.Sequences[requiredSequenceIndex].Value)
                                .ToWhere((col, v, ix) => col.IndexOf(v) == ix)
                                .ToList();
                            return issuedValues.Count < nextRequiredSequenceLength;
                        });
                    }
                }

                if (freeValue)
                {
                    sequencesViewModel.AvailableValues.Add(new SequenceViewModel 
                    {
                        Text = SequencesViewModel.GetSequenceText(sequencesViewModel, i),
                        Value = i
                    });
                }
            }
        }

        /// <summary>
        /// Starts from the raw formats on each call, so repeated updates never compound earlier
        /// replacements. Tags are replaced freetypes first, then sequences, then versions;
        /// string.Replace throws on a null or empty FormatTag, and a null CurrentValue removes the
        /// tag.
        /// </summary>
        public void UpdateFormat()
        {
            var name = _input.NameFormat;
            var filename = _input.FilenameFormat;

            if (!_input.IsMultiple)
            {
                foreach (var freetype in Freetypes)
                {
                    name = name.Replace(freetype.FormatTag, freetype.CurrentValue);
                    filename = filename.Replace(freetype.FormatTag, freetype.CurrentValue);
                }
            }
            else
            {
                var multipleFile = string.Empty;
                // In multiple mode every required freetype tag gets the same translated text,
                // fetched through the translator.
                StringTranslatorCs.StaticTranslateStringFromMdb("Multiple Files", "S1587", (long)TranslatorId.CommandLine, ref multipleFile);
                foreach (var requiredFreetype in _input.RequiredFreetypes)
                {
                    name = name.Replace(requiredFreetype.FormatTag, multipleFile);
                    filename = filename.Replace(requiredFreetype.FormatTag, multipleFile);
                }
            }

            foreach (var sequences in Sequences)
            {
                if (sequences.CurrentValue == null)
                {
                    continue;
                }

                name = name.Replace(sequences.FormatTag, sequences.CurrentValue.Text);
                filename = filename.Replace(sequences.FormatTag, sequences.CurrentValue.Text);
            }

            foreach (var version in Versions)
            {
                name = name.Replace(version.FormatTag, version.CurrentValue);
                filename = filename.Replace(version.FormatTag, version.CurrentValue);
            }

            // Name and Filename are assigned before IsValid because the validity test reads them
            // back; valid means both are non-blank and neither contains '<'.
            this.Name = name;
            this.Filename = filename;
            this.IsValid = 
                !string.IsNullOrWhiteSpace(this.Filename) && 
                !string.IsNullOrWhiteSpace(this.Name) && 
                !this.Filename.Contains("<") && 
                !this.Name.Contains("<");
        }
    }

    public static class CollectionExtensions
    {
        /// <summary>
        /// Works like Where but also hands the callback a list of the whole input, so a test can
        /// look at other items. The input is copied when ToWhere is called, while filtering is
        /// deferred and enumerates the input again. Example: for 3, 1, 3 with col.IndexOf(v) == ix,
        /// the items at indexes 0 and 1 pass and the second 3 fails, giving 3, 1.
        /// </summary>
        public static IEnumerable<TCollectionType> ToWhere<TCollectionType>(
            this IEnumerable<TCollectionType> collection, 
            Func<IList<TCollectionType>, TCollectionType, int, bool> callback)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }
            var innerCollection = collection.ToList();
            return collection.Where((v, ix) => callback.Invoke(innerCollection, v, ix));
        }
    }
}
