/*
 * Wraps the server's view endpoints in typed async methods. Each method builds a route under
 * "/view" and calls the inherited _client with the policy from DefaultPolicy(cancellationToken)
 * and the same token. It then returns whatever typed result the client produces. Methods that send
 * a body serialize the request with JsonSerializerConstants.Communication.WithAutoName into HTTP
 * content that lives only as long as the call. Most methods reject an empty view id or a null
 * request up front, so the returned task faults with ArgumentNullException and no request is sent.
 */
namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
	using System;
	using System.Net.Http;
	using System.Threading;
	using System.Threading.Tasks;

	using Welvidex.Opentree.Application;
	using Welvidex.Opentree.WebApi;

	/// <summary>
	/// Groups the view, column-configuration, navigation and search-criteria calls. The connection
	/// details reach AbstractApi through the constructors, and every method uses the inherited
	/// _client.
	/// </summary>
	public class ViewApi : AbstractApi
	{
		public static readonly string WellKnownServiceName = "/Application/Secured";

		public async Task<GetAvailableColumnConfigurationsResponse> GetAvailableColumnConfigurations(Guid viewId, CancellationToken cancellationToken)
		{
			// The id is formatted in Guid's default hyphenated form, e.g.
			// "/view/0f8fad5b-d9cb-469f-a165-70867728950e/ColumnConfigurations".
			var result = await this._client.GetAsync<GetAvailableColumnConfigurationsResponse>($"/view/{viewId}/ColumnConfigurations", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task DeleteColumnConfiguration(Guid viewId, Guid columnConfigurationId, CancellationToken cancellationToken)
		{
			// The DELETE is awaited so that failures from the client reach the caller. Its typed
			// result is discarded, so this method completes with no value.
			await this._client.DeleteAsync<GetAvailableColumnConfigurationsResponse>($"/view/{viewId}/ColumnConfigurations/{columnConfigurationId}", this.DefaultPolicy(cancellationToken), cancellationToken);
		}

		public async Task SelectColumnConfiguration(Guid viewId, Guid columnConfigurationId, CancellationToken cancellationToken)
		{
			// An empty view id is reported as ArgumentNullException, the same exception type every
			// argument check in this class throws. The column configuration id itself is not
			// checked.
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			// Selection sends no body; the whole action is carried by the route ending in
			// "/select".
			await this._client.PostAsync($"/view/{viewId}/ColumnConfigurations/{columnConfigurationId}/select", this.DefaultPolicy(cancellationToken), cancellationToken);
		}

		public async Task UpdateColumnConfiguration(Guid viewId, Guid columnConfigurationId, UpdateColumnConfigurationRequest request, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			// The content is disposed when the using block ends, which is after the awaited POST
			// has finished. The serialized body therefore stays alive for the whole send.
			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				// The update goes over POST to ".../Update", and nothing from the response is
				// read.
				await this._client.PostAsync($"/view/{viewId}/ColumnConfigurations/{columnConfigurationId}/Update", content, this.DefaultPolicy(cancellationToken), cancellationToken);
			}
		}

		public async Task<ColumnConfiguration> CreateColumnConfiguration(Guid viewId, CreateColumnConfigurationRequest request, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				// Creation uses PUT on the collection route, and the ColumnConfiguration the
				// client returns is handed back to the caller.
				var result = await this._client.PutAsync<ColumnConfiguration>($"/view/{viewId}/ColumnConfigurations", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				// Returning inside the using still disposes the content, because the awaited PUT
				// has already completed by this point.
				return result;
			}
		}

		/// <summary>
		/// Both constructors only forward to AbstractApi: one takes a Uri, the other a string base
		/// path, and the untrusted-SSL flag is passed on unchanged.
		/// </summary>
		public ViewApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL)
			: base(basePath, userToken, allowUntrustedSSL) { }

		public ViewApi(string basePath, IUserToken userToken, bool allowUntrustedSSL)
			: base(basePath, userToken, allowUntrustedSSL) { }

		public async Task<GetViewsResponse> GetViews(bool currentSessionOnly, CancellationToken cancellationToken)
		{
			// The bool is formatted with ToString, so true yields "/view?currentSessionOnly=True"
			// with a capital T.
			var result = await this._client.GetAsync<GetViewsResponse>($"/view?currentSessionOnly={currentSessionOnly}", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		/// <summary>
		/// No view id exists yet, so only the request object is validated before it is sent.
		/// </summary>
		public async Task<CreateViewResponse> CreateView(CreateViewRequest request, CancellationToken cancellationToken)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{

				// A new view is created by PUT to the fixed "/view" route. The returned response
				// is the only place the caller learns about the created view.
				var result = await this._client.PutAsync<CreateViewResponse>("/view", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				return result;
			}
		}

		public async Task<GetViewContentResponse> GetViewContent(Guid viewId, GetViewContentRequest request, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				// View content is fetched with POST rather than GET because the request object
				// travels as the JSON body.
				var result = await this._client.PostAsync<GetViewContentResponse>($"/view/{viewId}", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				return result;
			}
		}

		public async Task CloseView(Guid viewId, CancellationToken cancellationToken)
		{
			// Closing is a DELETE on the view's own route with no body.
			await this._client.DeleteAsync($"/view/{viewId}", this.DefaultPolicy(cancellationToken), cancellationToken);
		}

		public async Task<ExpandTreeNodeResponse> ExpandTreeNode(Guid viewId, ExpandTreeNodeRequest request, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				// Expansion is a POST whose request body carries the node details, and the
				// response is returned unchanged.
				var result = await this._client.PostAsync<ExpandTreeNodeResponse>($"/view/{viewId}/ExpandTreeNode", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				return result;
			}
		}

		public async Task<NavigateToResponse> NavigateTo(Guid viewId, NavigateToRequest request, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				// NavigateTo and NavigateToByPath both return NavigateToResponse; they differ only
				// in request type and route suffix.
				var result = await this._client.PostAsync<NavigateToResponse>($"/view/{viewId}/NavigateTo", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				return result;
			}
		}

		public async Task<NavigateToResponse> NavigateToByPath(Guid viewId, NavigateToByPathRequest request, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				var result = await this._client.PostAsync<NavigateToResponse>($"/view/{viewId}/NavigateToByPath", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				return result;
			}
		}

		public async Task<GetAllColumnDefinitionsResponse> GetAllColumnDefinitions(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}
			
			// The column definitions are fetched with a plain GET, so only the view id is needed.
			var result = await this._client.GetAsync<GetAllColumnDefinitionsResponse>($"/view/{viewId}/GetAllColumnDefinitions", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		/// <summary>
		/// Takes no view id: the request is posted to a fixed route, so any target has to be
		/// described inside the request itself.
		/// </summary>
		public async Task RequestNavigation(RequestNavigationRequest request, CancellationToken cancellationToken)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				await this._client.PostAsync("/view/RequestNavigation", content, this.DefaultPolicy(cancellationToken), cancellationToken);
			}
		}

		public async Task<GetAvailableTasksForSelectedObjectsResponse> GetAvailableTasksForSelectedRows(
			Guid viewId,
			GetAvailableTasksForSelectedObjectsRequest request,
			CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				// The selection travels in the request body, posted to the view's "/tasks" route.
				var result = await this._client.PostAsync<GetAvailableTasksForSelectedObjectsResponse>($"/view/{viewId}/tasks", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				return result;
			}
		}

		public async Task<GetAvailableSearchCriteriaResponse> GetAvailableSearchCriteria(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			// Reads the view's criteria list with GET. The per-kind methods below fetch the items
			// for one criterion each.
			var result = await this._client.GetAsync<GetAvailableSearchCriteriaResponse>($"/view/{viewId}/SearchCriteria", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<UpdateSearchCriteriaResponse> UpdateSearchCriteria(Guid viewId, UpdateSearchCriteriaRequest request, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				// Changes to the criteria are sent as a POST body, and the server's response is
				// returned to the caller.
				var result = await this._client.PostAsync<UpdateSearchCriteriaResponse>($"/view/{viewId}/UpdateSearchCriteria", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				return result;
			}
		}

		public async Task<GetFileTypeCriteriaItemsResponse> GetFileTypeCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			// This and the following criteria-item methods share one pattern: check the view id,
			// then GET "/view/{viewId}/SearchCriteria/" followed by a fixed kind segment.
			var result = await this._client.GetAsync<GetFileTypeCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/FileTypes", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetAvailabilityCriteriaItemsResponse> GetAvailabilityCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			var result = await this._client.GetAsync<GetAvailabilityCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/Availability", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetIdlGroupCriteriaItemsResponse> GetIdlGroupCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			var result = await this._client.GetAsync<GetIdlGroupCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/IdlGroup", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetIntentCriteriaItemsResponse> GetIntentCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			var result = await this._client.GetAsync<GetIntentCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/Intent", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetKeywordCriteriaItemsResponse> GetKeywordCriteriaItems(Guid viewId, long keywordId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			// Only zero is rejected, and negative ids pass; e.g. keywordId 42 gives
			// ".../SearchCriteria/Keyword/42". The check throws ArgumentNullException even though
			// the value is a long.
			if (keywordId == 0)
			{
				throw new ArgumentNullException(nameof(keywordId));
			}

			var result = await this._client.GetAsync<GetKeywordCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/Keyword/{keywordId}", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetCreatedCriteriaItemsResponse> GetCreatedCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			var result = await this._client.GetAsync<GetCreatedCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/Created", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetLastEditedCriteriaItemsResponse> GetLastEditedCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			var result = await this._client.GetAsync<GetLastEditedCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/LastEdited", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetNumberingCriteriaItemsResponse> GetNumberingCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			var result = await this._client.GetAsync<GetNumberingCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/Numbering", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetTemplateCriteriaItemsResponse> GetTemplateCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			var result = await this._client.GetAsync<GetTemplateCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/Template", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<GetVersionCriteriaItemsResponse> GetVersionCriteriaItems(Guid viewId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			var result = await this._client.GetAsync<GetVersionCriteriaItemsResponse>($"/view/{viewId}/SearchCriteria/Version", this.DefaultPolicy(cancellationToken), cancellationToken);
			return result;
		}

		public async Task<RunSavedSearchResponse> RunSavedSearch(Guid viewId, Guid searchId, CancellationToken cancellationToken)
		{
			if (viewId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(viewId));
			}

			if (searchId == Guid.Empty)
			{
				throw new ArgumentNullException(nameof(searchId));
			}

			// The body is built here from searchId, so callers supply only the two ids. Both ids
			// are validated first, so an empty searchId is never sent.
			var request = new RunSavedSearchRequest
			{
				SearchId = searchId
			};

			using (var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request))
			{
				// The saved search runs via POST to the view's "/RunSearch" route, and its
				// response is returned.
				var result = await this._client.PostAsync<RunSavedSearchResponse>($"/view/{viewId}/RunSearch", content, this.DefaultPolicy(cancellationToken), cancellationToken);
				return result;
			}
		}
	}
}
