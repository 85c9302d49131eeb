/*
 * Holds the free-text search criterion and the display models that the other criteria items share.
 * The text item sends a search request for its view only when Value really changes, whether it is
 * set by binding or by the Enter command. SetDto restores the text without sending one.
 * TextCritieraItemDisplayValueViewModel turns a value or a criteria DTO into a display name. The
 * empty display types serve as placeholders for items with no value.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public class TextCriteriaItemViewModelInput
    {
        public ICriteriaContainerViewModel Container { get; }
        public Guid ViewId { get; }

        /// <summary>
        /// Unlike the other inputs, the view id comes first here; a default Guid or a null
        /// container throws ArgumentNullException.
        /// </summary>
        public TextCriteriaItemViewModelInput(Guid viewId, ICriteriaContainerViewModel container)
        {
            if (viewId == default) {
                throw new System.ArgumentNullException(nameof(viewId));

            }
            ViewId = viewId;
            Container = container ?? throw new System.ArgumentNullException(nameof(container));
        }
    }

    /// <summary>
    /// Placeholder display for a text item with no text; it adds no members.
    /// </summary>
    public class EmptyTextCriteriaDisplayValueViewModel : AbstractViewModel, IEmptyTextCriteriaItemDisplayValueViewModel
    {
    }


    [Autofac.Extras.Bootstrap.IocTypeAttribute]
    internal class TextCriteriaItemViewModel : AbstractCriteriaItem<string>, ITextCriteriaItemViewModel
    {
        private readonly IAbstractCriteriaItemModelAggregateService _ioc;
        private readonly TextCriteriaItemViewModelInput _input;

        public override string Value
        {
            get => base.Value;
            set
            {

                // string.Equals compares ordinally and treats two nulls as equal. Setting "abc"
                // over "abc" sends nothing, while changing "abc" to "ABC" runs the search again.
                if (string.Equals(base.Value, value))
                {
                    return;
                }
                base.Value = value;
                // Runs after the base setter, so the search sees the new text.
                ValueHasChanged();
            }
        }

        public ICommand KeyEnterCommand { get; }

        public TextCriteriaItemViewModel(IAbstractCriteriaItemModelAggregateService ioc, TextCriteriaItemViewModelInput input) : base(input?.Container)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            this.DisplayValue = new EmptyTextCriteriaDisplayValueViewModel();

            // The command parameter's ToString becomes Value through the override above, so
            // pressing Enter on unchanged text does not search again.
            KeyEnterCommand = new RelayCommand(o => Value = o.ToString(), o => !IsBusy);
        }
        protected override void ValueHasChanged()
        {
            _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
        }

        public override bool HasValidSearchValue()
        {
            // Null, empty or blank text such as "   " is not a valid search value.
            return !string.IsNullOrWhiteSpace(Value);
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (item is TextCriteriaItemDto text)
            {
                // Writes base.Value and skips the override, so loading a DTO does not call
                // ValueHasChanged from this class.
                base.Value = text.Value;
                return;
            }

            throw new InvalidCastException("TextCriteriaItemDto Not Found");
        }

        public ICriteriaItem ToDto()
        {
            var caDto = new TextCriteriaItemDto();
            caDto.Value = this.Value;

            return caDto;
        }

        /// <summary>
        /// The body is empty, so property changes passed to this handler have no effect for text
        /// items.
        /// </summary>
        protected override void CriteriaItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
    }

    /// <summary>
    /// Display model that turns a value into text; the value may be a value DTO, one of several
    /// criteria DTOs, or a version DTO.
    /// </summary>
    public class TextCritieraItemDisplayValueViewModel : AbstractViewModel, ITextCriteriaItemDisplayValueViewModel
    {
        private Object _value;
        public Object Value
        {
            get => _value; set
            {
                _value = value;
                // Only Value raises PropertyChanged; no change of DisplayName is announced when
                // Value changes.
                OnPropertyChanged(nameof(Value));
            }
        }
        public String DisplayName
        {
            get
            {
                // The checks run in this order and the first match wins; a plain
                // CriteriaItemValueDto yields its Name.
                if (Value is CriteriaItemValueDto s)
                {
                    return s.Name;
                }

                if (Value is IDLGroupCriteriaItemDto idlGroupCriteria)
                {
                    return idlGroupCriteria.Value.Name;
                }

                if (Value is IntentDto intent)
                {
                    return intent.Name;
                }

                if (Value is IntentCriteriaItemDto intentCriteria)
                {
                    return intentCriteria.Value.Name;
                }

                if (Value is KeywordValueCriteriaItemDto keywordValueCriteriaItem)
                {
                    return keywordValueCriteriaItem.Value.Name;
                }

                if (Value is UserCriteriaItemDto user)
                {
                    return user.Value.Name;
                }

                // Version series and versions show their Alias instead of a name.
                if (Value is VersionSeriesDto vs)
                {
                    return vs.Alias;
                }

                if (Value is VersionDto v)
                {
                    return v.Alias;
                }

                // Any other type throws NotImplementedException naming that type, so a new
                // criteria type needs its own branch here.
                throw new NotImplementedException($"{Value.GetType()} Is Not implemented");
            }
        }

        public TextCritieraItemDisplayValueViewModel(Object value)
        {
            // Null is refused here, so the getter's Value.GetType() always has an object to work
            // on.
            Value = value ?? throw new ArgumentNullException(nameof(value));
        }
    }

    /// <summary>
    /// Placeholder shown by the picker-based items until a value is chosen.
    /// </summary>
    public class EnterCriteriaDisplayValueViewModel : AbstractViewModel, IEmptyTextCriteriaItemDisplayValueViewModel
    {
    }
}
