/*
 * Describes an uploaded file by Guid, name, size, an MD5 string and upload time; nothing checks
 * the hash format.
 */
using System;

namespace Welvidex.Opentree.Application;

public class UserFileDto
{
    public Guid Id { get; set; }
    public string FileName { get; set; }
    public long FileSize { get; set; }
    public string MD5 { get; set; }
    public DateTime DateUploaded { get; set; }
}
