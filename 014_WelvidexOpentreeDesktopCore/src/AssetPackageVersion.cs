namespace Welvidex.Opentree.Desktop.Core
{
	/// <summary>
	/// The version is kept as text and is not parsed or compared numerically here.
	/// </summary>
	public class AssetPackageVersion
	{
		/// <summary>
		/// Gets the platform specific version integer.
		/// </summary>
		public string Version { get; set; }
	}
}
