/*
 * Backs a ribbon group of PDF text tools for one view. The input object fixes the view id, and the
 * SelectTool command turns a tool type picked in the ribbon into a PdfSelectToolMessage sent with
 * that id. Enabled raises a change notification on every set, and each read of Header creates a
 * fresh header view model.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.PdfTron.Tools;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    internal class PdfTextRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public PdfTextRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty view id is rejected up front, so every message sent from this group carries
            // a non-empty id.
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
    internal class PdfTextRibbonGroupViewModel : AbstractViewModel, IPdfTextRibbonGroupViewModel
    {
        private readonly IPdfTextRibbonGroupViewModelAggregateService _ioc;
        private readonly PdfTextRibbonGroupViewModelInput _input;

        private bool _isEnabled = true;

        public IRibbonGroupHeaderViewModel Header => new PdfTextRibbonGroupHeaderViewModel();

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

        public PdfTextRibbonGroupViewModel(IPdfTextRibbonGroupViewModelAggregateService ioc, PdfTextRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            SelectTool = new RelayCommand(o =>
            {
                // Anything other than a ToolType, null included, is ignored, and the command is
                // disabled while the view model is busy.
                if (o is ToolManager.ToolType type)
                {
                    _ioc.ApplicationMessenger.Send<PdfSelectToolMessage>(new PdfSelectToolMessage(type), _input.ViewId);
                }
            }, o => !IsBusy);
        }
    }
}
