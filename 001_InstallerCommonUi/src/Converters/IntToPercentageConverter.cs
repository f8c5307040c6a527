/*
 * Formats an int as percentage text, e.g. 42 as "42%"; any other value leaves the target
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace InstallerCommon.Ui.Converters {
    public class IntToPercentageConverter : BaseValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is int) {
                return ((int)value).ToString() + "%";
            }
            return Binding.DoNothing;
        }
    }
}
