/*
 * Hides null values and shows all others, and Inverse swaps the two. Hiding uses Collapsed, or
 * Hidden when HiddenInsteadOfCollapsed is set; for example, Inverse with a non-null value gives
 * Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
namespace InstallerCommon.Ui.Converters {
    public sealed class NullToVisibilityConverter : BaseValueConverter {
        public bool HiddenInsteadOfCollapsed {
            get;
            set;
        }
        public bool Inverse {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var isNull = value == null;
            if (Inverse) {
                isNull = !isNull;
            }
            var visibilityValue = HiddenInsteadOfCollapsed ? Visibility.Hidden : Visibility.Collapsed;
            return isNull ? visibilityValue : Visibility.Visible;
        }
    }
}
