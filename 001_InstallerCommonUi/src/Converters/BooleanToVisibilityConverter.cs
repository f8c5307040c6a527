/*
 * Turns a bool into Visible or into FalseVisibility (Collapsed unless set), and Reverse swaps the
 * two; null and non-bool values count as false.
 */
using System;
using System.Globalization;
using System.Windows;
namespace InstallerCommon.Ui.Converters {
    public class BooleanToVisibilityConverter : BaseValueConverter {
        private readonly Visibility FalseVisibilityDefault = Visibility.Collapsed;
        public BooleanToVisibilityConverter()
            : base() {
            FalseVisibility = FalseVisibilityDefault;
        }
        public Visibility FalseVisibility {
            get;
            set;
        }
        public bool Reverse {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var visibilityResult = (value is bool && (bool)value) ? Visibility.Visible : FalseVisibility;
            if (Reverse) {
                // With Reverse, true gives FalseVisibility, while false, null or a non-bool value
                // gives Visible.
                return visibilityResult == Visibility.Visible ? FalseVisibility : Visibility.Visible;
            } else {
                return visibilityResult;
            }
        }
    }
}
