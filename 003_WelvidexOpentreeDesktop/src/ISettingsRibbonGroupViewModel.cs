namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Ribbon group that opens the settings window.
    /// </summary>
    public interface ISettingsRibbonGroupViewModel : IRibbonGroupViewModel
    {
        ICommand SettingsCommand { get; }
    }
}
