/*
 * Binding converter that maps a ribbon's minimized state to one of two shared images. Convert
 * takes either the Ribbon itself, using IsMinimized, or a bool. A true value selects
 * imageSourceRibbonMinimize and false selects imageSourceRibbonMaximize. Null or any other type
 * gives null, and ConvertBack returns false whatever it receives.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Ribbon;

namespace AlveRo.Gui
{
    public class MinimizeButtonVisibilityToImageConverter : IValueConverter
    {
        /// <summary>
        /// Static, so both bitmaps are created once and shared by every converter instance.
        /// </summary>
        static ImageSource imageSourceRibbonMinimize = new BitmapImage(new Uri(
                        "pack://application:,,,/WelvidexModuleGuiCore;component/Views/Application Layer/Images/ribbon_maximize.png", UriKind.RelativeOrAbsolute));
        static ImageSource imageSourceRibbonMaximize = new BitmapImage(new Uri(
                        "pack://application:,,,/WelvidexModuleGuiCore;component/Views/Application Layer/Images/ribbon_minimize.png", UriKind.RelativeOrAbsolute));
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null)
                return null;
            // Exact type test, so a subclass of Ribbon falls through to null.
            if(value.GetType() == typeof(Ribbon))
            {
                var ribbon = (Ribbon)value;
                return ribbon.IsMinimized ? imageSourceRibbonMinimize : imageSourceRibbonMaximize;
            }
            else if(value.GetType() == typeof(bool))
            {
                return (bool)value ? imageSourceRibbonMinimize : imageSourceRibbonMaximize;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
