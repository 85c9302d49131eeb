/*
 * View model holding a configuration task's name; the name is settable but raises no change
 * notification.
 */
namespace Welvidex.Opentree.Desktop
{
	using Desktop.Common;

	internal class ConfigurationTaskNameViewModel : AbstractViewModel
	{
		public string Name { get; set; }

		public ConfigurationTaskNameViewModel(string name)
		{
			this.Name = name;
		}
	}
}
