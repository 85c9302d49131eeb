/*
 * Turns version data into tree nodes for display: a version series becomes a node labelled by the
 * series, with one child node per contained version, and a single version becomes a leaf labelled
 * by its alias.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class DocumentVersion : AbstractViewModel
    {
        public TextCritieraItemDisplayValueViewModel Context { get; set; }
        public IList<DocumentVersion> DocumentVersions { get; } = new ObservableCollection<DocumentVersion>();

        public DocumentVersion(VersionDto value)
        {
            // A single version builds its display value from its Id and Alias and adds no
            // children, so its DocumentVersions list stays empty.
            Context = new TextCritieraItemDisplayValueViewModel(new CriteriaItemValueDto
            {
                Id = value.Id,
                Name = value.Alias
            });
        }

        public DocumentVersion(VersionSeriesDto versionSeries)
        {
            Context = new TextCritieraItemDisplayValueViewModel(versionSeries);
            foreach (VersionDto value in versionSeries.Versions)
            {
                DocumentVersions.Add(new DocumentVersion(value));
            }
        }
    }
}
