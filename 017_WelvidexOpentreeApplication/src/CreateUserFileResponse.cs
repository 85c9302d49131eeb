/*
 * Returns a transfer ticket together with the Guid of the new user file.
 */
using System;

namespace Welvidex.Opentree.Application;

public class CreateUserFileResponse
{
    public FileTransferTicket FileTransferTicket { get; set; }
    public Guid UserFileId { get; set; }
}
