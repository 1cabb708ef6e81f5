/*
 * Defines two WPF attached properties that let any DependencyObject carry a corner radius (default
 * zero on every corner) and an icon image (default null). Each property has the static Get/Set
 * pair through which XAML and styles read and write the value on a given element.
 */
using System.Windows;
using System.Windows.Media;

namespace Byod.Utils;

public class ButtonHelper
{
    public static readonly DependencyProperty CornerRadiusProperty =
        DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(ButtonHelper),
            new PropertyMetadata(new CornerRadius(0)));

    public static CornerRadius GetCornerRadius(DependencyObject obj)
    {
        return (CornerRadius)obj.GetValue(CornerRadiusProperty);
    }

    public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
    {
        obj.SetValue(CornerRadiusProperty, value);
    }

    public static readonly DependencyProperty IconSourceProperty =
        DependencyProperty.RegisterAttached("IconSource", typeof(ImageSource), typeof(ButtonHelper), 
            new PropertyMetadata(null));
    
    public static ImageSource GetIconSource(DependencyObject obj)
    {
        return (ImageSource)obj.GetValue(IconSourceProperty);
    }

    public static void SetIconSource(DependencyObject obj, ImageSource value)
    {
        obj.SetValue(IconSourceProperty, value);
    }
}
