/*
 * An editor view model for one keyword value, with a read-only DefinedValueId and Editable flag, a
 * bool Validate check, and GetValue returning an id and string pair.
 */
using System;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IKeywordValueEditorViewModel : IViewModel, INotifyPropertyChanged
    {
        long DefinedValueId { get; }
        bool Editable { get; }

        (long Id, string Value) GetValue();

        bool Validate();
    }
}
