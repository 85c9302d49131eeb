/*
 * A ribbon group view model for PDF text. Its only addition to the base ribbon group contract is a
 * read-only SelectTool command.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IPdfTextRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {

        /// <summary>
        /// Select tool
        /// </summary>
        ICommand SelectTool { get; }
    }
}
