namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.WebApi;
    using Microsoft.AspNetCore.Mvc;
    using Newtonsoft.Json;

    /// <summary>
    /// WebApi to the user endpoints of the secured application API.
    /// </summary>
    public class UserApi : AbstractApi
    {
        /// <summary>
        /// Same service path as StageApi; all user routes below are relative to it.
        /// </summary>
        public static readonly string WellKnownServiceName = "/application/secured";

        public UserApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        public UserApi(string basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// Get the user favourite for all folders
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>The favourite details</returns>
        public async Task<GetAllUserFavouritesResponse> GetAllFavourites(CancellationToken cancellationToken)
        {
            GetAllUserFavouritesResponse response = await _client.GetAsync<GetAllUserFavouritesResponse>(
                $"/user/favourites",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// Set the user favourite
        /// </summary>
        /// <param name="request">The favourite request object</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public async Task<ActionResult> SetFavourite(SetUserFavouriteRequest request, CancellationToken cancellationToken)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // This content is not wrapped in a using, unlike most calls here, so it is never
            // disposed by this method.
            ActionResult response = await _client.PostAsync<ActionResult>(
                "/user/favourites",
                JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request),
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// Create a new userfile 
        /// </summary>
        /// <param name="instanceId">The id of the instance</param>
        /// <param name="folderId">The id of the folder</param>
        /// <param name="filename">The filename</param>
        /// <param name="filesize">The size of the file</param>
        /// <param name="md5">The MD5 of the file</param>
        /// <param name="cancellationToken">The token to cancel any pending requests</param>
        /// <returns>The id of the file and the name of the  blob to upload</returns>
        public async Task<CreateUserFileResponse> CreateUserFile(
            long instanceId,
            long folderId,
            string filename,
            long filesize,
            string md5,
            CancellationToken cancellationToken)
        {
            // A whitespace-only filename counts as missing, but it still raises
            // ArgumentNullException, not ArgumentException.
            if (string.IsNullOrWhiteSpace(filename))
            {
                throw new ArgumentNullException(nameof(filename));
            }

            // filesize and md5 are passed through unchecked, so zero, negative or null values
            // reach the server as they are.
            var request = new CreateUserFileRequest()
            {
                InstanceId = instanceId,
                FolderId = folderId,
                Filename = filename,
                FileSize = filesize,
                MD5 = md5
            };

            using var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request);
            // The response carries the file id and the name of the blob to upload to, so the
            // upload itself happens after this call.
            var response = await _client.PutAsync<CreateUserFileResponse>(
                $"/user/files",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// Delete a user file 
        /// </summary>
        /// <param name="fileId">The id of the file to delete</param>
        /// <param name="cancellationToken">The token to cancel any pending requests</param>
        public async Task DeleteUserFile(Guid fileId, CancellationToken cancellationToken)
        {
            // Guid.Empty is treated as a missing id and raises ArgumentNullException before any
            // request is made.
            if (fileId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(fileId));
            }

            await _client.DeleteAsync(
                $"/user/files/{fileId}",
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        public async Task<GetSavedSearchesResponse> GetSavedSearches(CancellationToken cancellationToken)
        {
            GetSavedSearchesResponse response = await _client.GetAsync<GetSavedSearchesResponse>(
                $"/user/searches",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        public async Task<ActionResult> RenameSavedSearch(SearchProperties properties, CancellationToken cancellationToken)
        {
            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            // Only the Alias is sent, as the new name; the search is identified by properties.Id
            // in the route.
            using var request = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, new RenameSavedSearchRequest
            {
                NewName = properties.Alias
            });
            // The rename uses PATCH here, whereas StageApi renames with POST.
            var response = await _client.PatchAsync<ActionResult>(
                $"/user/searches/{properties.Id}/rename",
                request,
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        public async Task<ActionResult> DeleteSavedSearch(SearchProperties properties, CancellationToken cancellationToken)
        {
            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            // Only properties.Id is used to delete; the other properties play no part.
            var response = await _client.DeleteAsync<ActionResult>(
                $"/user/searches/{properties.Id}",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        public async Task<SaveNewSearchResponse> SaveNewSearch(
            Guid viewId,
            string defaultName,
            IList<CriteriaDto> searchCriteria,
            CancellationToken cancellationToken)
        {
            // defaultName and searchCriteria are not checked, only viewId; viewId is checked but
            // never placed in the request.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            using var request = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName,
                new SaveNewSearchRequest
                {
                    DefaultName = defaultName,
                    SearchCriteria = JsonConvert.SerializeObject(searchCriteria, JsonSerializerConstants.State.WithObjectName)
                });

            var response = await _client.PutAsync<SaveNewSearchResponse>(
                $"/user/searches",
                request,
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        public async Task<ActionResult> UpdateSavedSearch(
            Guid searchId,
            IList<CriteriaDto> searchCriteria,
            CancellationToken cancellationToken)
        {
            if (searchId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(searchId));
            }

            using var request = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName,
                new UpdateSearchRequest
                {
                    SearchCriteria = JsonConvert.SerializeObject(searchCriteria, JsonSerializerConstants.State.WithObjectName)
                });

            var response = await _client.PatchAsync<ActionResult>(
                $"/user/searches/{searchId}",
                request,
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// request is not null-checked and is not disposed; the task is created with PUT on
        /// "/User/tasks".
        /// </summary>
        public async Task<CreateUserTaskResponse> CreateTask(CreateUserTaskRequest request, CancellationToken cancellationToken)
        {
            CreateUserTaskResponse response = await _client.PutAsync<CreateUserTaskResponse>(
                "/User/tasks",
                JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName, request),
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        public async Task<GetUserTasksResponse> GetTasks(CancellationToken cancellationToken)
        {
            GetUserTasksResponse response = await _client.GetAsync<GetUserTasksResponse>(
                "/User/tasks",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// An overload of GetTasks that fetches a single task by id; it returns GetUserTaskResponse
        /// rather than the list type.
        /// </summary>
        public async Task<GetUserTaskResponse> GetTasks(Guid userTaskId, CancellationToken cancellationToken)
        {
            GetUserTaskResponse response = await _client.GetAsync<GetUserTaskResponse>(
                $"/User/tasks/{userTaskId}",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// Deletes the whole tasks collection, which cancels every task for the current user in one
        /// call.
        /// </summary>
        public async Task CancelAllTasks(CancellationToken cancellationToken)
        {
            await _client.DeleteAsync(
                "/User/tasks",
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        public async Task CancelTask(Guid userTaskId, CancellationToken cancellationToken)
        {
            // Empty ids are rejected here so the call cannot fall back to the collection route and
            // cancel every task.
            if (userTaskId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(userTaskId));
            }

            await _client.DeleteAsync(
                $"/User/tasks/{userTaskId}",
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        public async Task<AddDocumentToTaskActionGetResponse> GetAddDocumentsToTaskAction(Guid userTaskId, CancellationToken cancellationToken)
        {
            AddDocumentToTaskActionGetResponse response = await _client.GetAsync<AddDocumentToTaskActionGetResponse>(
                $"/User/tasks/{userTaskId}/AddDocument",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }

        /// <summary>
        /// Both lists are required; passing null throws from Select before any request is sent,
        /// while an empty list sends an empty array.
        /// </summary>
        public async Task PatchAddDocumentsToTaskAction(Guid userTaskId, IList<(long instanceId, long objectId)> documentsToAdd, IList<(long instanceId, long objectId)> documentsToRemove, CancellationToken cancellationToken)
        {
            using var content = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName,
                new AddDocumentToTaskActionPatchRequest
                {
                    DocumentsToAdd = documentsToAdd.Select(i => new SelectedObjectDto
                    {
                        InstanceId = i.instanceId,
                        SelectedObjectId = i.objectId
                    }).ToList(),
                    DocumentsToRemove = documentsToRemove.Select(i => new SelectedObjectDto
                    {
                        InstanceId = i.instanceId,
                        SelectedObjectId = i.objectId
                    }).ToList()
                });

            await _client.PatchAsync(
                $"/User/tasks/{userTaskId}/AddDocument",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// Posts to the AddDocument route with no body, after any pending changes have been patched
        /// in.
        /// </summary>
        public async Task PostAddDocumentsToTaskAction(Guid userTaskId, CancellationToken cancellationToken)
        {
            await _client.PostAsync(
                $"/User/tasks/{userTaskId}/AddDocument",
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        public async Task<AddCommentToTaskActionGetResponse> GetAddCommentToTaskAction(Guid userTaskId, CancellationToken cancellationToken)
        {
            AddCommentToTaskActionGetResponse response = await _client.GetAsync<AddCommentToTaskActionGetResponse>(
               $"/User/tasks/{userTaskId}/AddComment",
               DefaultPolicy(cancellationToken),
               cancellationToken);

            return response;
        }

        /// <summary>
        /// comment is sent unchecked, so a null or empty comment reaches the server as it is.
        /// </summary>
        public async Task PostAddCommentToTaskAction(Guid userTaskId, string comment, CancellationToken cancellationToken)
        {
            using var content = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName,
                new AddCommentToTaskActionPostRequest
                {
                    Comment = comment
                });

            await _client.PostAsync(
                $"/User/tasks/{userTaskId}/AddComment",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// Call the service so that the main window position can be persisted to the database for the current user
        /// </summary>
        /// <param name="x">The x coordinate of the main window</param>
        /// <param name="y">The y coordinate of the main window</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task WindowPositionChanged(double x, double y, CancellationToken cancellationToken)
        {
            // The position is sent as doubles, as given; no rounding or bounds check is applied.
            using var content = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName,
                new WindowPositionChangedRequest
                {
                    Position = new ViewPositionDto
                    {
                        X = x,
                        Y = y,
                    }
                });

            await _client.PostAsync(
                "/user/viewState/window/position",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// Call the service so that the main window dimensions can be persisted to the database for the current user
        /// </summary>
        /// <param name="windowWidth">The width of the main window</param>
        /// <param name="windowHeight">The height of the main window</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task WindowDimensionsChanged(double windowWidth, double windowHeight, CancellationToken cancellationToken)
        {
            using var content = JsonSerialiserExtensions.GetContent(
                JsonSerializerConstants.Communication.WithAutoName, 
                new WindowDimensionsChangedRequest
                {
                    Dimensions = new ViewDimensionsDto
                    {
                        WindowWidth = windowWidth,
                        WindowHeight = windowHeight,
                    }
                });

            await _client.PostAsync(
                "/user/viewState/window/dimensions",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// Call the service so that the 'ribbon pinned' state can be persisted to the database for the current user
        /// </summary>
        /// <param name="isRibbonPinned">Is the ribbon in its pinned state</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task RibbonPinUpdated(bool isRibbonPinned, CancellationToken cancellationToken)
        {
            using var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName,
                new RibbonPinUpdatedRequest
                {
                    IsRibbonPinned = isRibbonPinned
                });

            await _client.PostAsync(
                "/user/viewState/ribbon/pin",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// Call the service so that the fact the the side panel has been closed can be persisted to the database for the current user
        /// </summary>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task SidePanelClosed(CancellationToken cancellationToken)
        {
            // An empty request object is still sent, because the route itself carries the meaning
            // "closed".
            using var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName,
                new SidePanelClosedRequest());

            await _client.PostAsync(
                "/user/viewState/sidePanel/closed",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// Call the service so that the fact a side panel has been opened can be persisted to the database for the current user
        /// </summary>
        /// <param name="sidePanelIdentifier">The identifier of the side panel that has been opened</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task SidePanelOpened(ISidePanelIdentifier sidePanelIdentifier, CancellationToken cancellationToken)
        {
            // A null identifier is rejected because the server could not tell which panel was
            // opened.
            if (sidePanelIdentifier == null)
            {
                throw new ArgumentNullException(nameof(sidePanelIdentifier));
            }

            using var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName,
                new SidePanelOpenedRequest
                {
                    SidePanelIdentifier = sidePanelIdentifier
                });

            await _client.PostAsync(
                "/user/viewState/sidePanel/opened",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// Call the service so that we can remember the size (width) of this panel
        /// </summary>
        /// <param name="panelIndex">The index of the panel as in Ribbon page.tab.panel notation</param>
        /// <param name="desiredWidth">The desired width of the panel</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task PanelSizeChanged(int panelIndex, int desiredWidth, CancellationToken cancellationToken)
        {
            // panelIndex identifies the panel in ribbon page.tab.panel order, and desiredWidth is
            // sent unchecked.
            using var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName,
                new PanelSizeChangedRequest
                {
                    PanelIndex = panelIndex,
                    DesiredWidth = desiredWidth
                });

            await _client.PostAsync(
                "/user/viewState/panel/sizeChanged",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }

        /// <summary>
        /// Call the service so that we can remember the size (width) of this review panel
        /// </summary>
        /// <param name="panelIndex">The index of the review panel</param>
        /// <param name="desiredWidth">The desired width of the review panel</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task ReviewPanelSizeChanged(int panelIndex, int desiredWidth, CancellationToken cancellationToken)
        {
            // Reuses PanelSizeChangedRequest; only the route tells review panels apart from ribbon
            // panels.
            using var content = JsonSerialiserExtensions.GetContent(JsonSerializerConstants.Communication.WithAutoName,
                new PanelSizeChangedRequest
                {
                    PanelIndex = panelIndex,
                    DesiredWidth = desiredWidth
                });

            await _client.PostAsync(
                "/user/viewState/reviewpanel/sizeChanged",
                content,
                DefaultPolicy(cancellationToken),
                cancellationToken);
        }
    }
}
