using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Byod.Converters;

/// <summary>
/// Converter that converts Base64 string to ImageSource
/// </summary>
public class Base64ToImageSourceConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string base64String && !string.IsNullOrEmpty(base64String))
        {
            try
            {
                // Remove "data:image/png;base64," or similar prefix
                string base64Data = base64String;
                // Everything up to and including the first comma is dropped, so a data-URI header
                // such as "data:image/png;base64," is removed, and plain Base64 passes through
                // unchanged.
                if (base64String.Contains(","))
                {
                    base64Data = base64String.Substring(base64String.IndexOf(",") + 1);
                }

                // Convert Base64 string to byte array
                byte[] imageBytes = System.Convert.FromBase64String(base64Data);

                // Create BitmapImage from byte array
                using (MemoryStream stream = new MemoryStream(imageBytes))
                {
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    // OnLoad decodes the whole image during EndInit, which is what lets the stream
                    // be disposed when the using block ends.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.StreamSource = stream;
                    bitmap.EndInit();
                    // A frozen bitmap can be used on threads other than the one that created it,
                    // such as the UI thread.
                    bitmap.Freeze(); // Freeze to make it cross-thread accessible
                    return bitmap;
                }
            }
            catch (Exception)
            {
                // If conversion fails, return null
                return null;
            }
        }

        // Null, empty and non-string values produce no image instead of throwing.
        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
