using System;
using System.Reflection;
using System.IO;
using Serilog;
using Welvidex.Common;
using Internal.Build.Versioning;
using System.Linq;
using Welvidex.Opentree.Desktop.Core.Resource;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Licensing;

namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// an 'about' window for showing who makes the software
	/// </summary>
	public static class About
	{
		/// <summary>
		/// create dialog
		/// </summary>
		public static void Create(ISettings settings)
		{
			int LCID = 9;

			if (settings != null)
			{
				// Takes the parent culture's LCID, so a specific culture is mapped to its parent's
				// code.
				LCID = settings.CurrentCulture.Parent.LCID;
			}

			try
			{
				CAboutCS cAbout = new CAboutCS(LCID);

				cAbout.SetApplicationName(ProductResources.CompanyName + " " + ProductResources.ProductName + " " + ProductResources.ProductYear);

				var ass = Assembly.GetExecutingAssembly();
				var VerInfo = ass.GetName().Version;

				var assemblyBuildDate = ass.GetCustomAttributes(typeof(AssemblyBuildDateAttribute), false).Cast<AssemblyBuildDateAttribute>().FirstOrDefault();
				// The build date is passed as null when the assembly has no
				// AssemblyBuildDateAttribute.
				cAbout.SetBuildInfo(VerInfo.ToString(), assemblyBuildDate != null ? assemblyBuildDate.BuildDate.ToString() : null);

				cAbout.SetIcon("pack://application:,,,/Welvidex.Opentree.Desktop.Resources;component/Styles/Windows10/Images/Logo/Welvidex.png");
				cAbout.SetLogoPicture("pack://application:,,,/Opentree_Badge_375_2022.png");
				cAbout.SetCopyrightContent(GetCopyrightContentString());

				// Beware that version validation is not performed
				foreach (string feature in LicensingHelper.FeaturesList)
				{
					// Every feature is listed with the same FeatVersion value.
					cAbout.LicenseAddFeature(feature, LicensingHelper.FeatVersion);
				}

				cAbout.Show();
			}
			catch (Exception e)
			{
				// The exception is not rethrown, so callers never see a dialog failure.
				Log.Warning("About: An error occurred whilst creating about dialog");
				Log.Error(e.ToString());
			}
		}

		private static string GetCopyrightContentString()
		{
			try
			{
				var assembly = Assembly.GetExecutingAssembly();

				// If this resource name is not embedded, the stream is null, StreamReader throws,
				// and the fallback text below is returned.
				using (var resourceStream = assembly.GetManifestResourceStream("Welvidex.Opentree.Desktop.About.licensetext.txt"))
				using (var reader = new StreamReader(resourceStream))
				{
					return reader.ReadToEnd();
				}
			}
			catch (Exception e)
			{
				Log.Warning("About: Failed to read licence");
				Log.Error(e.ToString());
			}

			return "Error: unable to read copyright content file";
		}		
	}
}
