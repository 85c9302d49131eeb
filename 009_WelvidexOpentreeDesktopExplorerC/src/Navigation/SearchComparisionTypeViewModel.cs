/*
 * Wraps one comparison-mode enum value and turns it into a display view model that stands for that
 * mode's text. DisplayValue dispatches on the enum's type name to a per-enum factory, and each
 * factory maps each supported member to one of the empty marker classes declared at the end of the
 * file. Equality and the hash code depend on ModeEnum alone, so two instances that wrap the same
 * enum value compare equal. Unsupported enum types or members raise NotSupportedException.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using System;

    [IocType]
    internal class SearchComparisionTypeViewModel : AbstractViewModel, ISearchComparisionTypeViewModel
    {
        /// <summary>
        /// Stored as System.Enum so that one class can hold any of the mode enums. The boxed value
        /// keeps its concrete type, which DisplayValue relies on.
        /// </summary>
        private Enum _modeEnum;
        public Enum ModeEnum
        {
            get { return _modeEnum; }
            set
            {
                _modeEnum = value;
                OnPropertyChanged(nameof(ModeEnum));
            }
        }

        /// <summary>
        /// Computed on each read, so every read returns a new marker instance.
        /// </summary>
        public IViewModel DisplayValue
        {
            get
            {
                // Matching uses only the short type name, not the namespace. ModeEnum must be set
                // before reading, because a null value throws at GetType.
                switch (ModeEnum.GetType().Name)
                {
                    case nameof(DateTimeMode):
                        return this.CreateDateTimeMode((DateTimeMode)ModeEnum);
                    case nameof(DefinedKeywordMode):
                        return this.CreateDefinedKeywordMode((DefinedKeywordMode)ModeEnum);
                    case nameof(KeywordMode):
                        return this.CreateKeywordMode((KeywordMode)ModeEnum);
                    case nameof(FileTypeMode):
                        return this.CreateFileTypeMode((FileTypeMode)ModeEnum);
                    case nameof(IDLGroupMode):
                        return this.CreateIDLGroupMode((IDLGroupMode)ModeEnum);
                    case nameof(IntentMode):
                        return this.CreateIntentMode((IntentMode)ModeEnum);
                    case nameof(NumberingSystemMode):
                        return this.CreateNumberingSystemMode((NumberingSystemMode)ModeEnum);
                    case nameof(SourceMode):
                        return this.CreateSourceMode((SourceMode)ModeEnum);
                    case nameof(TemplateMode):
                        return this.CreateTemplateMode((TemplateMode)ModeEnum);
                    // The cast to TextMode makes overload resolution pick the CreateUserMode
                    // overload that takes TextMode.
                    case nameof(TextMode):
                        return this.CreateUserMode((TextMode)ModeEnum);
                    case nameof(UserMode):
                        return this.CreateUserMode((UserMode)ModeEnum);
                    case nameof(VersionMode):
                        return this.CreateVersionMode((VersionMode)ModeEnum);
                    // FolderMode and AvailabilityMode have no display value here and yield null
                    // instead of throwing.
                    case nameof(FolderMode):
                        return null;
                    case nameof(AvailabilityMode):
                        return null;
                    // Any enum type not listed above throws, with its type name in the message.
                    default:
                        throw new NotSupportedException($"Enum {this.ModeEnum.GetType().Name} type not found");
                }
            }
        }

        /// <summary>
        /// Static Equals handles a null ModeEnum and then compares through Enum.Equals, which needs
        /// the same enum type and the same value. DateTimeMode.On equals DateTimeMode.On, but
        /// KeywordMode.Is does not equal FileTypeMode.Is.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SearchComparisionTypeViewModel searchCriteriaTypeViewModel && Equals(searchCriteriaTypeViewModel.ModeEnum, this.ModeEnum);
        }

        /// <summary>
        /// Hashes only ModeEnum, matching Equals, so equal instances hash alike. A null ModeEnum
        /// throws here.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ModeEnum.GetHashCode();
        }

        /// <summary>
        /// Each of the nine DateTimeMode members maps to its own marker. Any other value, such as a
        /// number cast to the enum, throws.
        /// </summary>
        private IViewModel CreateDateTimeMode(DateTimeMode value)
        {
            switch (value)
            {
                case DateTimeMode.After:
                    return new EnumTextDateTimeModeAfter();
                case DateTimeMode.Before:
                    return new EnumTextDateTimeModeBefore();
                case DateTimeMode.Between:
                    return new EnumTextDateTimeModeBetween();
                case DateTimeMode.InTheLastWeek:
                    return new EnumTextDateTimeModeInTheLastWeek();
                case DateTimeMode.InTheLastMonth:
                    return new EnumTextDateTimeModeInTheLastMonth();
                case DateTimeMode.InTheLastYear:
                    return new EnumTextDateTimeModeInTheLastYear();
                case DateTimeMode.On:
                    return new EnumTextDateTimeModeOn();
                case DateTimeMode.OnAnyDate:
                    return new EnumTextDateTimeModeOnAnyDate();
                case DateTimeMode.Yesterday:
                    return new EnumTextDateTimeModeYesterday();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        /// <summary>
        /// Several enums share the Is and IsNot markers, so DefinedKeywordMode.Is and
        /// FileTypeMode.Is both produce an EnumTextModeIs.
        /// </summary>
        private IViewModel CreateDefinedKeywordMode(DefinedKeywordMode value)
        {
            switch (value)
            {
                case DefinedKeywordMode.Is:
                    return new EnumTextModeIs();
                case DefinedKeywordMode.IsNot:
                    return new EnumTextModeIsNot();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        /// <summary>
        /// Keyword comparisons add the Containing, StartingWith and EndingWith markers to Is and
        /// IsNot.
        /// </summary>
        private IViewModel CreateKeywordMode(KeywordMode value)
        {
            switch (value)
            {
                case KeywordMode.Is:
                    return new EnumTextModeIs();
                case KeywordMode.IsNot:
                    return new EnumTextModeIsNot();
                case KeywordMode.Containing:
                    return new EnumTextModeContaining();
                case KeywordMode.StartingWith:
                    return new EnumTextModeStartingWith();
                case KeywordMode.EndingWith:
                    return new EnumTextModeEndingWith();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        private IViewModel CreateFileTypeMode(FileTypeMode value)
        {
            switch (value)
            {
                case FileTypeMode.Is:
                    return new EnumTextModeIs();
                case FileTypeMode.IsNot:
                    return new EnumTextModeIsNot();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        /// <summary>
        /// Only Is and IsNot are mapped. Any other member throws.
        /// </summary>
        private IViewModel CreateIDLGroupMode(IDLGroupMode value)
        {
            switch (value)
            {
                case IDLGroupMode.Is:
                    return new EnumTextModeIs();
                case IDLGroupMode.IsNot:
                    return new EnumTextModeIsNot();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }

        }

        private IViewModel CreateIntentMode(IntentMode value)
        {
            switch (value)
            {
                case IntentMode.Is:
                    return new EnumTextModeIs();
                case IntentMode.IsNot:
                    return new EnumTextModeIsNot();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        private IViewModel CreateNumberingSystemMode(NumberingSystemMode value)
        {
            switch (value)
            {
                case NumberingSystemMode.Is:
                    return new EnumTextModeIs();
                case NumberingSystemMode.IsNot:
                    return new EnumTextModeIsNot();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }

        }

        private IViewModel CreateSourceMode(SourceMode value)
        {
            switch (value)
            {
                case SourceMode.Is:
                    return new EnumTextModeIs();
                case SourceMode.IsNot:
                    return new EnumTextModeIsNot();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        private IViewModel CreateTemplateMode(TemplateMode value)
        {
            switch (value)
            {
                case TemplateMode.Is:
                    return new EnumTextModeIs();
                case TemplateMode.IsNot:
                    return new EnumTextModeIsNot();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        /// <summary>
        /// Text modes map only to the three text-matching markers. There is no Is or IsNot case, so
        /// any other member throws.
        /// </summary>
        private IViewModel CreateUserMode(TextMode value)
        {
            switch (value)
            {
                case TextMode.Containing:
                    return new EnumTextModeContaining();
                case TextMode.EndingWith:
                    return new EnumTextModeEndingWith();
                case TextMode.StartingWith:
                    return new EnumTextModeStartingWith();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        /// <summary>
        /// User modes use their own By and NotBy markers rather than the shared Is and IsNot ones.
        /// </summary>
        private IViewModel CreateUserMode(UserMode value)
        {
            switch (value)
            {
                case UserMode.By:
                    return new EnumTextUserModeBy();
                case UserMode.NotBy:
                    return new EnumTextUserModeNotBy();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }

        /// <summary>
        /// Version modes reuse the shared Is and IsNot markers.
        /// </summary>
        private IViewModel CreateVersionMode(VersionMode value)
        {
            switch (value)
            {
                case VersionMode.Is:
                    return new EnumTextModeIs();
                case VersionMode.IsNot:
                    return new EnumTextModeIsNot();
                default:
                    throw new NotSupportedException($"Enum {value} type not found");
            }
        }
    }

    /// <summary>
    /// None of these marker classes adds members, so each is told apart only by its type.
    /// </summary>
    public class EnumTextModeIs : AbstractViewModel
    { }

    public class EnumTextModeIsNot : AbstractViewModel
    { }

    public class EnumTextUserModeBy : AbstractViewModel
    { }

    public class EnumTextUserModeNotBy : AbstractViewModel
    { }

    public class EnumTextDateTimeModeAfter : AbstractViewModel
    { }

    public class EnumTextDateTimeModeBefore : AbstractViewModel
    { }

    public class EnumTextDateTimeModeBetween : AbstractViewModel
    { }

    public class EnumTextDateTimeModeInTheLastWeek : AbstractViewModel
    { }

    public class EnumTextDateTimeModeInTheLastMonth : AbstractViewModel
    { }

    public class EnumTextDateTimeModeInTheLastYear : AbstractViewModel
    { }

    public class EnumTextDateTimeModeOn : AbstractViewModel
    { }

    public class EnumTextDateTimeModeOnAnyDate : AbstractViewModel
    { }

    public class EnumTextDateTimeModeYesterday : AbstractViewModel
    { }

    public class EnumTextModeContaining : AbstractViewModel
    { }

    public class EnumTextModeEndingWith : AbstractViewModel
    { }

    public class EnumTextModeStartingWith : AbstractViewModel
    { }

}
