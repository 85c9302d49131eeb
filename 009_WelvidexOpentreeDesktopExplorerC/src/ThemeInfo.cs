using System.Windows;

// The default styles of this assembly's templated controls are in src/Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
