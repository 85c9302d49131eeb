/*
 * Holds the checked inputs for a numbering view model, and a freetype entry whose FormatTag,
 * Length and CurrentValue raise property change notifications. A change to CurrentValue also calls
 * UpdateFormat on the linked numbering view model.
 */
using System.Collections.Generic;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class NumberingViewModelInput
    {
        public bool                                  IsMultiple        { get; }
        public string                                FilenameFormat    { get; }
        public string                                NameFormat        { get; }
        public IList<RequiredFreetypeDto>            RequiredFreetypes { get; }
        public IList<RequiredVersionDto>             RequiredVersions  { get; }
        public IList<RequiredSequenceDto>            RequiredSequences { get; }
        public IList<IssuedSequenceDto>              IssuedSequences   { get; }

        /// <summary>
        /// Each of the four lists must be non-null or the constructor throws ArgumentNullException.
        /// The flag and both format strings are stored as given, null included.
        /// </summary>
        public NumberingViewModelInput(bool isMultiple, string filenameFormat, string nameFormat, IList<RequiredFreetypeDto> requiredFreetypes, IList<RequiredVersionDto> requiredVersions, IList<RequiredSequenceDto> requiredSequences, IList<IssuedSequenceDto> issuedSequences)
        {
            IsMultiple        = isMultiple;
            FilenameFormat    = filenameFormat;
            NameFormat        = nameFormat;
            RequiredFreetypes = requiredFreetypes ?? throw new System.ArgumentNullException(nameof(requiredFreetypes));
            RequiredVersions  = requiredVersions  ?? throw new System.ArgumentNullException(nameof(requiredVersions));
            RequiredSequences = requiredSequences ?? throw new System.ArgumentNullException(nameof(requiredSequences));
            IssuedSequences   = issuedSequences ?? throw new System.ArgumentNullException(nameof(issuedSequences));
        }
    }

    internal class FreetypeViewModel : AbstractViewModel, IFreetypeViewModel
    {
        /// <summary>
        /// This link is optional. While it is null, setting CurrentValue only raises the
        /// notification and does not call UpdateFormat.
        /// </summary>
        public INumberingViewModel NumberingViewModel { get; set; }

        private string _currentValue;
        private string _formatTag;
        private short  _length;

        public string FormatTag
        {
            get => _formatTag;
            set { _formatTag = value; OnPropertyChanged(nameof(FormatTag)); }
        }

        public short Length
        {
            get => _length;
            set { _length = value; OnPropertyChanged(nameof(Length)); }
        }

        public string CurrentValue
        {
            get => _currentValue;
            set
            {
                _currentValue = value;
                OnPropertyChanged(nameof(CurrentValue));
                // UpdateFormat runs after the field is stored and the notification raised, so it
                // can read the new CurrentValue.
                NumberingViewModel?.UpdateFormat();
            }
        }
    }
}
