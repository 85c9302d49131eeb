/*
 * A templated control that switches between the breadcrumb view and a text box for typing a path.
 * Clicking the breadcrumb button hides the breadcrumbs, shows the text box and focuses it. When
 * the text box loses focus, the breadcrumbs are shown again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	[TemplatePart(Name = FilepathName, Type = typeof(TextBox))]
	[TemplatePart(Name = BreadcrumbName, Type = typeof(BreadcrumbControl))]
	public class PathControl : UserControl
	{
		private const string FilepathName = "FILEPATH";
		private const string BreadcrumbName = "BREADCRUNB";

		private TextBox _filepath;
		private BreadcrumbControl _breadcrumb;

		public override void OnApplyTemplate()
		{
			this._filepath = this.Template.FindName(FilepathName, this) as TextBox;
			// The handler uses _breadcrumb, which OnRender sets, so it depends on a render having
			// found the breadcrumb first.
			this._filepath.LostFocus += (s, e) =>
			{
				this._filepath.Visibility = Visibility.Collapsed;
				this._breadcrumb.Visibility = Visibility.Visible;
			};

			base.OnApplyTemplate();
		}
		protected override void OnRender(DrawingContext drawingContext)
		{
			// The breadcrumb's button exists only after the breadcrumb's own template has been
			// applied, so the lookup runs again on each render until the button is found. After
			// that, _breadcrumb is non-null and the Click handler is attached only once.
			if (this._breadcrumb is null)
			{
				var breadcrumb = this.Template.FindName(BreadcrumbName, this) as BreadcrumbControl;
				if (breadcrumb.BreadcrumbButton != null)
				{
					this._breadcrumb = breadcrumb;
					this._breadcrumb.BreadcrumbButton.Click += (s, e) =>
					{
						// Only a visible button switches into text entry mode.
						if (this._breadcrumb.BreadcrumbButton.Visibility == Visibility.Visible)
						{
							this._breadcrumb.Visibility = Visibility.Collapsed;
							this._filepath.Visibility = Visibility.Visible;
							this._filepath.Focus();
						}
					};
				}
			}

			base.OnRender(drawingContext);
		}

		static PathControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PathControl), new FrameworkPropertyMetadata(typeof(PathControl), FrameworkPropertyMetadataOptions.Inherits));
		}
	}
}
