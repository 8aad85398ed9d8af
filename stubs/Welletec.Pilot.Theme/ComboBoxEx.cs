/*
 * Stand-in for the theme library's ComboBoxEx: the IsLoading flag that a drop-down sets while its
 * items load. The stand-in keeps the flag and shows nothing for it.
 */
using System.Windows;

namespace Welletec.Pilot.Theme.Tools
{
    public static class ComboBoxEx
    {
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.RegisterAttached("IsLoading", typeof(bool), typeof(ComboBoxEx), new PropertyMetadata(false));

        public static void SetIsLoading(DependencyObject element, bool value)
        {
            element.SetValue(IsLoadingProperty, value);
        }
    }
}
