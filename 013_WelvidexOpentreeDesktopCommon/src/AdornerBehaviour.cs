/*
 * Passes the attached element and the Element value to AdornerInterface.Create each time the
 * attached element loads. If Element is still null when the behaviour attaches, a placeholder
 * TextBlock is used instead. A value that is not a FrameworkElement is wrapped in a
 * ContentPresenter. The element chosen is first taken out of any Panel that holds it.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    public class AdornerBehaviour : Behavior<FrameworkElement>
    {
        private ContentPresenter _presenter;

        public static readonly DependencyProperty ElementProperty =
         DependencyProperty.Register("Element", typeof(object), typeof(AdornerBehaviour)
             , new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnValueChanged));

        public object Element
        {
            get => GetValue(ElementProperty);
            set => SetValue(ElementProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Only a null Element at attach time gets the placeholder. A value set later replaces
            // it.
            if(Element == null)
                Element = new TextBlock() { Text = "Element Not Found" };
            AssociatedObject.Loaded += OnLoaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded; a value that is not a FrameworkElement is shown through one
            // presenter kept for it.
            var element = Element as FrameworkElement ?? (_presenter ??= new ContentPresenter());
            if (element == _presenter)
                _presenter.Content = Element;
            // A WPF element can have only one logical parent, so it is removed from a Panel that
            // already holds it before it is handed on. Parents of any other kind are left as they
            // are.
            if (element.Parent is Panel oldParent)
                oldParent.Children.Remove(element);
            AdornerInterface.Create(AssociatedObject, element);
        }

        /// <summary>
        /// Registered as the property-changed callback of ElementProperty; it forwards the change
        /// to the instance.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AdornerBehaviour a)
            {
                a.OnSetValueChanged(e);
            }
        }
        private void OnSetValueChanged(DependencyPropertyChangedEventArgs e)
        {
            switch (e.Property.Name)
            {
                case nameof(Element):
                    break;
                default:
                    break;
            }
        }
    }
}
