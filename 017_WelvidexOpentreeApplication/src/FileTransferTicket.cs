using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Ticket created for a download, upload, import , copy, version creation or duplication.
    /// </summary>
    public class FileTransferTicketGroup
    {
        /// <summary>
        /// Id of group.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// List of Tickets in the group.
        /// </summary>
        public List<FileTransferTicket> Tickets { get; set; } = new List<FileTransferTicket>();
    }

    /// <summary>
    /// Utility class for serialising and deserialising transfer locations.
    /// </summary>
    public static class FileTransferLocation
    {
        /// <summary>
        /// Serialisers the given <see cref="IFileTransferLocation"/>
        /// </summary>
        public static string Serialize(IFileTransferLocation transferLocation)
        {
            // Writes the setting named WithObjectName so the concrete location type can be
            // recovered when it is read back as IFileTransferLocation.
            return JsonConvert.SerializeObject(transferLocation, JsonSerializerConstants.State.WithObjectName);
        }

        /// <summary>
        /// Deserialises a <see cref="IFileTransferLocation"/>
        /// </summary>
        /// <param name="historyEvent"></param>
        /// <returns></returns>
        [SuppressMessage("Code Quality", "IDE0019:Use pattern matching", Justification = "Older version of platform.  feels like a breaking change – newer version uses pattern matching")]
        public static IFileTransferLocation Deserialize(string historyEvent)
        {
            // A null or empty string gives null rather than an error. Text must have been written
            // by Serialize with the same settings, or the concrete type cannot be resolved.
            return string.IsNullOrEmpty(historyEvent) ? null : JsonConvert.DeserializeObject<IFileTransferLocation>(historyEvent, JsonSerializerConstants.State.WithObjectName);
        }
    }

    /// <summary>
    /// Transfer location for a file on a clients local machine.
    /// </summary>
    public class LocalMachineFileTransferLocation : IFileTransferLocation
    {
        /// <summary>
        /// Gets or sets the path of the file on the local machine.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Parameterless constructor for serialization.
        /// </summary>
        public LocalMachineFileTransferLocation() { }

        /// <summary>
        /// Initialised a new transfer location with the given values.
        /// </summary>
        public LocalMachineFileTransferLocation(string path)
        {
            // The path is stored as given; it is not checked here.
            this.Path = path;
        }
    }
    
    /// <summary>
    /// Transfer location for a template file.
    /// </summary>
    public class TemplateFileTransferLocation : IFileTransferLocation
    {
        /// <summary>
        /// Context the template belongs to.
        /// </summary>
        public long ContextId { get; set; }

        /// <summary>
        /// Id of the template whose file is transferred.
        /// </summary>
        public long TemplateId { get; set; }

        /// <summary>
        /// Parameterless constructor for serialization.
        /// </summary>
        public TemplateFileTransferLocation()
        {
        }

        /// <summary>
        /// Initialised a new transfer location with the given values.
        /// </summary>
        public TemplateFileTransferLocation(long templateId, long contextId)
        {
            // The arguments come in the order templateId, contextId, which is the reverse of the
            // property order.
            this.ContextId = contextId;
            this.TemplateId = templateId;
        }
    }
    
    /// <summary>
    /// Transfer location for a file in the document store.
    /// </summary>
    public class StoreFileTransferLocation : IFileTransferLocation
    {
        /// <summary>
        /// Store instance holding the file.
        /// </summary>
        public long InstanceId
        {
            get;
            set;
        }

        /// <summary>
        /// Folder of the file, or -1 when it is not set through the constructor.
        /// </summary>
        public long FolderId
        {
            get;
            set;
        }

        /// <summary>
        /// Document of the file, or -1 when it is not set through the constructor.
        /// </summary>
        public long DocumentId
        {
            get;
            set;
        }


        /// <summary>
        /// Parameterless constructor for serialization.
        /// </summary>
        public StoreFileTransferLocation() { }

        /// <summary>
        /// Initialised a new transfer location with the given values.
        /// </summary>
        public StoreFileTransferLocation(long instanceId, long documentId = -1, long folderId = -1)
        {
            // Document and folder default to -1, which marks them as not given.
            this.InstanceId = instanceId;
            this.FolderId = folderId;
            this.DocumentId = documentId;
        }
    }

    /// <summary>
    /// Transfer location for an unlocked file in the document store.
    /// </summary>
    public class ExplicitStoreFileTransferLocation : StoreFileTransferLocation
    {
        /// <summary>
        /// Gets or sets an explicit path to a file in the store.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets an explicit reference to the <see cref="DocumentType"/> to access.
        /// </summary>
        public DocumentType DocumentType { get; set; }

        /// <summary>
        /// Parameterless constructor for serialization.
        /// </summary>
        public ExplicitStoreFileTransferLocation() { }

        /// <summary>
        /// Initialised a new transfer location with the given values.
        /// </summary>
        public ExplicitStoreFileTransferLocation(long instanceId, long documentId, string path, DocumentType documentType = DocumentType.Live)
          : base(instanceId, documentId)
        {
            // An empty or whitespace path is rejected with ArgumentNullException, so this
            // constructor always yields a usable path.
            if (string.IsNullOrWhiteSpace(path)) { throw new ArgumentNullException(nameof(path)); }

            this.Path = path;
            this.DocumentType = documentType;
        }
    }

    /// <summary>
    /// Transfer location for a file in the internal UserFileStore.
    /// </summary>
    public class UserFileTransferLocation : IFileTransferLocation
    {
        /// <summary>
        /// Gets or sets the id of the user owning the file.
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Gets or sets the id of the file.
        /// </summary>
        public Guid FileId { get; set; }

        /// <summary>
        /// Parameterless constructor for serialization.
        /// </summary>
        public UserFileTransferLocation()
        {

        }

        /// <summary>
        /// Initialised a new transfer location with the given values.
        /// </summary>
        public UserFileTransferLocation(long userId, Guid fileId)
        {
            // Both values are stored as given; neither is checked here.
            this.UserId = userId;
            this.FileId = fileId;
        }
    }

    /// <summary>
    /// Ticket created for a download, upload, import, copy, version creation or duplication.
    /// </summary>
    public class FileTransferTicket
    {
        /// <summary>
        /// The unique id of the ticket.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// JSON form of Source. This string is what gets persisted, because Source itself is
        /// ignored by the serializer.
        /// </summary>
        public string SourceSerialised { get; set; }

        /// <summary>
        /// JSON form of Target, persisted in place of Target.
        /// </summary>
        public string TargetSerialised { get; set; }

        /// <summary>
        /// Set to true if expecting to transfer a cell instead of a file. Only used on targets.
        /// </summary>
        public bool Cell { get; set; }

        /// <summary>
        /// The type of all the tickets in the group.
        /// </summary>
        public TicketType TicketType { get; set; }

        /// <summary>
        /// The status of the ticket
        /// </summary>
        public TicketStatus Status { get; set; }

        /// <summary>
        /// Time the ticket was created
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// The id of the group this ticket belongs to.
        /// </summary>
        public Guid GroupId { get; set; }

        /// <summary>
        /// Where to get the file from.
        /// </summary>
        [JsonIgnore]
        public IFileTransferLocation Source
        {
            // Each read deserializes a new object, so changing the returned location does not
            // change the ticket. Assign it back to save a change.
            get => FileTransferLocation.Deserialize(this.SourceSerialised);
            // Assigning null stores the JSON "null" rather than an empty string.
            set => this.SourceSerialised = FileTransferLocation.Serialize(value);
        }

        /// <summary>
        /// Where to put the file.
        /// </summary>
        [JsonIgnore]
        public IFileTransferLocation Target
        {
            // Each read deserializes a new object; see Source.
            get => FileTransferLocation.Deserialize(this.TargetSerialised);
            // Serializes on every assignment, so TargetSerialised always reflects the last value
            // set.
            set => this.TargetSerialised = FileTransferLocation.Serialize(value);
        }
    }

    /// <summary>
    /// Request to create a file transfer ticket.
    /// </summary>
    public class FileTransferTicketRequest
    {
        /// <summary>
        /// The instance of the document to transfer.
        /// </summary>
        public int InstanceId { get; set; }

        /// <summary>
        /// The document within the document store to transfer.
        /// </summary>
        public int DocumentId { get; set; }

        /// <summary>
        /// The type of ticket to generate.
        /// </summary>
        public TicketType TicketType { get; set; }
    }
}
