/*
 * Attached bool property that closes the Window it is set on when the value becomes true. A view
 * model property bound to it can therefore close a dialog without holding a reference to the
 * window.
 */
using System.Windows;

namespace InstallerCommon.Ui.Utils
{
    /// <summary>
    /// This class is responsible for closing a Window by setting PerformClose property from an attached view model's property.
    /// </summary>
    public static class CloseDialogBehavior
    {
        public static readonly DependencyProperty PerformCloseProperty =
            DependencyProperty.RegisterAttached(
                "PerformClose", typeof(bool), typeof(CloseDialogBehavior),
                new PropertyMetadata(false, OnPerformCloseChanged));

        public static bool GetPerformClose(DependencyObject obj)
        {
            return (bool)obj.GetValue(PerformCloseProperty);
        }

        public static void SetPerformClose(DependencyObject obj, bool value)
        {
            obj.SetValue(PerformCloseProperty, value);
        }

        /// <summary>
        /// The callback runs only when the value changes, so setting true twice closes the window
        /// once. A change to false and any target that is not a Window are ignored.
        /// </summary>
        private static void OnPerformCloseChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;

            if (window is null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                window.Close();
            }
        }
    }
}
