/*
 * Builds one custom light theme from a packed resource dictionary and registers it with
 * ControlzEx's theme manager. Because this class shares that manager's name, it calls it by full
 * namespace. A static constructor creates the single instance on first use, and the ApplyTo
 * overloads switch an application or a single element to that theme.
 */
using ControlzEx.Theming;
using System;
using System.Windows;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop
{
    public class ThemeManager
    {
        private const string OpentreeWindows10Theme = @"pack://application:,,,/Welvidex.Opentree.Desktop.Resources;component/Styles/Windows10/Opentree.Windows10.Light.Blue.xaml";
        private static readonly ThemeManager _manageThemes;
        private readonly Theme _theme;

        static ThemeManager()
        {
            // Resource loading happens here, on first use of the type. An exception thrown while
            // loading resurfaces as TypeInitializationException on every later use.
            _manageThemes = new ThemeManager(OpentreeWindows10Theme);
        }

        private ThemeManager(string path, params string[] resourcePaths)
            : this(new Uri(path, UriKind.RelativeOrAbsolute), resourcePaths)
        {
        }

        private ThemeManager(Uri path, params string[] resourcePaths)
        {
            var resources = new ResourceDictionary { Source = path };
            foreach (var resource in resourcePaths)
            {
                resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(resource, UriKind.RelativeOrAbsolute) });
            }
            _theme = new Theme("OpentreeWindows10", "Opentree Windows10", "Light", "Background", Colors.White, Brushes.Black, true, false);
            
            // The same dictionary is wrapped once for each registered library theme provider
            // before the theme is added.
            foreach (var libraryProvider in ControlzEx.Theming.ThemeManager.Current.LibraryThemeProviders)
            {
                {
                    _theme.AddLibraryTheme(new LibraryTheme(resources, libraryProvider));
                }
            }
            ControlzEx.Theming.ThemeManager.Current.AddTheme(_theme);
        }

        public static void ApplyTo(App app)
        {
            ControlzEx.Theming.ThemeManager.Current.ChangeTheme(app, _manageThemes._theme);
        }

        public static void ApplyTo(FrameworkElement element)
        {
            ControlzEx.Theming.ThemeManager.Current.ChangeTheme(element, _manageThemes._theme);   
        }
    }
}
