/*
 * Data objects for file types. FileTypeDto carries a file type's settings and capability flags,
 * RenameFileTypeRequest carries a new name, and FileTypeNotFoundFault is an empty marker for a
 * file type that was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class FileTypeDto
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string OLEName { get; set; }

        /// <summary>
        /// The default extension and application ids are int, unlike the long Id and ContextId.
        /// </summary>
        public int DefaultExtensionId { get; set; }

        public int DefaultApplicationId { get; set; }

        public bool Electronic { get; set; }

        public bool Editable { get; set; }

        public bool Creatable { get; set; }

        public long ContextId { get; set; }

        public int PluginId { get; set; }

        public bool SupportsLinkedText { get; set; }

        public bool SupportsPublishing { get; set; }

        public bool SupportsReferences { get; set; }

        public int FileTypeGroupId { get; set; }
        
    }

    public class RenameFileTypeRequest
    {
        public string Name { get; set; }
    }

    public class FileTypeNotFoundFault
    {

    }
    
}
