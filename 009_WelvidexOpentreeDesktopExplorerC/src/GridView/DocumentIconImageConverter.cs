using System;
using System.Globalization;
using System.Windows.Data;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// The image of a document icon: the grid's image list (the first value) gives the icon of the
    /// extension (the second value). Without an image list there is no image.
    /// </summary>
    public class DocumentIconImageConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values[0] is ISystemImageList imageList ? imageList.GetIconForExtension(values[1] as string) : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
