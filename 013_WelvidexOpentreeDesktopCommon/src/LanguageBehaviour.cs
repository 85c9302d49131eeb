/*
 * Setting the attached IsEnabled property on a FrameworkElement creates one LanguageBehaviour for
 * it, kept in a static list. That instance listens for Loaded, where ControlManager.UpdateVisual
 * runs for the element if IsEnabled is true at that moment. It also listens for Unloaded, where it
 * unsubscribes and leaves the list.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using AlveRo.Gui;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Assigns visual ids to controls
    /// </summary>
    public class LanguageBehaviour
    {
        /// <summary>
        /// Static registry of one instance per element. Entries are removed when the element
        /// is unloaded, so closed elements are no longer referenced.
        /// </summary>
        private static readonly List<LanguageBehaviour> _languageBehaviour =
            new List<LanguageBehaviour>();

        /// <summary>
        /// The change callback runs on any change of the value, to true or to false, so even
        /// disabling creates an instance; the flag is checked again on each load.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached(
                "IsEnabled",
                typeof(bool),
                typeof(LanguageBehaviour),
                new FrameworkPropertyMetadata(false, OnEnabledPropertyChanged));

        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;

        public static bool GetIsEnabled(DependencyObject obj) =>
            (bool)obj.GetValue(IsEnabledProperty);

        public static void SetIsEnabled(DependencyObject obj, bool value) =>
            obj.SetValue(IsEnabledProperty, value);

        /// <summary>
        /// Reads and writes the attached property on the element this instance serves.
        /// </summary>
        private bool IsEnabled { get => GetIsEnabled(SelectedObject); set => SetIsEnabled(SelectedObject, value); }

        private static void OnEnabledPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            // Creates only one instance per element, matched with Equals by a linear search;
            // elements that are not a FrameworkElement are ignored. After an unload, the element
            // has no instance until IsEnabled changes again.
            if (!_languageBehaviour.Any(v => v.SelectedObject.Equals(sender))
                && sender is FrameworkElement element)
            {
                _languageBehaviour.Add(new LanguageBehaviour(element));
            }
        }

        private LanguageBehaviour(FrameworkElement element)
        {
            SelectedObject = element;
            // The delegates are kept so that OnUnloaded can remove the same instances.
            element.Loaded += _loaded = OnLoaded;
            element.Unloaded += _unLoaded = OnUnloaded;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is FrameworkElement visual))
                return;

            visual.Loaded -= _loaded;
            visual.Unloaded -= _unLoaded;
            _languageBehaviour.Remove(this);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender == SelectedObject)
            {
                SetVisualId();
            }
        }

        private void SetVisualId()
        {
            if (IsEnabled)
                ControlManager.UpdateVisual(SelectedObject, (long)Welvidex.Bim.Tools.Managed.TranslatorId.CommandLine);
        }

        private Visual SelectedObject { get; }
    }
}
