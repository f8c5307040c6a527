/*
 * Gives true for Visible and false for Hidden, Collapsed or any non-Visibility value, and Reverse
 * flips the result.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
namespace InstallerCommon.Ui.Converters {
    public class VisibilityToBooleanConverter : BaseValueConverter {
        public bool Reverse {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var result = false;
            if (value is Visibility) {
                result = ((Visibility)value) == Visibility.Visible;
            }
            // Reverse also flips the non-Visibility case, so null gives true.
            result = Reverse ? !result : result;
            return result;
        }
        /// <summary>
        /// Two-way bindings push nothing back to the source.
        /// </summary>
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
