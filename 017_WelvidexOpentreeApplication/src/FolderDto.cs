/*
 * Minimal folder view: numeric id, Guid unique id, name and parent id.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class FolderDto
    {
        public long Id { get; set; }
        public Guid UniqueId { get; set; }
        public string Name { get; set; }
        public long ParentId { get; set; }
    }
}
