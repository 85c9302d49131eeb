using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core
{
	/// <summary>
	/// Defines the input values for the force check in unit of work.
	/// </summary>
	public class ForceCheckInUowInput
	{
		/// <summary>
		/// Gets the instance identifier for the force check in unit.
		/// </summary>
		public long InstanceId { get; }

		/// <summary>
		/// Gets the document identifier for the force check in unit.
		/// </summary>
		public long DocumentId { get; }

		/// <summary>
		/// Gets the cloud connection for the force check in unit.
		/// </summary>
		public IClusterModel Connection { get; }

		/// <summary>
		/// Gets the cancellation token for the force check in unit.
		/// </summary>
		public CancellationToken CancellationToken { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ForceCheckInUowInput"/> type.
		/// </summary>
		/// <param name="instanceId">The instance identifier for the force check in unit.</param>
		/// <param name="documentId">The document identifier for the force check in unit.</param>
		/// <param name="cancellationToken">The cancellation token for the force check in unit.</param>
		/// <param name="connection">The cloud connection for the force check in unit.</param>
		public ForceCheckInUowInput(
			long instanceId,
			long documentId,
			IClusterModel connection,
			CancellationToken cancellationToken)
		{
			InstanceId = instanceId;
			DocumentId = documentId;
			// Only the connection is required; the ids and token are taken as given.
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			CancellationToken = cancellationToken;
		}
	}

	/// <summary>
	/// This implementation defines the force check in unit of work.
	/// </summary>
	[IocType]
	internal class ForceCheckInUow : IForceCheckInUow
	{
		readonly IForceCheckInUowAggregateService _ioc;
		readonly ForceCheckInUowInput _input;

		/// <summary>
		/// Initializes a new instance of the <see cref="ForceCheckInUow"/> type.
		/// </summary>
		/// <param name="input">The input services for the unit of work.</param>
		/// <param name="ioc">The ioc services for the unit of work.</param>
		public ForceCheckInUow(ForceCheckInUowInput input, IForceCheckInUowAggregateService ioc)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
		}

		/// <summary>
		/// Executes the force-release of the specified file if it exists within the current cloud connection's cabinet.
		/// </summary>
		public async Task Run()
		{
			// The documents service address is resolved from the directory on every run, using the
			// same cancellation token as the check-in.
			Uri apiAddress = await _input.Connection.Directory().GetServiceAddress(
				DocumentsApi.WellKnownServiceName,
				_input.CancellationToken);

			// SSL validation follows the core model's service setting at run time. The API client
			// is disposed whether the check-in succeeds or throws.
			using (var documentApi = new DocumentsApi(apiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
			{
				await documentApi.ForceCheckIn(_input.InstanceId, _input.DocumentId, _input.CancellationToken);
			}
		}
	}
}
