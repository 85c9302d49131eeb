/*
 * Holds a page's status, main title and subtitle for binding. Each setter stores the value and
 * raises a change notification even when the value is unchanged, so bound views refresh on every
 * assignment.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    [IocType]
    public class PageTitleViewModel : AbstractViewModel, IPageTitleViewModel
    {
        private IMessageStatus _status;
        public IMessageStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        private string _mainTitle;
        public string MainTitle
        {
            get => _mainTitle;
            set
            {
                _mainTitle = value;
                OnPropertyChanged(nameof(MainTitle));
            }
        }

        private string _subTitle;
        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                OnPropertyChanged(nameof(SubTitle));
            }
        }

        /// <summary>
        /// Returns MainTitle, so the view model shows its main title wherever it is rendered as
        /// text.
        /// </summary>
        public override string ToString() => MainTitle;
    }
}
