/*
 * Negates a bound bool, so true becomes false and false becomes true; any other value leaves the
 * target unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace InstallerCommon.Ui.Converters {
    public class RevertBooleanConverter : BaseValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is bool) {
                return !(bool)value;
            }
            return Binding.DoNothing;
        }
    }
}
