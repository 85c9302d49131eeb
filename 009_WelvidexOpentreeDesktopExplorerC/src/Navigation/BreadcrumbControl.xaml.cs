/*
 * A templated WPF control that shows breadcrumbs and exposes the BUTTON part of its template.
 * PathControl uses that button to switch into the text address view. BreadcrumbButton stays null
 * until OnApplyTemplate has run, and also if the template has no Button with that name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	[TemplatePart(Name = ButtonName, Type = typeof(Button))]
	internal class BreadcrumbControl : UserControl
	{
		private const string ButtonName = "BUTTON";

		private Button _button;

		/// <summary>
		/// This is registered as an attached property with a null default, so Breadcrumbs reads
		/// null until a binding or a caller sets it.
		/// </summary>
		public static readonly DependencyProperty BreadcrumbsProperty = DependencyProperty.RegisterAttached(
			"Breadcrumbs",
			typeof(IEnumerable<IBreadcrumbViewModel>),
			typeof(BreadcrumbControl),
			new FrameworkPropertyMetadata(null));

		public System.Windows.Controls.Button BreadcrumbButton => this._button;
		public IEnumerable<IBreadcrumbViewModel> Breadcrumbs
		{
			get => (IEnumerable<IBreadcrumbViewModel>)this.GetValue(BreadcrumbsProperty);
			set => this.SetValue(BreadcrumbsProperty, value);
		}

		static BreadcrumbControl()
		{
			// Overriding the default style key makes WPF look up a theme style whose key is this
			// type, and that style supplies the template holding the BUTTON part.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BreadcrumbControl), new FrameworkPropertyMetadata(typeof(BreadcrumbControl), FrameworkPropertyMetadataOptions.Inherits));
		}
		public override void OnApplyTemplate()
		{
			// The as cast leaves _button null when the part is missing or is not a Button.
			this._button = this.Template.FindName(ButtonName, this) as Button;

			base.OnApplyTemplate();
		}
	}
}
