/*
 * Wraps the document endpoints of a web API as typed async methods, each of which builds a path of
 * the form /instances/{instanceId}/documents/{documentId}/... and hands it to the inherited
 * _client together with DefaultPolicy(cancellationToken) and the same token. Most methods come in
 * pairs for one named task: a Get method reads a typed response from /tasks/{taskId}/{Action}, and
 * a Post or Patch method sends the caller's answer to that same path as JSON built by
 * JsonSerializerConstants.Communication.WithAutoName.GetContent. Nothing in this class enforces an
 * order between the Get and the Post of a pair, and the class keeps no per-call state of its own.
 * The remaining methods address the document itself: details, references, keywords, history,
 * preview, deletion and forced check-in.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Application.Common;
using Welvidex.Opentree.WebApi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
    /// <summary>
    /// Every route is relative and starts at /instances/{instanceId}/documents/{documentId}. Task
    /// routes add /tasks/{taskId}/{Action}, where the task id is a Guid that string interpolation
    /// writes in its default hyphenated "D" form. The action segment is spelled differently from
    /// pair to pair (DiscardChanges, selectDocumentApprover, reviewDocument), so a new method
    /// should copy the exact spelling of its route.
    /// </summary>
    public class DocumentsApi: AbstractApi
    {
        /// <summary>
        /// A relative service path kept as a static string, so callers can read it without creating
        /// an instance; none of the routes built below include it.
        /// </summary>
        public static readonly string WellKnownServiceName = "/application/secured";

        /// <summary>
        /// Passes the base address, the user token and the flag for accepting untrusted SSL
        /// certificates unchanged to AbstractApi; everything the request methods use is set up
        /// there.
        /// </summary>
        public DocumentsApi(Uri basePath, IUserToken userToken, Boolean allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {

        }

        /// <summary>
        /// Same as the Uri overload, for callers that hold the base address as a string; any
        /// parsing of the string happens in AbstractApi.
        /// </summary>
        public DocumentsApi(String basePath, IUserToken userToken, Boolean allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {

        }

        /// <summary>
        /// Reads the state of a pending DiscardChanges task; the response type carries whatever the
        /// caller needs before it answers through PostDiscardChangesAction.
        /// </summary>
        public async Task<DiscardChangesActionGetResponse> GetDiscardChangesAction(long instanceId, long documentId, Guid taskId, CancellationToken cancellationToken)
        {
            DiscardChangesActionGetResponse result = await _client.GetAsync<DiscardChangesActionGetResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/DiscardChanges", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Confirms the DiscardChanges task. The call carries no choices, so the body is an empty
        /// DiscardChangesActionPostRequest.
        /// </summary>
        public async Task PostDiscardChangesAction(long instanceId, long documentId, Guid taskId, CancellationToken cancellationToken)
        {
            // Even an empty request object is serialized and sent as a body. The using block spans
            // the awaited post, so the content is disposed only after the request has completed;
            // disposing it before the await finished would pull the body out from under an
            // in-flight send.
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new DiscardChangesActionPostRequest()))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/DiscardChanges", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Fetches what the selectDocumentApprover task offers for this document and task.
        /// </summary>
        public async Task<SelectDocumentApproverActionGetResponse> GetSelectDocumentApproverAction(long instanceId, long documentId, Guid taskId, CancellationToken cancellationToken)
        {
            SelectDocumentApproverActionGetResponse result = await _client.GetAsync<SelectDocumentApproverActionGetResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/selectDocumentApprover", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Sends the chosen approver ids for the task. The list is placed into the request as-is,
        /// so whatever the caller passes (including an empty list or null) reaches the serializer
        /// unchanged.
        /// </summary>
        public async Task PostSelectDocumentApproverAction(long instanceId, long documentId, Guid taskId, IList<long> approverIds, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new SelectDocumentApproverActionPostRequest
            {
                ApproverIds = approverIds
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/selectDocumentApprover", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the reviewDocument task state, which is answered by PostReviewDocumentAction.
        /// </summary>
        public async Task<ReviewDocumentActionGetResponse> GetReviewDocumentAction(long instanceId, long documentId, Guid taskId, CancellationToken cancellationToken)
        {
            ReviewDocumentActionGetResponse result = await _client.GetAsync<ReviewDocumentActionGetResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/reviewDocument", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Submits a review decision. The accept flag, markup and comment travel together in one
        /// body, so a rejection with a comment and an acceptance without one both use this single
        /// call.
        /// </summary>
        public async Task PostReviewDocumentAction(long instanceId, long documentId, Guid taskId, Boolean accept, String markup, String comment, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new ReviewDocumentActionPostRequest
            {
                Accept = accept,
                Comment = comment,
                Markup = markup
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/reviewDocument", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }
        /// <summary>
        /// Reads the ReviewComments task state for the given document and task.
        /// </summary>
        public async Task<ReviewCommentsActionGetResponse> GetReviewCommentsAction(long instanceId, long documentId, Guid taskId, CancellationToken cancellationToken)
        {
            ReviewCommentsActionGetResponse result = await _client.GetAsync<ReviewCommentsActionGetResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/ReviewComments", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Completes the ReviewComments task with a body-less POST, using the client overload that
        /// takes no content rather than sending an empty request object as the other confirmations
        /// do.
        /// </summary>
        public async Task PostReviewCommentsAction(long instanceId, long documentId, Guid taskId, CancellationToken cancellationToken)
        {
            await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/ReviewComments", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Reads what the addCommentToDocument task needs before a comment is posted.
        /// </summary>
        public async Task<AddCommentToDocumentActionGetResponse> GetAddCommentToDocumentAction(long instanceId, long documentId, Guid taskId, CancellationToken cancellationToken)
        {
            AddCommentToDocumentActionGetResponse result = await _client.GetAsync<AddCommentToDocumentActionGetResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/addCommentToDocument", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// The childId and childTaskId parameters fill the same documents and tasks segments that
        /// documentId and taskId fill elsewhere; only the parameter names differ.
        /// </summary>
        public async Task PostAddCommentToDocumentAction(long instanceId, long childId, Guid childTaskId, String comment, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new AddCommentToDocumentActionPostRequest
            {
                Comment = comment
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/addCommentToDocument", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the PromptForReferencePolicy task, which asks how referenced documents should be
        /// handled.
        /// </summary>
        public async Task<PromptForReferencePolicyActionGetResponse> GetPromptForReferencePolicyAction(Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<PromptForReferencePolicyActionGetResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/PromptForReferencePolicy", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Answers the PromptForReferencePolicy task with a single ReferenceRelationshipType value.
        /// The enum is written into the body by the serializer, so whatever form that serializer
        /// uses for enum values is what goes to the server.
        /// </summary>
        public async Task PostPromptForReferencePolicyAction(long instanceId, long documentId, Guid taskId, ReferenceRelationshipType referenceCheckoutPolicy, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new PromptForReferencePolicyActionPostRequest
            {
                ReferenceCheckoutPolicy = referenceCheckoutPolicy
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/PromptForReferencePolicy", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Creates the testInteractive task response with a comment. The same path is also used
        /// with PATCH and GET below, so only the HTTP verb tells the three calls apart.
        /// </summary>
        public async Task PostTestInteractiveAction(long instanceId, long childId, Guid childTaskId, String comment, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new TestInteractiveActionPostRequest
            {
                Comment = comment
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/testInteractive", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Sends a comment to testInteractive with PATCH instead of POST, through a separate
        /// request type (TestInteractiveActionPatchRequest) that has the same Comment field.
        /// </summary>
        public async Task PatchTestInteractiveAction(long instanceId, long childId, Guid childTaskId, String comment, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new TestInteractiveActionPatchRequest
            {
                Comment = comment
            }))
            {
                await _client.PatchAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/testInteractive", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the testInteractive task state over GET on the path shared with the POST and PATCH
        /// above.
        /// </summary>
        public async Task<TestInteractiveActionGetResponse> GetTestInteractiveAction(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            TestInteractiveActionGetResponse result = await _client.GetAsync<TestInteractiveActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/testInteractive", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Reads the DownloadDocument task. Its route segment is DownloadDocument even though the
        /// method names say DownloadDocumentToClient.
        /// </summary>
        public async Task<DownloadDocumentToClientActionGetResponse> GetDownloadDocumentToClientAction(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<DownloadDocumentToClientActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/DownloadDocument", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Reports back whether the client-side download succeeded; only the boolean is sent, so
        /// any failure details have to travel some other way.
        /// </summary>
        public async Task PostDownloadDocumentToClientAction(long instanceId, long childId, Guid childTaskId, Boolean successful, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new DownloadDocumentToClientActionPostRequest
            {
                Successful = successful
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/DownloadDocument", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the SelectExportFiles task state, presumably the options the export can offer.
        /// </summary>
        public async Task<SelectExportFilesActionGetResponse> GetSelectExportFilesAction(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<SelectExportFilesActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/SelectExportFiles", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Sends the export choices. The dictionary of column display names is flattened into a
        /// list of ColumnDisplayName objects, one per entry, in the dictionary's enumeration order.
        /// For example, {colA: "Name", colB: "Size"} becomes [{ColumnDefinition=colA,
        /// DisplayName="Name"}, {ColumnDefinition=colB, DisplayName="Size"}]. A null dictionary
        /// makes Select throw ArgumentNullException before any request is sent, whereas
        /// enumDisplayNames is passed through untouched.
        /// </summary>
        public async Task PostSelectExportFilesAction(long instanceId, long childId, Guid childTaskId, Boolean exportNative, Boolean exportAttached, Guid exportCurrentView, Dictionary<ColumnDefinition, string> columnDisplayNames, List<IEnumDisplayName> enumDisplayNames, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new SelectExportFilesActionPostRequest
            {
                Native = exportNative,
                Attached = exportAttached,
                CurrentView = exportCurrentView,
                ColumnDisplayNames = columnDisplayNames.Select(kvp => new ColumnDisplayName() { ColumnDefinition = kvp.Key, DisplayName = kvp.Value }).ToList(),
                EnumDisplayNames = enumDisplayNames
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/SelectExportFiles", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the SelectDownloadLocation task; the method names say
        /// SelectDocumentDownloadLocation but the route segment is SelectDownloadLocation.
        /// </summary>
        public async Task<SelectDocumentDownloadLocationActionGetResponse> GetSelectDocumentDownloadLocationAction(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            SelectDocumentDownloadLocationActionGetResponse result = await _client.GetAsync<SelectDocumentDownloadLocationActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/SelectDownloadLocation", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Sends the local path chosen on the client as a plain string; this method does not check
        /// or normalize it.
        /// </summary>
        public async Task PostSelectDocumentDownloadLocationAction(long instanceId, long childId, Guid childTaskId, string localPath, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new SelectDocumentDownloadLocationActionPostRequest
            {
                LocalPath = localPath
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/SelectDownloadLocation", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the UploadDocument task state.
        /// </summary>
        public async Task<UploadDocumentActionGetResponse> GetUploadDocumentAction(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<UploadDocumentActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/UploadDocument", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Reports whether the client-side upload succeeded, mirroring
        /// PostDownloadDocumentToClientAction.
        /// </summary>
        public async Task PostUploadDocumentAction(long instanceId, long childId, Guid childTaskId, bool successful, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new UploadDocumentActionPostRequest
            {
                Successful = successful
            }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/UploadDocument", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// The leading "Post" belongs to the task name PostCopyout and is not the HTTP verb; this
        /// method issues a GET.
        /// </summary>
        public async Task<PostCopyoutActionGetResponse> GetPostCopyoutAction(Int64 instanceId, Int64 childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            PostCopyoutActionGetResponse result = await _client.GetAsync<PostCopyoutActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/PostCopyout", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Answers the PostCopyout task with an empty request body. The method name drops the
        /// leading "Post" of the task name, so it reads like a verb.
        /// </summary>
        public async Task PostCopyoutAction(Int64 instanceId, Int64 childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new PostCopyoutActionPostRequest()))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/PostCopyout", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the PostCheckout task; here too "Post" is part of the task name, as in
        /// GetPostCopyoutAction.
        /// </summary>
        public async Task<PostCheckoutActionGetResponse> GetPostCheckoutAction(Int64 instanceId, Int64 childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            PostCheckoutActionGetResponse result = await _client.GetAsync<PostCheckoutActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/PostCheckout", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Confirms the PostCheckout task with an empty request object.
        /// </summary>
        public async Task PostCheckoutAction(Int64 instanceId, Int64 childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new PostCheckoutActionPostRequest()))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/PostCheckout", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the PostCheckin task state.
        /// </summary>
        public async Task<PostCheckinActionGetResponse> GetPostCheckinAction(Int64 instanceId, Int64 childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            PostCheckinActionGetResponse result = await _client.GetAsync<PostCheckinActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/PostCheckin", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Confirms the PostCheckin task with an empty request object.
        /// </summary>
        public async Task PostCheckinAction(Int64 instanceId, Int64 childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new PostCheckinActionPostRequest()))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/PostCheckin", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the StartCheckin task for a single document and task.
        /// </summary>
        public async Task<StartCheckinActionGetResponse> GetStartCheckinAction(Int64 instanceId, Int64 childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            StartCheckinActionGetResponse result = await _client.GetAsync<StartCheckinActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/StartCheckin", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Starts check-in for several documents in one call. Tuple element names such as
        /// InstanceId exist only at compile time, so the serialized body cannot depend on them;
        /// whatever field names the serializer writes for a value tuple are what the server
        /// receives.
        /// </summary>
        public async Task PostStartCheckinAction(IList<(Int64 InstanceId, Int64 DocumentId, Guid taskId)> selectedDocuments, CancellationToken cancellationToken)
        {
            // The whole list goes into the body, so every selected document reaches the server,
            // not only the one named in the path.
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new StartCheckinActionPostRequest
            {
                SelectedDocuments = selectedDocuments,
            }))
            {
                // The route is taken from the first entry. For [(5, 42, g1), (5, 43, g2)] the POST
                // goes to /instances/5/documents/42/tasks/g1/StartCheckin and carries both
                // entries. An empty list makes First throw InvalidOperationException before
                // anything is sent, and the using block still disposes the content.
                var targetDocument = selectedDocuments.First();

                await _client.PostAsync($"/instances/{targetDocument.InstanceId}/documents/{targetDocument.DocumentId}/tasks/{targetDocument.taskId}/StartCheckin", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the OpenDocument task state.
        /// </summary>
        public async Task<OpenDocumentActionGetResponse> GetOpenDocumentAction(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<OpenDocumentActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/OpenDocument", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Confirms the OpenDocument task without a body. The call goes through the typed client
        /// overload, but the OpenDocumentActionGetResponse it yields is discarded, so callers get
        /// no result from it.
        /// </summary>
        public async Task PostOpenDocumentAction(Int64 instanceId, Int64 childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            await _client.PostAsync<OpenDocumentActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/OpenDocument", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Deletes the document. The method returns the client's task directly instead of awaiting
        /// it, so any failure surfaces only when the caller awaits the returned task.
        /// </summary>
        public Task Delete(long instanceId, long documentId, CancellationToken cancellationToken)
        {
            return _client.DeleteAsync($"/instances/{instanceId}/documents/{documentId}",  DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Reads the document's details from /details; no task id is involved.
        /// </summary>
        public async Task<GetDocumentDetailsResponse> GetDetails(long instanceId, long documentId, CancellationToken cancellationToken)
        {
            GetDocumentDetailsResponse result = await _client.GetAsync<GetDocumentDetailsResponse>($"/instances/{instanceId}/documents/{documentId}/details", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Lists the document's references from /references.
        /// </summary>
        public async Task<GetDocumentReferencesResponse> GetReferences(long instanceId, long documentId, CancellationToken cancellationToken)
        {
            GetDocumentReferencesResponse result = await _client.GetAsync<GetDocumentReferencesResponse>($"/instances/{instanceId}/documents/{documentId}/references", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Removes a single reference. The parent's id fills the documents segment and the child's
        /// id fills the references segment, so swapping the two arguments would target a different
        /// reference.
        /// </summary>
        public Task DetachReference(long instanceId, long parentDocumentId, long childDocumentId, CancellationToken cancellationToken)
        {
            return _client.DeleteAsync($"/instances/{instanceId}/documents/{parentDocumentId}/references/{childDocumentId}", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Forces a check-in with a body-less POST to /checkin/force, outside the task flow.
        /// </summary>
        public async Task ForceCheckIn(long instanceId, long documentId, CancellationToken cancellationToken)
        {
            await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/checkin/force", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Returns the preview content as a stream, together with the file name the server reports.
        /// The stream comes straight from the response content, so the caller reads it and is
        /// responsible for disposing it.
        /// </summary>
        public async Task<(Stream, String)> Preview(Int64 instanceId, Int64 documentId, CancellationToken cancellationToken)
        {
            // HttpCompletionOption.ResponseHeadersRead lets the call return as soon as the headers
            // arrive, so the body is streamed rather than buffered in memory first. The stream
            // returned below depends on this.
            var response = await _client.SendAsync($"/instances/{instanceId}/documents/{documentId}/preview", DefaultPolicy(cancellationToken), HttpMethod.Get, HttpCompletionOption.ResponseHeadersRead, cancellationToken: cancellationToken);
            // If there is no Filename header, TryGetValues returns false and leaves filename null;
            // the null-conditional below then yields a null name instead of throwing.
            response.Headers.TryGetValues("Filename", out var filename);
            // When the header appears more than once, the first value is used. A response with
            // "Filename: report.pdf" returns (stream, "report.pdf").
            return (await response.Content.ReadAsStreamAsync(), filename?.ToList().FirstOrDefault());
        }

        /// <summary>
        /// Reads the document history and hands back the client's task without awaiting it.
        /// </summary>
        public Task<GetDocumentHistoryResponse> GetHistory(Int64 instanceId, Int64 documentId, CancellationToken cancellationToken)
        {
            return _client.GetAsync<GetDocumentHistoryResponse>($"/instances/{instanceId}/documents/{documentId}/history", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Reads the GetDocumentCheckoutClientsideDetails task, whose answer is sent by
        /// PostGetDocumentCheckoutClientsideDetailsAction.
        /// </summary>
        public Task<GetDocumentCheckoutClientsideDetailsActionResponse> GetDocumentCheckoutClientsideDetailsAction(Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            return _client.GetAsync<GetDocumentCheckoutClientsideDetailsActionResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/GetDocumentCheckoutClientsideDetails", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Checkin counterpart of the checkout read above, on the
        /// GetDocumentCheckinClientsideDetails route.
        /// </summary>
        public Task<GetDocumentCheckinClientsideDetailsActionResponse> GetDocumentCheckinClientsideDetailsAction(Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            return _client.GetAsync<GetDocumentCheckinClientsideDetailsActionResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/GetDocumentCheckinClientsideDetails", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Sends the client's file states for checkout. Unlike most methods here, the files list
        /// comes before the ids in the parameter list, and it is a concrete List&lt;&gt; that is
        /// placed into the request without copying.
        /// </summary>
        public async Task PostGetDocumentCheckoutClientsideDetailsAction(List<DocumentClientsideStateDto> files, Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            // A null list fails here with ArgumentNullException before any request object or
            // content is built.
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            var body = new PostGetDocumentCheckoutClientsideDetailsActionRequest
            {
                ClientsideDocumentStates = files
            };

            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(body))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/GetDocumentCheckoutClientsideDetails", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Checkin counterpart of the checkout post, but it accepts any IList&lt;&gt; of file
        /// states.
        /// </summary>
        public async Task PostGetDocumentCheckinClientsideDetailsAction(IList<DocumentClientsideStateDto> files, Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            // ToList copies the caller's IList into a new List<> for the request, so the body
            // reflects the entries as they are at this point whatever type the caller passed.
            var body = new PostGetDocumentCheckinClientsideDetailsActionRequest
            {
                ClientsideDocumentStates = files.ToList()
            };

            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(body))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/GetDocumentCheckinClientsideDetails", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the ReportCheckoutIssues task, on the same route shape as the other task reads.
        /// </summary>
        public async Task<ReportCheckoutIssuesActionGetResponse> ReportCheckoutIssuesActionGet(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<ReportCheckoutIssuesActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/ReportCheckoutIssues", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Acknowledges the reported checkout issues with an empty request object.
        /// </summary>
        public async Task ReportCheckoutIssuesActionPost(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new ReportCheckoutIssuesActionPostRequest { }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/ReportCheckoutIssues", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the ReportCheckinIssues task state.
        /// </summary>
        public async Task<ReportCheckinIssuesActionGetResponse> ReportCheckinIssuesActionGet(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<ReportCheckinIssuesActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/ReportCheckinIssues", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Acknowledges the reported checkin issues with an empty request object.
        /// </summary>
        public async Task ReportCheckinIssuesActionPost(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new ReportCheckinIssuesActionPostRequest { }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/ReportCheckinIssues", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the ReportValidationErrors task state.
        /// </summary>
        public async Task<ReportValidationErrorsActionGetResponse> GetReportValidationErrorsAction(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<ReportValidationErrorsActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/ReportValidationErrors", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Acknowledges the validation errors with an empty request object.
        /// </summary>
        public async Task PostReportValidationErrorsAction(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new ReportValidationErrorsActionPostRequest { }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/ReportValidationErrors", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the GetDocumentClientsideDetails task, the general form of the checkout and
        /// checkin variants above.
        /// </summary>
        public Task<GetDocumentClientsideDetailsActionResponse> GetDocumentClientsideDetailsAction(Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            return _client.GetAsync<GetDocumentClientsideDetailsActionResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/GetDocumentClientsideDetails", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Sends the client's file states for the general clientside-details task. It has the same
        /// null check and parameter order as the checkout variant, and it also passes the list
        /// without copying.
        /// </summary>
        public async Task PostGetDocumentClientsideDetailsAction(List<DocumentClientsideStateDto> files, Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            var body = new PostGetDocumentClientsideDetailsActionRequest
            {
                ClientsideDocumentStates = files
            };

            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(body))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/GetDocumentClientsideDetails", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Despite "Post" in its name, this method issues a GET; "PostGetWorkingCopy" is the task
        /// name and the trailing "Get" is the verb.
        /// </summary>
        public Task<PostGetWorkingCopyActionGetResponse> PostGetWorkingCopyActionGet(Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            return _client.GetAsync<PostGetWorkingCopyActionGetResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/PostGetWorkingCopy", DefaultPolicy(cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Reports whether fetching the working copy produced errors. Here the hasErrors flag comes
        /// before the ids in the parameter list.
        /// </summary>
        public async Task PostGetWorkingCopyActionPost(bool hasErrors, Int64 instanceId, Int64 documentId, Guid taskId, CancellationToken cancellationToken)
        {
            var body = new PostGetWorkingCopyActionPostRequest
            {
                HasErrors = hasErrors
            };

            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(body))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/PostGetWorkingCopy", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the ReportGetWorkingCopyIssues task state.
        /// </summary>
        public async Task<ReportGetWorkingCopyIssuesActionGetResponse> ReportGetWorkingCopyIssuesActionGet(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<ReportGetWorkingCopyIssuesActionGetResponse>($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/ReportGetWorkingCopyIssues", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Acknowledges the working-copy issues with an empty request object.
        /// </summary>
        public async Task ReportGetWorkingCopyIssuesActionPost(long instanceId, long childId, Guid childTaskId, CancellationToken cancellationToken)
        {
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(new ReportGetWorkingCopyIssuesActionPostRequest { }))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{childId}/tasks/{childTaskId}/ReportGetWorkingCopyIssues", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Reads the document's keywords directly from /keywords, outside any task.
        /// </summary>
        public async Task<GetDocumentKeywordsResponse> GetKeywords(long instanceId, long documentId, CancellationToken cancellationToken)
        {
            GetDocumentKeywordsResponse result = await _client.GetAsync<GetDocumentKeywordsResponse>($"/instances/{instanceId}/documents/{documentId}/keywords", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Reads the UpdateDocumentKeywords task state, which the PATCH and POST below act on.
        /// </summary>
        public async Task<UpdateDocumentKeywordsActionGetResponse> UpdateDocumentKeywordsActionGet(long instanceId, long documentId, Guid taskId, CancellationToken cancellationToken)
        {
            UpdateDocumentKeywordsActionGetResponse result = await _client.GetAsync<UpdateDocumentKeywordsActionGetResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/UpdateDocumentKeywords", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }

        /// <summary>
        /// Sends a partial keyword update and returns the server's typed response. The PATCH can be
        /// repeated on the same task before the final POST.
        /// </summary>
        public async Task<UpdateDocumentKeywordsActionPatchResponse> UpdateDocumentKeywordsActionPatch(long instanceId, long documentId, Guid taskId, UpdateDocumentKeywordsActionPatchRequest request, CancellationToken cancellationToken)
        {
            // A null request fails here, before anything is serialized or sent.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            // The caller builds the request object and this method serializes it as-is, without
            // adding any fields.
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
            {
                // The return sits inside the using block, after the await, so the content is
                // disposed only once the response has been read.
                var result = await _client.PatchAsync<UpdateDocumentKeywordsActionPatchResponse>($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/UpdateDocumentKeywords", content, DefaultPolicy(cancellationToken), cancellationToken);
                return result;
            }
        }

        /// <summary>
        /// Commits the keyword update with a POST to the same route that the PATCH uses, returning
        /// no result; as with the PATCH, a null request throws ArgumentNullException before any
        /// call is made.
        /// </summary>
        public async Task UpdateDocumentKeywordsActionPost(long instanceId, long documentId, Guid taskId, UpdateDocumentKeywordsActionPostRequest request, CancellationToken cancellationToken)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
            {
                await _client.PostAsync($"/instances/{instanceId}/documents/{documentId}/tasks/{taskId}/UpdateDocumentKeywords", content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }
    }
}
