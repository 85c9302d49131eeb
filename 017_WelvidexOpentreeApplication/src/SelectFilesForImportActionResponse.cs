/*
 * Payloads for choosing files to import: GET lists the imported files and the allowed file types,
 * each with its intent tree node and extensions, and POST sends back the chosen file ids.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectFilesForImportActionGetResponse
    {
        /// <summary>
        /// This list has no default, so it stays null unless set, while Filetypes starts empty.
        /// </summary>
        public List<UserFileDto> ImportedFiles { get; set; }

        public List<DocumentFiletypeDto> Filetypes { get; set; } =
            new List<DocumentFiletypeDto>();
    }

    public class DocumentFiletypeDto
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public long IntentTreeNodeId { get; set; }

        public List<string> Extensions { get; set; }
    }

    public class SelectFilesForImportActionPostRequest
    {
        public List<Guid> FileIds { get; set; }
    }
}
