/*
 * A view model for one keyword in a keyword group, exposing the keyword's settings as read-only
 * properties. Initialise and UpdateParent are its only methods.
 */
using System.ComponentModel;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IKeywordViewModel : IViewModel, INotifyPropertyChanged
    {
        ObjectKeywordGroup KeywordGroup { get; }
        ObjectKeyword Keyword { get; }
        long Id { get; }
        string Alias { get; }
        KeywordRequirement Requirement { get; }
        bool Visible { get; }
        int Sequence { get; }
        bool EditExternally { get; }

        void UpdateParent(long parentKeywordValueId);
        /// <summary>
        /// Typed as the base IViewModel, so a caller must cast to reach the members of a specific
        /// value view model.
        /// </summary>
        IViewModel Values { get; }
        void Initialise();
    }
}
