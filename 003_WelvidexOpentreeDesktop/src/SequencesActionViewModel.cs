/*
 * Defines contracts for numbering sequences: each entry pairs display text with an integer value,
 * and the sequences view model holds the available entries and the current one, its formatting and
 * range settings, a link back to its numbering view model, and increment and decrement commands.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISequenceViewModel
    {
        string Text { get; set; }

        int Value { get; set; }
    }

    public interface ISequencesViewModel : IViewModel
    {
        INumberingViewModel NumberingViewModel { get; set; }

        ObservableCollection<ISequenceViewModel> AvailableValues { get;}

        string FormatTag { get; set; }

        int Index { get; set; }

        int RangeStart { get; set; }

        int RangeEnd { get; set; }

        int Padding { get; set; }

        SequenceDataType SequenceType { get; set; }

        TextStyle TextStyle { get; set; }

        ISequenceViewModel CurrentValue { get; set; }

        ICommand Increment { get; }

        ICommand Decrement { get; }
    }
}
