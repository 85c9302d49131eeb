using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Serilog;
using Welvidex.Opentree.Configuration;
using Welvidex.Opentree.Desktop.Core.Resource;

namespace Welvidex.Opentree.Desktop
{

	/// <summary>
	/// This implementation is used to generate and store data
	/// related to an individual user.
	/// </summary>
	[IocType(InstanceScope.Shared)]
	internal class ApplicationInfo : IApplicationInfo
	{
		readonly Func<ICoreModel> _coreModel;
		CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
		ApplicationSettings _settings;

		/// <summary>
		/// Gets the session identifier.
		/// </summary>
		public Guid SessionId { get; } = Guid.NewGuid();

		/// <summary>
		/// Gets the path that application data is stored on the device.
		/// </summary>
		public string ApplicationDataPath
		{
			get
			{
				// The core model factory is invoked on every read, so the path reflects its
				// current company data.
				return Path.Combine(_coreModel().Company().AppDataPath,
					ProductResources.ProductName);
			}
		}

		/// <summary>
		/// The cancellation token for the current session (ends when the owner is disposed of).
		/// Used for cancelling WebApiCommands.
		/// </summary>
		public CancellationToken CoreCancellationToken
		{
			get { return _cancellationTokenSource.Token; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationInfo"/> type.
		/// </summary>
		/// <param name="coreModel">The core model instantiator.</param>
		public ApplicationInfo(Func<ICoreModel> coreModel)
		{
			_coreModel = coreModel ?? throw new ArgumentNullException(nameof(coreModel));
		}

		/// <summary>
		/// Retrieve the application settings from the applications data store
		/// </summary>
		/// <returns>The application settings</returns>
		public async Task<ApplicationSettings> GetSettings()
		{
			// After the first successful load, later calls return the cached instance without
			// re-reading the file.
			if (_settings == null)
			{
				try
				{
					Log.Verbose($"{this}: Reading settings file from {ApplicationDataPath}");
					_settings = await ApplicationSettingsStore.Read<ApplicationSettings>(ApplicationDataPath);
				}
				catch (Exception ex) when (ex is FileNotFoundException || ex is DirectoryNotFoundException)
				{
					// On a first start the application data folder itself is missing too.
					Log.Verbose($"{this}: Creating a new settings file");
					_settings = new ApplicationSettings();

					// Writing the defaults straight away means the next start finds a settings
					// file.
					await SaveSettings();
				}

				// Zero or a negative value keeps the existing FoundationSettings limit. The
				// override is applied only on the first load, not when settings are replaced
				// through SaveSettings.
				if (_settings.ExpectedMaxUowTime > 0)
				{
					FoundationSettings.ExpectedMaxUowTime = _settings.ExpectedMaxUowTime;
				}
			}

			return _settings;
		}

		/// <summary>
		/// Overwrite the application settings
		/// </summary>
		public async Task SaveSettings(ApplicationSettings settings = null)
		{
			if (settings != null)
			{
				_settings = settings;
			}

			await ApplicationSettingsStore.Write<ApplicationSettings>(ApplicationDataPath, _settings);
		}

		/// <summary>
		/// Convenience method for updating only the persistent service URI value
		/// </summary>
		/// <param name="opentreeServiceUri">The new persistent service URI string value to commit</param>
		public async Task UpdateOpentreeServiceUri(string opentreeServiceUri)
		{
			if (_settings == null)
			{
				// Loading first keeps the other stored values, so saving does not write over them.
				await GetSettings();
			}

			_settings.OpentreeServiceUri = opentreeServiceUri;
			await SaveSettings();
		}

		/// <summary>
		/// Dispose of all resources used by the application.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose of all unmanaged and managed resources used by the application.
		/// </summary>
		/// <param name="disposing">Indicates whether to dispose of managed resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The null-conditional call together with clearing the field makes repeated
				// Dispose calls harmless.
				_cancellationTokenSource?.Dispose();
				_cancellationTokenSource = null;
			}
		}
	}
}
