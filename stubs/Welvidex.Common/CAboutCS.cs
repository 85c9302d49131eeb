// Stand-in for Welvidex.Common's CAboutCS, the maker's about dialog, which no registry serves here:
// only the members that the program calls. It shows what was set, in English whatever the
// language asked for, in a plain WPF window.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Welvidex.Common
{
    public class CAboutCS
    {
        private readonly List<string> _features = new List<string>();
        private string _applicationName = string.Empty;
        private string _version = string.Empty;
        private string _buildDate;
        private string _icon;
        private string _logo;
        private string _copyright = string.Empty;

        /// <summary>
        /// lcid: the language the dialog is asked to show in.
        /// </summary>
        public CAboutCS(int lcid)
        {
            Lcid = lcid;
        }

        public int Lcid { get; }

        public void SetApplicationName(string name) => _applicationName = name ?? string.Empty;

        public void SetBuildInfo(string version, string buildDate)
        {
            _version = version ?? string.Empty;
            _buildDate = buildDate;
        }

        public void SetIcon(string uri) => _icon = uri;

        public void SetLogoPicture(string uri) => _logo = uri;

        public void SetCopyrightContent(string text) => _copyright = text ?? string.Empty;

        public void LicenseAddFeature(string feature, int version) => _features.Add($"{feature} ({version})");

        /// <summary>
        /// Shows the dialog and returns when it is closed.
        /// </summary>
        public void Show()
        {
            var panel = new StackPanel { Margin = new Thickness(12), Width = 400 };
            if (!string.IsNullOrEmpty(_logo))
                panel.Children.Add(new Image { Source = new BitmapImage(new Uri(_logo)), Height = 64 });
            panel.Children.Add(new TextBlock { Text = _applicationName, FontWeight = FontWeights.Bold });
            panel.Children.Add(new TextBlock
            {
                Text = _buildDate == null ? $"Version {_version}" : $"Version {_version}, built {_buildDate}"
            });
            panel.Children.Add(new TextBlock { Text = "Licensed features:", Margin = new Thickness(0, 8, 0, 0) });
            panel.Children.Add(new TextBlock { Text = _features.Count == 0 ? "none" : string.Join(Environment.NewLine, _features) });
            panel.Children.Add(new TextBox
            {
                Text = _copyright, IsReadOnly = true, TextWrapping = TextWrapping.Wrap, Height = 120,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Margin = new Thickness(0, 8, 0, 0)
            });

            var window = new Window
            {
                Title = $"About {_applicationName}",
                Content = panel,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            if (!string.IsNullOrEmpty(_icon))
                window.Icon = BitmapFrame.Create(new Uri(_icon));
            window.ShowDialog();
        }
    }
}
