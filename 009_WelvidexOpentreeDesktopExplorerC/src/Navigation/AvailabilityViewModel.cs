/*
 * Wraps one Availability value, supplies a matching grid view model for display, and compares
 * instances by that value.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	[IocType]
	class AvailabilityViewModel : AbstractViewModel, IAvailabilityViewModel
	{
		public Availability Value { get; }

		public IViewModel DisplayValue
		{
			get
			{
				// Each read builds a new view model, and a value not listed returns null.
				switch (Value)
				{
					case Availability.Unknown:
						return new GridView.AvailabilityUnknownViewModel();

					case Availability.CheckedIn:
						return new GridView.AvailabilityCheckedInViewModel();

					case Availability.CheckedOut:
						return new GridView.AvailabilityCheckedOutViewModel();

					case Availability.LocationCheckedOut:
						return new GridView.AvailabilityLocationCheckedOutViewModel();

					case Availability.Archived:
						return new GridView.AvailabilityArchivedViewModel();
				}
				return null;
			}
		}

		public override bool Equals(object obj)
		{
			// Compares hash codes, which are the Value's hash codes, so two instances with the
			// same Availability are equal.
			if (obj is AvailabilityViewModel objVM)
			{
				return objVM.GetHashCode() == GetHashCode();
			}
			return false;
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public AvailabilityViewModel(Availability availability)
		{
			Value = availability;
		}
	}
}
