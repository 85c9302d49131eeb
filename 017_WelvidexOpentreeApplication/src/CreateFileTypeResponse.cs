/*
 * Returns the Guid identifier assigned to a newly created file type.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class CreateFileTypeResponse
    {
        public Guid Id { get; set; }
    }
}
