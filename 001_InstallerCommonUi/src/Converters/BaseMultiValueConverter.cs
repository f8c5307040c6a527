/*
 * Base for multi-value converters written inline in XAML. ProvideValue returns the instance
 * itself, so no resource entry is needed. Subclasses supply Convert, and ConvertBack by default
 * sends nothing back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
namespace InstallerCommon.Ui.Converters {
    public abstract class BaseMultiValueConverter : MarkupExtension, IMultiValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);
        public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            return new object[] { Binding.DoNothing };
        }
    }
}
