namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Contract for updating the Components that define the format of a filename for a numbering
    /// </summary>
	public class UpdateNumberingComponentsRequest
	{
        /// <summary>
        /// Each component list shares one Order space, so positions should not collide between
        /// lists.
        /// </summary>
        public bool HasExtensionComponent { get; set; }
        /// <summary>
        /// Free Freetypes that define part of the resultant filename
        /// </summary>
        public System.Collections.Generic.List<FreetypeComponentDto> FreeTypes { get; set; } = new System.Collections.Generic.List<FreetypeComponentDto>();
        /// <summary>
        /// Keywords that define part of the resultant filename
        /// </summary>
        public System.Collections.Generic.List<NewKeywordComponentDto> Keywords { get; set; } = new System.Collections.Generic.List<NewKeywordComponentDto>();
        /// <summary>
        /// Versions that define part of the resultant filename
        /// </summary>
        public System.Collections.Generic.List<NewVersionComponentDto> Versions { get; set; } = new System.Collections.Generic.List<NewVersionComponentDto>();
        /// <summary>
        /// Sequences that define part of the resultant filename
        /// </summary>
        public System.Collections.Generic.List<NewSequenceComponentDto> Sequences { get; set; } = new System.Collections.Generic.List<NewSequenceComponentDto>();
        /// <summary>
        /// Character blocks to separate the other components
        /// </summary>
        public System.Collections.Generic.List<NewSeparatorComponentDto> Separators { get; set; } = new System.Collections.Generic.List<NewSeparatorComponentDto>();
	}
}
