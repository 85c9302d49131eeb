/*
 * Backs a ribbon group of PDF editing tools for one view. The input object fixes the view id, and
 * the SelectTool command turns a tool type chosen in the UI into a PdfSelectToolMessage sent with
 * that id. Enabled raises a change notification on every assignment, even when the value is
 * unchanged, and Header builds a new header view model on each read.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.PdfTron.Tools;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    internal class PdfEditRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public PdfEditRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty view id is rejected, so this group always has a non-empty id to send its
            // messages with.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection;
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PdfEditRibbonGroupViewModel : AbstractViewModel, IPdfEditRibbonGroupViewModel
    {
        private readonly IPdfEditRibbonGroupViewModelAggregateService _ioc;
        private readonly PdfEditRibbonGroupViewModelInput _input;

        private bool _isEnabled = true;

        public IRibbonGroupHeaderViewModel Header => new PdfEditRibbonGroupHeaderViewModel();

        public bool Enabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public ICommand SelectTool { get; }

        public PdfEditRibbonGroupViewModel(IPdfEditRibbonGroupViewModelAggregateService ioc, PdfEditRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            SelectTool = new RelayCommand(o =>
            {
                // Parameters that are not a ToolType, including null, are ignored, and the command
                // can run only while the view model is not busy.
                if (o is ToolManager.ToolType type)
                {
                    _ioc.ApplicationMessenger.Send<PdfSelectToolMessage>(new PdfSelectToolMessage(type), _input.ViewId);
                }
            }, o => !IsBusy);
        }
    }
}
