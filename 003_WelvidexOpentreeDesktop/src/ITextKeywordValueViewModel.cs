/*
 * Editor contract for a text keyword value: a text value with a maximum length, an optional list
 * of preset values, commands raised on typing and on picking a preset, and re-parenting by keyword
 * value id.
 */
namespace Welvidex.Opentree.Desktop
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;
    using Autofac.Extras.Bootstrap;
    using GalaSoft.MvvmLight.CommandWpf;
    using Application;
    using Common;

    public interface ITextKeywordValueViewModel : IKeywordValueEditorViewModel
    {
        int MaxLength { get; }

        string Value { get; set; }

        ObservableCollection<TextKeywordValue> AvailableValues { get; }

        bool HasAvailableValues { get; }

        ICommand TextChanged { get; }

        ICommand SelectedValueChanged { get; }

        void UpdateParent(long parentKeywordValueId);
    }
}
