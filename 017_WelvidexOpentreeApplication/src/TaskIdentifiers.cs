using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifier for the check-in task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentCheckinTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the check-out task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentCheckoutTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the check-out that opens the document afterwards task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentCheckoutAndOpenTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the revise task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentReviseTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the document created by a copy-to task task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentCreateFromCopyToTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => false;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the import from an add-in task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentImportFromAddInTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => false;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the copy-out task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentCopyOutTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.ExportDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the export task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentExportTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.ExportDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the delete task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentDeleteTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.ManageDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the open (read-only) task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentOpenTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => string.Empty;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the get-working-copy task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentGetWorkingCopyTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => string.Empty;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the get-working-copy that opens the copy afterwards task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentGetWorkingCopyAndOpenTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => string.Empty;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the workflow task that moves a document to another stage task; like the other task identifiers it compares by type.
    /// </summary>
    public class DocumentUpdateStageTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.Workflow;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the create-document in a folder task; like the other task identifiers it compares by type.
    /// </summary>
    public class FolderCreateDocumentTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the copy of documents to the clipboard task; like the other task identifiers it compares by type.
    /// </summary>
    public class FolderCopyDocumentTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the paste of copied documents into a folder task; like the other task identifiers it compares by type.
    /// </summary>
    public class FolderPasteDocumentTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the copy of folders to the clipboard task; like the other task identifiers it compares by type.
    /// </summary>
    public class FolderCopyFolderTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.ManageFolders;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }

    /// <summary>
    /// Identifier for the paste of copied folders into a folder task; like the other task identifiers it compares by type.
    /// </summary>
    public class FolderPasteFolderTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise => true;

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist() => new List<ITaskIdentifier>();

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.ManageFolders;

        public override int GetHashCode() => GetType().GetHashCode();

        public override bool Equals(object obj) => this.HashCompare(obj);
    }
}
