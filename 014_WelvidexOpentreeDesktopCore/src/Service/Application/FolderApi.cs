#nullable disable
namespace Welvidex.Opentree.Desktop.Core.Service.Application;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Welvidex.Opentree.WebApi;
using Welvidex.Opentree.Application;


/// <summary>
/// Typed client for the folder task endpoints; every route is built relative to the base path
/// passed to the constructor.
/// </summary>
public class FolderApi : AbstractApi
{
	#region String based URIs
    /// <summary>
    ///  Initializes a new instance of the <see cref="FolderApi" /> class
    /// </summary>
    /// <param name="basePath">The base path for the service</param>
    /// <param name="userToken">The user token</param>
    /// <param name="allowUntrustedSSL">True to allow untrusted SSL certificates to be accepted</param>
    
    public FolderApi(string basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
    {
    }
    #endregion
    
    /// <summary>
    /// Delete object of type Folder
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId">The folder</param>
    /// <param name="cancellationToken">Cancellation token</param>

    public Task Delete(long instanceId, long folderId, CancellationToken cancellationToken)
    {
        // Returns the client's task directly because there is no content to dispose, so nothing
        // has to stay alive until the request finishes.
        return _client.DeleteAsync($"/instances/{instanceId}/folders/{folderId}", DefaultPolicy(cancellationToken), cancellationToken);
    }
	
    /// <summary>
    /// Get object of type GetCurrentAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>GetCurrentActionGetResponse</returns>
    
    public async Task<Welvidex.Opentree.Application.GetCurrentActionResponse> GetCurrentAction(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        // This GET has no step suffix, so it reads the task itself rather than one of its steps.
        var request = await _client.GetAsync<Welvidex.Opentree.Application.GetCurrentActionResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Get object of type ReportValidationErrorsAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>ReportValidationErrorsActionGetResponse</returns>
    
    public async Task<Welvidex.Opentree.Application.ReportValidationErrorsActionGetResponse> GetReportValidationErrorsAction(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<Welvidex.Opentree.Application.ReportValidationErrorsActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/ReportValidationErrors", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Post object of type ReportValidationErrorsAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    
    public async Task PostReportValidationErrorsAction(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        // The body is a serialised empty request object, not a missing body.
        using (var postContent = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, new ReportValidationErrorsActionPostRequest()))
        {
            // The awaited call keeps postContent alive until the response arrives.
            await _client.PostAsync($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/ReportValidationErrors", postContent, DefaultPolicy(cancellationToken), cancellationToken);
}
    }

    /// <summary>
    /// Get object of type EditFolderAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>EditFolderActionGetResponse</returns>
    
    public async Task<Welvidex.Opentree.Application.EditFolderActionGetResponse> EditFolderAction(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<Welvidex.Opentree.Application.EditFolderActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/EditFolder", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Post object of type EditFolderAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="name"></param>
    /// <param name="description"></param>
    /// <param name="folderTypeId"></param>
    /// <param name="numberingSystemId"></param>
    /// <param name="prefix"></param>
    /// <param name="referencePrefix"></param>
    /// <param name="inheritKeywords"></param>
    /// <param name="inheritIntents"></param>
    /// <param name="inheritPrefix"></param>
    /// <param name="inheritReferencePrefix"></param>
    /// <param name="cancellationToken">Cancellation token</param>
    
    public async Task EditFolderAction(long instanceId, long folderId, System.Guid taskId, String name, String description, Int64 folderTypeId, Int64 numberingSystemId, String prefix, String referencePrefix, Boolean inheritKeywords, Boolean inheritIntents, Boolean inheritPrefix, Boolean inheritReferencePrefix, CancellationToken cancellationToken)
    {
        // The folder fields are posted in a single request, so each inherit flag is sent together
        // with the value it would override.
        using (var postContent = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, new EditFolderActionPostRequest(){Name = name, Description = description, Prefix = prefix, ReferencePrefix = referencePrefix, FolderTypeId = folderTypeId, NumberingSystemId = numberingSystemId, InheritKeywords = inheritKeywords, InheritIntents = inheritIntents, InheritPrefix = inheritPrefix, InheritReferencePrefix = inheritReferencePrefix}))
        {
            await _client.PostAsync($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/EditFolder", postContent, DefaultPolicy(cancellationToken), cancellationToken);
}
    }

    /// <summary>
    /// Get object of type ManageFolderSecurityAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>ManageFolderSecurityActionGetResponse</returns>
    
    public async Task<Welvidex.Opentree.Application.ManageFolderSecurityActionGetResponse> ManageFolderSecurityActionGet(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<Welvidex.Opentree.Application.ManageFolderSecurityActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/manageSecurity", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Patch object of type ManageFolderSecurityAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="request">The request data</param>
    /// <param name="cancellationToken">Cancellation token</param>
    
    public async Task ManageFolderSecurityActionPatch(long instanceId, long folderId, System.Guid taskId, ManageFolderSecurityActionPatchRequest request, CancellationToken cancellationToken)
    {
        // The request object is serialised exactly as given, so whatever it holds at this moment
        // is what the server receives.
        using (var patchContent = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request))
        {
            // Uses PATCH on the same route that ManageFolderSecurityActionPost uses with POST.
            await _client.PatchAsync($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/manageSecurity", patchContent, DefaultPolicy(cancellationToken), cancellationToken);
        }
    }

    /// <summary>
    /// Post object of type ManageFolderSecurityAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    
    public async Task ManageFolderSecurityActionPost(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
            // This overload sends no content at all, unlike the other posts here, which always
            // send a JSON body.
            await _client.PostAsync($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/manageSecurity", DefaultPolicy(cancellationToken), cancellationToken);
    }

    /// <summary>
    /// Get object of type UpdateFolderKeywordsAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>UpdateFolderKeywordsActionGetResponse</returns>
    
    public async Task<Welvidex.Opentree.Application.UpdateFolderKeywordsActionGetResponse> UpdateFolderKeywordsActionGet(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<Welvidex.Opentree.Application.UpdateFolderKeywordsActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/UpdateFolderKeywords", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Patch object of type UpdateFolderKeywordsAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="request">The request data</param>
    /// <param name="cancellationToken">Cancellation token</param>
    
    public async Task<Welvidex.Opentree.Application.UpdateFolderKeywordsActionPatchResponse> UpdateFolderKeywordsActionPatch(long instanceId, long folderId, System.Guid taskId, UpdateFolderKeywordsActionPatchRequest request, CancellationToken cancellationToken)
    {
        // Checked before serialising, so a missing request fails here instead of sending an empty
        // body.
        if (request == null)
            throw new ArgumentNullException("request");

        using (var patchContent = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request))
        {
            // Unlike the POST variant, the PATCH returns a typed response from the server.
            var responseContent = await _client.PatchAsync<UpdateFolderKeywordsActionPatchResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/UpdateFolderKeywords", patchContent, DefaultPolicy(cancellationToken), cancellationToken);
            return (responseContent);
        }
    }

    /// <summary>
    /// Post object of type UpdateFolderKeywordsAction
    /// </summary>
    /// <param name="instanceId"></param>
    /// <param name="folderId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="request">The request data</param>
    /// <param name="cancellationToken">Cancellation token</param>
    
    public async Task UpdateFolderKeywordsActionPost(long instanceId, long folderId, System.Guid taskId, UpdateFolderKeywordsActionPostRequest request, CancellationToken cancellationToken)
    {
        // Same rule as the PATCH variant: a null request never reaches the server.
        if (request == null)
            throw new ArgumentNullException("request");

        using (var postContent = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request))
        {
            await _client.PostAsync($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/UpdateFolderKeywords", postContent, DefaultPolicy(cancellationToken), cancellationToken);
        }
    }

	#region Uri based URIs



    /// <summary>
    ///  Initializes a new instance of the <see cref="FolderApi" /> class
    /// </summary>
    /// <param name="basePath">The base path for the service</param>
    /// <param name="userToken">The user token</param>
    /// <param name="allowUntrustedSSL">True to allow untrusted SSL certificates to be accepted</param>
    
    public FolderApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
    {
    }
    #endregion


    /// <summary>
    /// The well known service name
    /// </summary>
    public static new readonly string WellKnownServiceName = "/application/secured";
    #region Tasks
#region SelectCopyDocumentAction

    /// <summary>
    /// Post to the select copy document action
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="documentId">The chosen document.</param>
    /// <param name="instanceId">The instance of the model.</param>
    /// <param name="folderId">The folder containing the source document</param>
    /// <param name="taskId">The active task.</param>
    /// <returns></returns>
    public async Task SelectCopyDocument(long instanceId, long folderId, System.Guid taskId, long documentId, CancellationToken cancellationToken)
    {
        using (var postContent = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName,
                new SelectCopyDocumentActionPostRequest { DocumentId = documentId }))
        {
            // The document id travels in the body. The folderId in the path is the folder holding
            // the source document.
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyDocument",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion

#region SelectCopyIntentAction

    /// <summary>
    /// Gets the available values for the select copy intent action.
    /// </summary>    
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The identifier of the folder</param>
    /// <param name="instanceId">The identifier of the instance</param>
    /// <param name="taskId">The identifier of the task</param>
    /// <returns>A list of checklist into folder.</returns>
    public async Task<SelectCopyIntentActionGetResponse> SelectCopyIntents(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var response = await _client.GetAsync<SelectCopyIntentActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyIntent", DefaultPolicy(cancellationToken), cancellationToken);
        return response;
    }

    /// <summary>
    /// Select the cpopy intents that must be included in the new folder.
    /// </summary>    
    /// <param name="selectedIntents">The selected intents.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The identifier of the folder</param>
    /// <param name="instanceId">The identifier of the instance</param>
    /// <param name="taskId">The identifier of the task</param>
    public async Task SelectCopyIntents(long instanceId, long folderId, System.Guid taskId, SelectedCopyIntentDto selectedIntents, CancellationToken cancellationToken)
    {
        // Rejected before any request is built. An empty selection is still allowed through.
        if (selectedIntents == null)
		{
			throw new ArgumentNullException(nameof(selectedIntents));
		}
        // The DTO is wrapped as the single SelectedIntent property, not sent as a list.
        using (var postContent = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName, 
                new SelectCopyIntentActionPostRequest { SelectedIntent = selectedIntents }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyIntent",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion

#region SelectCopyKeywordValues

    /// <summary>
    /// Get the selected Copy document keyword values
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <returns>SelectCopyKeywordValuesActionGetResponse</returns>    
    public async Task<SelectCopyKeywordValuesActionGetResponse> SelectCopyKeywordValues(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<SelectCopyKeywordValuesActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyKeywordValues", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Post the selected Copy document keyword values
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="instanceId"></param>
    /// <param name="selectedKeywords"></param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="taskId">The job</param>    
    public async Task SelectCopyKeywordValues(long instanceId, long folderId, System.Guid taskId, IList<SelectedKeywordDto> selectedKeywords, CancellationToken cancellationToken)
    {
        // A null list throws. An empty list is posted as an empty keyword array.
        if (selectedKeywords == null)
            throw new ArgumentNullException("selectedKeywords");

        // ToList snapshots the caller's list when the body is built, so later changes to it are
        // not sent.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName,
            new SelectCopyKeywordValuesActionPostRequest { Keywords = selectedKeywords.ToList() }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyKeywordValues",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion   

#region SelectCopyNumberingAction

    /// <summary>
    /// Gets the available values for the select copy numbering action
    /// </summary>
    /// <param name="folderId">The folder containing the source document</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The ID of the active task</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns><see cref="SelectCopyNumberingActionGetResponse"/></returns>
    public async Task<SelectCopyNumberingActionGetResponse> SelectCopyNumberingAction(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<SelectCopyNumberingActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyNumbering", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Stores the user-selected values for the new document fields in the task and advances to the next step
    /// </summary>
    /// <param name="folderId">The folder containing the source document</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The ID of the active task</param>
    /// <param name="freetypes">A dictionary containing the values for all FreeType fields.</param>
    /// <param name="versions">A dictionary containing the values for all Version fields.</param>
    /// <param name="sequences">A dictionary containing the numbering system identifier and sequence number for all non-Version Base32 fields.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task SelectCopyNumberingAction(long instanceId, long folderId, System.Guid taskId, Dictionary<string, string> freetypes, IDictionary<string, string> versions, IDictionary<string, SequenceDto> sequences, CancellationToken cancellationToken)
    {
        // Only versions and sequences are checked here. Both are enumerated below, so a null would
        // otherwise fail with a less specific error.
        if (versions == null)
            throw new ArgumentNullException("versions");
        if (sequences == null)
            throw new ArgumentNullException("sequences");

        // Each dictionary is copied into a plain Dictionary with the default key comparer, so any
        // custom comparer on the caller's dictionary is dropped. Keys stay distinct because they
        // come from a dictionary.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName,
            new SelectCopyNumberingActionPostRequest
            {
                Freetypes = freetypes.ToDictionary(k => k.Key, k => k.Value),
                Versions = versions.ToDictionary(kp => kp.Key, kp => kp.Value),
                Sequences = sequences.ToDictionary(kp => kp.Key, kp => kp.Value)
            }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyNumbering",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }

#endregion

#region SelectCopyFolderAction

    /// <summary>
    /// Post the selected folder to copy
    /// </summary>
    /// <param name="instanceId">The identifier of the instance.</param>
    /// <param name="folderId">The identifier of the folder containing the folder to copy.</param>
    /// <param name="taskId">The identifier of the current task.</param>
    /// <param name="childFolderId">The identifier of the chosen folder to copy.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task SelectCopyFolder(long instanceId, long folderId, System.Guid taskId, long childFolderId, CancellationToken cancellationToken)
    {
        // The chosen child folder goes in the body as FolderId, while the folderId in the path is
        // its parent.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName,
            new SelectCopyFolderActionPostRequest
            {
                // Required properties
                FolderId = childFolderId
            }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyFolder",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }

#endregion

#region CopyBasicFolderDetailsAction

    /// <summary>
    /// Gets the information displayed on the page.
    /// </summary>
    /// <param name="instanceId">The identifier of the instance.</param>
    /// <param name="folderId">The identifier of the folder.</param>
    /// <param name="taskId">The identifier of the current task</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns><see cref="CopyBasicFolderDetailsActionGetResponse" /></returns>
    public async Task<CopyBasicFolderDetailsActionGetResponse> CopyBasicFolderDetailsAction(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        // Reads the details shown before CopyBasicFolderDetailsAction posts them back.
        var request =
            await
            _client.GetAsync<CopyBasicFolderDetailsActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/CopyBasicFolderDetails", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Edit and continue the folder edition process.
    /// </summary>
    /// <param name="instanceId">The identifier of the instance.</param>
    /// <param name="folderId">The identifier of the folder.</param>
    /// <param name="taskId">The identifier of the current task.</param>
    /// <param name="name">The name of the folder.</param>
    /// <param name="description">The description of the folder.</param>
    /// <param name="folderTypeId">The identifier of the folder type.</param>
    /// <param name="numberingSystemId">The identifier of the numbering system.</param>
    /// <param name="prefix">The prefix of the folder.</param>
    /// <param name="referencePrefix">The reference prefix for the documents in the new folder.</param>
    /// <param name="inheritKeywords">If set to <c>true</c> inherit keywords.</param>
    /// <param name="inheritIntents">if set to <c>true</c> inherit intents.</param>
    /// <param name="inheritPrefix">if set to <c>true</c> inherit prefix.</param>
    /// <param name="inheritReferencePrefix">if set to <c>true</c> inherit reference prefix.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task CopyBasicFolderDetailsAction(long instanceId, long folderId, System.Guid taskId, string name, string description, long folderTypeId, long numberingSystemId, string prefix, string referencePrefix, bool inheritKeywords, bool inheritIntents, bool inheritPrefix, bool inheritReferencePrefix, CancellationToken cancellationToken)
    {
        // Mirrors the BasicFolderDetails and EditFolder posts field for field, only on the
        // CopyBasicFolderDetails route.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName,
            new CopyBasicFolderDetailsActionPostRequest
            {
                // Required properties
                Name = name,
                Description = description,
                Prefix = prefix,
                ReferencePrefix = referencePrefix,
                FolderTypeId = folderTypeId,
                NumberingSystemId = numberingSystemId,
                InheritKeywords = inheritKeywords,
                InheritIntents = inheritIntents,
                InheritPrefix = inheritPrefix,
                InheritReferencePrefix = inheritReferencePrefix
            }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/CopyBasicFolderDetails",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }

#endregion

#region SelectCopyFolderKeywordValues

    /// <summary>
    /// Get the selected Copy folder keyword values
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <returns>SelectCopyFolderKeywordValuesActionGetResponse</returns>    
    public async Task<SelectCopyFolderKeywordValuesActionGetResponse> SelectCopyFolderKeywordValues(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<SelectCopyFolderKeywordValuesActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyFolderKeywordValues", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Post the selected Copy folder keyword values
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="instanceId"></param>
    /// <param name="selectedKeywords"></param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="taskId">The job</param>    
    public async Task SelectCopyFolderKeywordValues(long instanceId, long folderId, System.Guid taskId, IList<SelectedKeywordDto> selectedKeywords, CancellationToken cancellationToken)
    {
        // A null list throws, while an empty list is posted as no keywords.
        if (selectedKeywords == null)
            throw new ArgumentNullException("selectedKeywords");

        // ToList copies the selection, so the body reflects the list as it was at this call.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName,
            new SelectCopyFolderKeywordValuesActionPostRequest { Keywords = selectedKeywords.ToList() }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCopyFolderKeywordValues",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion

#region SelectCreationModeAction

    /// <summary>
    /// Post the selected creation mode
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="creationMode"></param>
    public async Task SelectCreationMode(long instanceId, long folderId, System.Guid taskId, DocumentCreationModeDto creationMode, CancellationToken cancellationToken)
    {
        // The creation mode is sent as the only property of the body.
        using (var postContent = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName, 
                new SelectCreationModeActionPostRequest { CreationMode = creationMode }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectCreationMode",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion

#region SelectFilesForImportAction
    /// <summary>
    /// Gets a list of up to 20 available Files that the user can select.
    /// </summary>    
    /// <param name="taskId">The identifier of the task.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The identifier of the folder</param>
    /// <param name="instanceId">The identifier of the instance</param>
    /// <returns>A list of up to 20 available Files that the user can select.</returns>
    public async Task<SelectFilesForImportActionGetResponse> SelectFilesForImport(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        // The step's own documentation describes a list of up to 20 files; this method does no
        // paging or limiting of its own.
        var request = await _client.GetAsync<SelectFilesForImportActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectFilesForImport", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Posts the Files selected by the user.
    /// </summary>
    /// <param name="instanceId">The identifier of the instance.</param>
    /// <param name="folderId">The identifier of the folder.</param>
    /// <param name="taskId">The identifier of the task.</param>
    /// <param name="fileIds">The list of selected files.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task SelectFilesForImport(long instanceId, long folderId, System.Guid taskId, IList<Guid> fileIds, CancellationToken cancellationToken)
    {
        // A null list throws, while an empty list is posted as an empty FileIds array.
        if (fileIds == null)
            throw new ArgumentNullException(nameof(fileIds));

        // The ids are copied with ToList, so the caller may change its list once this returns.
        using (var postContent = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName,
                new SelectFilesForImportActionPostRequest { FileIds = fileIds.ToList() }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectFilesForImport",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion

#region SelectImportIntentsAction

    /// <summary>
    /// Gets a list of available Task Checklists that the user can select.
    /// </summary>    
    /// <param name="taskId">The identifier of the task.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The identifier of the folder</param>
    /// <param name="instanceId">The identifier of the instance</param>
    /// <returns>A list of up to 20 available Task Checklists that the user can select.</returns>
    public async Task<SelectImportIntentsActionGetResponse> SelectImportIntents(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<SelectImportIntentsActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectImportIntents", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Sets the intents and the selected templates from the available checklists list.
    /// </summary>
    /// <param name="instanceId">The identifier of the instance.</param>
    /// <param name="folderId">The identifier of the folder.</param>
    /// <param name="taskId">The identifier of the task.</param>
    /// <param name="selectedIntents">The list of tasklists and tasks selected by the user.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task SelectImportIntents(long instanceId, long folderId, System.Guid taskId, IList<SelectedIntentDto> selectedIntents, CancellationToken cancellationToken)
    {
        // Null is rejected here, but an empty list is sent as is.
        if (selectedIntents == null)
            throw new ArgumentNullException(nameof(selectedIntents));

        // The selection is copied into a new list for the body.
        using (var postContent = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName, 
                new SelectImportIntentsActionPostRequest {SelectedIntents = selectedIntents.ToList() }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectImportIntents",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
    #endregion

#region SelectDocumentKeywordValues

    /// <summary>
    /// Get the selected newly created document keyword values
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <returns>SelectDocumentKeywordValuesActionGetResponse</returns>    
    public async Task<SelectDocumentKeywordValuesActionGetResponse> SelectDocumentKeywordValues(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<SelectDocumentKeywordValuesActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectDocumentKeywordValues", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Post the selected newly created document keyword values
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="instanceId"></param>
    /// <param name="selectedKeywords"></param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="taskId">The job</param>    
    public async Task SelectDocumentKeywordValues(long instanceId, long folderId, System.Guid taskId, IList<SelectedKeywordDto> selectedKeywords, CancellationToken cancellationToken)
    {
        // Null fails fast. An empty list is posted unchanged.
        if (selectedKeywords == null)
            throw new ArgumentNullException("selectedKeywords");

        // The keywords are snapshotted with ToList before serialising.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName,
            new SelectDocumentKeywordValuesActionPostRequest { Keywords = selectedKeywords.ToList() }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectDocumentKeywordValues",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion
#region SelectNumberingAction

    /// <summary>
    /// Gets the available values for the select numbering action
    /// </summary>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns><see cref="SelectNumberingActionGetResponse"/></returns>
    public async Task<SelectNumberingActionGetResponse> SelectNumberingAction(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<SelectNumberingActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectNumbering", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>    
    /// Stores the user-selected numbering values for the new document
    /// </summary>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="freetypes"></param>
    /// <param name="versions"></param>
    /// <param name="sequences"></param>
    /// <param name="cancellationToken">Cancellation token</param>    
    public async Task SelectNumberingAction(long instanceId, long folderId, System.Guid taskId, IDictionary<string, string> freetypes, IDictionary<string, string> versions, IDictionary<string, SequenceDto> sequences, CancellationToken cancellationToken)
    {
        // As in SelectCopyNumberingAction, only versions and sequences are checked before being
        // copied.
        if (versions == null)
            throw new ArgumentNullException("versions");
        if (sequences == null)
            throw new ArgumentNullException("sequences");
        // The dictionaries are copied into new Dictionary instances with the default comparer
        // before serialising.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName,
            new SelectNumberingActionPostRequest
            {
                Freetypes = freetypes.ToDictionary(k => k.Key, k => k.Value),
                Versions = versions.ToDictionary(kp => kp.Key, kp => kp.Value),
                Sequences = sequences.ToDictionary(kp => kp.Key, kp => kp.Value)
            }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectNumbering",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion

#region SelectTemplateIntentAction
    /// <summary>
    /// Gets a list of available Intents and Templates that the user can select.
    /// </summary>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns><see cref="SelectTemplateIntentActionGetResponse"/></returns>
    public async Task<SelectTemplateIntentActionGetResponse> GetSelectTemplateIntents(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<SelectTemplateIntentActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectTemplateIntent", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Posts the Intent and Template selected by the user.
    /// </summary>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="intentTreeNodeId">The ID of the selected intent tree node. Use the nodeId property from the response to the GET task/{taskId}/selectTemplateIntent call.</param>
    /// <param name="intentId">The ID of the selected intent. Use the intentId property from the response to the GET task/{taskId}/selectTemplateIntent call.</param>
    /// <param name="templateId">The ID of the selected template. Use the templateId property from the response to the GET task/{taskId}/selectTemplateIntent call.</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task SelectTemplateIntent(long instanceId, long folderId, System.Guid taskId, Int64 intentTreeNodeId, Int64 intentId, Int64 templateId, CancellationToken cancellationToken)
    {
        // The three ids are expected to come from the same selectTemplateIntent GET response, so
        // that the node, intent and template match.
        using (var postContent = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName, 
                new SelectTemplateIntentActionPostRequest { IntentTreeNodeId = intentTreeNodeId, IntentId = intentId, TemplateId = templateId }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectTemplateIntent",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion

#region BasicFolderDetailsAction

    /// <summary>
    /// Gets the information displayed on the page.
    /// </summary>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns><see cref="BasicFolderDetailsActionGetResponse"/></returns>
    public async Task<BasicFolderDetailsActionGetResponse> BasicFolderDetailsAction(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        // Reads what the BasicFolderDetails page shows before the matching POST is sent.
        var request = await _client.GetAsync<BasicFolderDetailsActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/BasicFolderDetails", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Edit and continue the folder edition process.
    /// </summary>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <param name="name"></param>
    /// <param name="description"></param>
    /// <param name="folderTypeId"></param>
    /// <param name="numberingSystemId"></param>
    /// <param name="prefix"></param>
    /// <param name="referencePrefix"></param>
    /// <param name="inheritKeywords"></param>
    /// <param name="inheritIntents"></param>
    /// <param name="inheritPrefix"></param>
    /// <param name="inheritReferencePrefix"></param>
    /// <param name="cancellationToken">Cancellation token</param>    
    public async Task BasicFolderDetailsAction(long instanceId, long folderId, System.Guid taskId, String name, String description, Int64 folderTypeId, Int64 numberingSystemId, String prefix, String referencePrefix, Boolean inheritKeywords, Boolean inheritIntents, Boolean inheritPrefix, Boolean inheritReferencePrefix, CancellationToken cancellationToken)
    {
        // All ten fields are posted together. The inherit flags decide whether the server takes
        // the parent's values over the ones given here.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName, 
            new BasicFolderDetailsActionPostRequest
            {
                Name = name,
                Description = description,
                Prefix = prefix,
                ReferencePrefix = referencePrefix,
                FolderTypeId = folderTypeId,
                NumberingSystemId = numberingSystemId,
                InheritKeywords = inheritKeywords,
                InheritIntents = inheritIntents,
                InheritPrefix = inheritPrefix,
                InheritReferencePrefix = inheritReferencePrefix
            }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/BasicFolderDetails",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion

#region SelectFolderKeywordValues

    /// <summary>
    /// Get the selected newly created folder keyword values
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="instanceId"></param>
    /// <param name="taskId">The job</param>
    /// <returns>SelectFolderKeywordValuesActionGetResponse</returns>    
    public async Task<SelectFolderKeywordValuesActionGetResponse> SelectFolderKeywordValues(long instanceId, long folderId, System.Guid taskId, CancellationToken cancellationToken)
    {
        var request = await _client.GetAsync<SelectFolderKeywordValuesActionGetResponse>($"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectFolderKeywordValues", DefaultPolicy(cancellationToken), cancellationToken);
        return (request);
    }

    /// <summary>
    /// Post the selected newly created folder keyword values
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="instanceId"></param>
    /// <param name="selectedKeywords"></param>
    /// <param name="folderId">The parent folder</param>
    /// <param name="taskId">The job</param>    
    public async Task SelectFolderKeywordValues(long instanceId, long folderId, System.Guid taskId, IList<SelectedKeywordDto> selectedKeywords, CancellationToken cancellationToken)
    {
        // A null list throws. An empty one is posted as no keywords.
        if (selectedKeywords == null)
            throw new ArgumentNullException("selectedKeywords");

        // ToList copies the caller's list into the request body.
        using (var postContent = JsonSerialiserExtensions.GetContent(
            JsonSerializerConstants.Communication.WithAutoName,
            new SelectFolderKeywordValuesActionPostRequest { Keywords = selectedKeywords.ToList() }))
        {
            await _client.PostAsync(
                $"/instances/{instanceId}/folders/{folderId}/tasks/{taskId}/selectFolderKeywordValues",
                postContent,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
#endregion
#endregion
}
