/*
 * Holds the fixed catalogue of rights and maps right URIs to Right objects. The static constructor
 * fills Rights with seven entries built from the URI constants. GetRightByUri builds a new
 * workflow right when a URI has the workflow/stage/task shape, and otherwise looks the URI up in
 * that list, ignoring case. FormatWorkflowUri, ValidateWorkflowUri and ParseWorkflowUri share one
 * URI layout, so a change to it must be made in all three.
 */
using Welvidex.Opentree.WebApi;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Opentree.Identity
{
    public static class ProductRights
    {
        public static readonly string SecurityBaseUri = "http://rights.quatator.io/security/";
        public static readonly string ApplicationBaseUri = "http://rights.quatator.io/application/";

        public static readonly string ManageSystem = "http://rights.quatator.io/security/system/manage";
        public static readonly string ManageSecurables = "http://rights.quatator.io/security/securable/manage";
        public static readonly string Workflow = "http://rights.quatator.io/application/workflow";
        public static readonly string ManageDocuments = "http://rights.quatator.io/application/documents/manage";
        public static readonly string AuthorDocuments = "http://rights.quatator.io/application/documents/author";
        public static readonly string ManageFolders = "http://rights.quatator.io/application/folders/manage";
        public static readonly string AuthorSets = "http://rights.quatator.io/application/sets/author";
        public static readonly string ExportDocuments = "http://rights.quatator.io/application/documents/export";

        /// <summary>
        /// Shared catalogue that GetRightByUri searches. URIs in it must stay unique ignoring case,
        /// since SingleOrDefault throws when two entries match. Entries are handed out as these
        /// same instances, not as copies.
        /// </summary>
        public static List<Right> Rights = new List<Right>();

        public static string FormatWorkflowUri(Guid workflowId, Guid stageId, Guid taskDefinitionId)
        {
            return string.Format("{0}workflow/{1}/stage/{2}/task/{3}", ApplicationBaseUri, workflowId, stageId, taskDefinitionId);
        }

        /// <summary>
        /// Static field initialisers run before this body, so Rights and the URI constants already
        /// exist when entries are added. Reading ProductSecurableTypes here sets up that class
        /// first.
        /// </summary>
        static ProductRights()
        {
            Rights.Add(new Right()
            {
                Identifier = new SecuritySystemManageRightIdentifier(),
                Uri = ManageSystem,
                Name = "Product Administration",
                Description = "",
                AppliesTo = ProductSecurableTypes.Administration
            });

            Rights.Add(new Right()
            {
                Identifier = new SecuritySecurableManageRightIdentifier(),
                Uri = ManageSecurables,
                Name = "Manage team assignment and membership",
                Description = "Grants the user the ability to configure and manage the security",
                AppliesTo = ProductSecurableTypes.Securable
            });

            Rights.Add(new Right()
            {
                Identifier = new ApplicationDocumentsAuthorRightIdentifier(),
                Uri = AuthorDocuments,
                Name = "",
                Description = "",
                AppliesTo = ProductSecurableTypes.Securable
            });

            Rights.Add(new Right()
            {
                Identifier = new ApplicationSetsAuthorRightIdentifier(),
                Uri = AuthorSets,
                Name = "",
                Description = "",
                AppliesTo = ProductSecurableTypes.Securable
            });

            Rights.Add(new Right()
            {
                Identifier = new ApplicationDocumentsExportRightIdentifier(),
                Uri = ExportDocuments,
                Name = "",
                Description = "",
                AppliesTo = ProductSecurableTypes.Securable
            });

            Rights.Add(new Right()
            {
                Identifier = new ApplicationDocumentsManageRightIdentifier(),
                Uri = ManageDocuments,
                Name = "",
                Description = "",
                AppliesTo = ProductSecurableTypes.Securable
            });

            Rights.Add(new Right()
            {
                Identifier = new ApplicationFoldersManageRightIdentifier(),
                Uri = ManageFolders,
                Name = "",
                Description = "",
                AppliesTo = ProductSecurableTypes.Securable
            });
        }

        public static bool ValidateWorkflowUri(string uri)
        {
            // The base prefix is matched ignoring case.
            if (!uri.StartsWith(ApplicationBaseUri, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // A formatted URI splits into "http:", an empty token, "rights.quatator.io",
            // "application", "workflow", a, "stage", b, "task" and c, which is ten tokens. Fewer
            // than ten cannot hold all six workflow parts.
            List<string> tokens = uri.Split('/').ToList();
            if (tokens.Count() < 10)
            {
                return false;
            }
            // Dropping the first four tokens leaves workflow, a, stage, b, task, c at indices 0 to
            // 5. The three names must match exactly, including case.
            tokens = tokens.Skip(4).ToList();
            if (!tokens[0].Equals("workflow"))
            {
                return false;
            }
            if (!tokens[2].Equals("stage"))
            {
                return false;
            }
            if (!tokens[4].Equals("task"))
            {
                return false;
            }
            // Each id slot must parse as a Guid; the parsed values are thrown away, because only
            // validity counts here.
            if (!Guid.TryParse(tokens[1], out Guid _unusedA))
            {
                return false;
            }
            if (!Guid.TryParse(tokens[3], out Guid _unusedB))
            {
                return false;
            }
            if (!Guid.TryParse(tokens[5], out Guid _unusedC))
            {
                return false;
            }
            return true;
        }

        public static (Guid workflowId, Guid stageId, Guid taskDefinitionId) ParseWorkflowUri(string uri)
        {
            // Validating first means the Guid.Parse calls below cannot throw. An invalid URI
            // instead ends in the fault that WebApiFault.Create builds.
            if (!ValidateWorkflowUri(uri))
            {
                throw WebApiFault.Create<InvalidWorkflowRightUriFault>(new InvalidWorkflowRightUriFault());
            }

            // This uses the same split and skip as ValidateWorkflowUri, so indices 1, 3 and 5 hold
            // the three ids.
            var tokens = uri.Split('/').Skip(4).ToList();
            Guid workflowId = Guid.Parse(tokens[1]);
            Guid stageId = Guid.Parse(tokens[3]);
            Guid taskDefinitionId = Guid.Parse(tokens[5]);
            return (workflowId, stageId, taskDefinitionId);
        }
        

        /// <summary>
        /// Builds a fresh Right on every call. It applies to QuatatorAccount, unlike the catalogue
        /// entries.
        /// </summary>
        public static Right CreateWorkflowRight(string uri)
        {
            return new Right()
            {
                Identifier = new ApplicationWorkflowRightIdentifier(),
                Uri = uri,
                Name = "Workflow Right",
                Description = "",
                AppliesTo = ProductSecurableTypes.QuatatorAccount
            };
        }

        public static Right GetRightByUri(string uri)
        {
            // Workflow URIs are checked first, so they never reach the catalogue and resolve to a
            // new Right on each call. Any other URI must match a catalogue entry ignoring case, or
            // RightNotFoundFault is thrown.
            if (ValidateWorkflowUri(uri))
            {
                return CreateWorkflowRight(uri);
            }
            var right = Rights.SingleOrDefault(right => right.Uri.Equals(uri, StringComparison.OrdinalIgnoreCase));
            if (right == null)
            {
                throw WebApiFault.Create<RightNotFoundFault>(new RightNotFoundFault());
            }
            return right;
        }

        /// <summary>
        /// The fields are copied from the resolved Right, not from rightIdentity, so the returned
        /// AppliesTo is the catalogue's value, or QuatatorAccount for a workflow URI, whatever the
        /// input held.
        /// </summary>
        public static RightDto ConvertToDto(RightIdentity rightIdentity)
        {
            var right = GetRightByUri(rightIdentity.Uri);
            if (right == null)
            {
                throw WebApiFault.Create<RightNotFoundFault>(new RightNotFoundFault());
            }

            var rightDto = new RightDto()
            {
                Identifier = right.Identifier,
                Uri = right.Uri,
                AppliesTo = right.AppliesTo,
                Name = right.Name,
                Description = right.Description
            };

            return rightDto;
        }
    }
}
