/*
 * Extension method that climbs the WPF visual tree from an element and returns the nearest
 * ancestor of type T, or default(T) when none matches.
 */
using System.Windows;
using System.Windows.Media;

namespace OfficeSuiteSetupApp.Ui
{
    public static class VisualTreeHelper
    {
        public static T ParentOfType<T>(this UIElement element) where T : DependencyObject
        {
            DependencyObject trav = element;

            // The search begins with the parent, so the element itself is never returned even when
            // it is a T.
            while (System.Windows.Media.VisualTreeHelper.GetParent(trav) != null)
            {
                trav = System.Windows.Media.VisualTreeHelper.GetParent(trav);
                if (trav != null && trav is T)
                {
                    return (T)trav;
                }
            }

            return default(T);
        }
    }
}
