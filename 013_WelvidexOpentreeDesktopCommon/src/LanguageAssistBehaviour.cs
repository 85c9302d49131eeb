/*
 * Puts a translation assist dialog behind a button. On attach it finds the button's enclosing
 * Window, gets a TranslationAssistDialog instance for it, hides the button if none is returned,
 * and shows the dialog on click. Each time the window renders its content,
 * ControlManager.UpdateVisual runs for it with the CommandLine translator id. Detaching removes
 * both handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using AlveRo.Gui;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Adds <see cref="TranslationAssistDialog"/> component to UI
    /// </summary>
    public class LanguageAssistBehaviour : Behavior<ButtonBase>
    {
        public static readonly DependencyProperty AppIdProperty =
            DependencyProperty.Register(
                "AppId",
                typeof(int),
                typeof(LanguageAssistBehaviour),
                new PropertyMetadata(default(int)));

        public int AppId { get => (int)GetValue(AppIdProperty); set => SetValue(AppIdProperty, value); }

        private Window _parentView;
        private TranslationAssistDialog _assistDialog;
        private readonly EventHandler _contentRendered;
        private readonly RoutedEventHandler _clickHandler;

        /// <summary>
        /// Initializes plugin
        /// </summary>
        public LanguageAssistBehaviour()
        {
            // Reads _parentView when it runs, so it uses the window found in OnAttached.
            _contentRendered = (o, s) => ControlManager.UpdateVisual(_parentView, (long)Welvidex.Bim.Tools.Managed.TranslatorId.CommandLine);
            _clickHandler = (o, s) => _assistDialog?.Show();
        }

        /// <summary>
        /// Attach visual manager to window
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Click += _clickHandler;

            //Find root view models parent window
            _parentView = FindRootParent<Window>(AssociatedObject);
            // Without a Window ancestor no render handler is added, and the dialog is requested
            // with a null visual.
            if (_parentView != null)
                _parentView.ContentRendered += _contentRendered;


            //get translation helper instances
            _assistDialog = TranslationAssistDialog.GetInstance((long)Welvidex.Bim.Tools.Managed.TranslatorId.CommandLine, (long)Welvidex.Bim.Tools.Managed.TranslatorId.CommandLine, translatedVisual: _parentView, polyglotAppId: AppId, updateNotification: null);

            // AppId is read once in the request above, so changing it after attaching does not
            // reach the dialog. A null instance hides the button, while the click handler stays
            // attached.
            if (_assistDialog is null)
            {
                AssociatedObject.Visibility = Visibility.Hidden;
            }
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (_parentView != null)
                _parentView.ContentRendered -= _contentRendered;
            AssociatedObject.Click -= _clickHandler;

            base.OnDetaching();
        }

        private static T FindRootParent<T>(DependencyObject dependancyObject) where T : DependencyObject
        {
            if (dependancyObject is null)
                throw new ArgumentNullException(nameof(dependancyObject));

            // Returns the nearest ancestor of type T found through GetParentObject, not the
            // topmost one, starting above the given object; returns null if there is none.
            for (var parent = dependancyObject.GetParentObject(); !(parent is null); parent = parent.GetParentObject())
            {
                if (parent is T current)
                    return current;
            }

            return null;
        }
    }
}
