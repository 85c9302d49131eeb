/*
 * Flat copy of a Right's fields, built by ProductRights.ConvertToDto. It has no equality override,
 * so instances compare by reference.
 */
using System;

namespace Welvidex.Opentree.Identity
{
    public class RightDto
    {
        public IRightIdentifier Identifier { get; set; }
        public string Uri { get; set; }
        public string AppliesTo { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
