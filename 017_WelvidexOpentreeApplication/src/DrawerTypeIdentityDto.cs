/*
 * Identifies a drawer type by name and Guid, flagging any export file.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class DrawerTypeIdentityDto
    {
        public string Name { get; set; }
        public Guid Id { get; set; }
        public bool HasExportFile { get; set; }
    }
}
