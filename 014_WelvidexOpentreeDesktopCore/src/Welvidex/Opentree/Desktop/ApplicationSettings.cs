namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Contains application settings
	/// </summary>
	public class ApplicationSettings
	{
		/// <summary>
		/// The primary Opentree service URI.
		/// </summary>
		public string OpentreeServiceUri { get; set; } = "";

		/// <summary>
		/// Allow the self signed certificate test auth window to be shown
		/// </summary>
		public bool AllowUntrustedSSL { get; set; }
		
		/// <summary>
		/// The maximum amount of time (in seconds) UoWs are allowed to before being cancelled
		/// </summary>
		public long ExpectedMaxUowTime { get; set; }

		/// <summary>
		/// Logging level. Whichever the highest setting is takes priority, regardless of whether that's at application level or global (e.g. Microsoft) level
		/// </summary>
		public string LogLevel { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationSettings"/> type.
		/// </summary>
		public ApplicationSettings()
		{
			LogLevel = "warning";
		}
	}
}
