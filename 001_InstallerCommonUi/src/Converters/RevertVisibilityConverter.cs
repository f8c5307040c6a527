/*
 * Inverts a Visibility: Visible becomes FalseVisibility (Collapsed unless set), while Hidden and
 * Collapsed both become Visible. A non-Visibility value leaves the target unchanged. Two passes do
 * not restore the start value, since Hidden becomes Visible and then Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
namespace InstallerCommon.Ui.Converters {
    public class RevertVisibilityConverter : BaseValueConverter {
        private readonly Visibility FalseVisibilityDefault = Visibility.Collapsed;
        public RevertVisibilityConverter()
            : base() {
            FalseVisibility = FalseVisibilityDefault;
        }
        public Visibility FalseVisibility {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is Visibility) {
                return ((Visibility)value) == Visibility.Visible ? FalseVisibility : Visibility.Visible;
            }
            return Binding.DoNothing;
        }
    }
}
