/*
 * Wraps a list of file types; the constructor keeps the given list reference, so null stays null.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class GetFileTypesResponse
    {
        public List<FileTypeDto> FileTypes { get; set; }

        public GetFileTypesResponse(List<FileTypeDto> fileTypes)
        {
            FileTypes = fileTypes;
        }
    }
}
