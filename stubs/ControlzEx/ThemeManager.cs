// Stand-in for ControlzEx.Theming (Theme, LibraryTheme, LibraryThemeProvider, ThemeManager), which
// no registry serves here: only the members that the parts call. A theme is the resource
// dictionaries of its library themes; changing theme swaps them in the target's resources.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ControlzEx.Theming
{
    /// <summary>
    /// A library whose controls take their look from a theme's dictionary.
    /// </summary>
    public class LibraryThemeProvider
    {
        public LibraryThemeProvider(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// One library's part of a theme: its resource dictionary.
    /// </summary>
    public class LibraryTheme
    {
        public LibraryTheme(ResourceDictionary resourceDictionary, LibraryThemeProvider libraryThemeProvider)
        {
            Resources = resourceDictionary;
            LibraryThemeProvider = libraryThemeProvider;
        }

        public ResourceDictionary Resources { get; }

        public LibraryThemeProvider LibraryThemeProvider { get; }
    }

    public class Theme
    {
        public Theme(string name, string displayName, string baseColorScheme, string colorScheme,
            Color primaryAccentColor, Brush showcaseBrush, bool isRuntimeGenerated, bool isHighContrast)
        {
            Name = name;
            DisplayName = displayName;
            BaseColorScheme = baseColorScheme;
            ColorScheme = colorScheme;
            PrimaryAccentColor = primaryAccentColor;
            ShowcaseBrush = showcaseBrush;
            IsRuntimeGenerated = isRuntimeGenerated;
            IsHighContrast = isHighContrast;
        }

        public string Name { get; }
        public string DisplayName { get; }
        public string BaseColorScheme { get; }
        public string ColorScheme { get; }
        public Color PrimaryAccentColor { get; }
        public Brush ShowcaseBrush { get; }
        public bool IsRuntimeGenerated { get; }
        public bool IsHighContrast { get; }

        public IList<LibraryTheme> LibraryThemes { get; } = new List<LibraryTheme>();

        public Theme AddLibraryTheme(LibraryTheme libraryTheme)
        {
            LibraryThemes.Add(libraryTheme);
            return this;
        }
    }

    public class ThemeManager
    {
        public static ThemeManager Current { get; } = new ThemeManager();

        /// <summary>
        /// The libraries that take part in themes. This stand-in has one, for the control libraries
        /// that the program's windows use.
        /// </summary>
        public IList<LibraryThemeProvider> LibraryThemeProviders { get; } =
            new List<LibraryThemeProvider> { new LibraryThemeProvider("Controls") };

        private readonly List<Theme> _themes = new List<Theme>();

        public Theme AddTheme(Theme theme)
        {
            if (!_themes.Contains(theme))
                _themes.Add(theme);
            return theme;
        }

        public Theme ChangeTheme(Application app, Theme newTheme) => ChangeTheme(app.Resources, newTheme);

        public Theme ChangeTheme(FrameworkElement frameworkElement, Theme newTheme) =>
            ChangeTheme(frameworkElement.Resources, newTheme);

        /// <summary>
        /// Takes the dictionaries of every other known theme out of the resources, then merges in
        /// the new theme's own.
        /// </summary>
        private Theme ChangeTheme(ResourceDictionary resources, Theme newTheme)
        {
            var old = _themes.Where(t => t != newTheme).SelectMany(t => t.LibraryThemes).Select(l => l.Resources);
            foreach (var dictionary in old.Where(resources.MergedDictionaries.Contains).ToList())
                resources.MergedDictionaries.Remove(dictionary);

            foreach (var libraryTheme in newTheme.LibraryThemes)
                if (!resources.MergedDictionaries.Contains(libraryTheme.Resources))
                    resources.MergedDictionaries.Add(libraryTheme.Resources);

            return newTheme;
        }
    }
}
