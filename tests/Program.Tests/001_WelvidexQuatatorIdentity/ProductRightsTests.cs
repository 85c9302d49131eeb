using System;
using Welvidex.Opentree.Identity;
using Welvidex.Opentree.WebApi;
using Xunit;

namespace Program.Tests.Identity
{
    // The settings screens (teams, roles, workflow rights) read rights by URI and tell them apart
    // by the type of their identifier.
    public class ProductRightsTests
    {
        [Fact]
        public void CatalogueRights_ResolveByUriIgnoringCase_WithTheirIdentifiers()
        {
            Right manageSystem = ProductRights.GetRightByUri(ProductRights.ManageSystem.ToUpperInvariant());
            RightDto authorDocuments = ProductRights.ConvertToDto(new RightIdentity { Uri = ProductRights.AuthorDocuments, AppliesTo = "ignored" });

            Assert.IsType<SecuritySystemManageRightIdentifier>(manageSystem.Identifier);
            Assert.Equal(ProductSecurableTypes.Administration, manageSystem.AppliesTo);
            Assert.IsType<ApplicationDocumentsAuthorRightIdentifier>(authorDocuments.Identifier);
            Assert.Equal(ProductSecurableTypes.Securable, authorDocuments.AppliesTo);
        }

        [Fact]
        public void WorkflowTaskUri_RoundTripsToAWorkflowRight()
        {
            Guid workflowId = Guid.NewGuid(), stageId = Guid.NewGuid(), taskId = Guid.NewGuid();
            string uri = ProductRights.FormatWorkflowUri(workflowId, stageId, taskId);

            Assert.Equal((workflowId, stageId, taskId), ProductRights.ParseWorkflowUri(uri));
            Right right = ProductRights.GetRightByUri(uri);
            Assert.IsType<ApplicationWorkflowRightIdentifier>(right.Identifier);
            Assert.Equal(ProductSecurableTypes.QuatatorAccount, right.AppliesTo);
            Assert.Equal(new RightIdentity { Uri = uri }, right);
        }

        [Fact]
        public void MalformedOrUnknownUris_AreRefusedWithFaults()
        {
            string malformed = ProductRights.FormatWorkflowUri(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()).Replace("/stage/", "/stages/");

            Assert.False(ProductRights.ValidateWorkflowUri(malformed));
            Assert.Throws<WebApiFaultException<InvalidWorkflowRightUriFault>>(() => ProductRights.ParseWorkflowUri(malformed));
            Assert.Throws<WebApiFaultException<RightNotFoundFault>>(() => ProductRights.GetRightByUri(ProductRights.Workflow));
        }
    }
}
