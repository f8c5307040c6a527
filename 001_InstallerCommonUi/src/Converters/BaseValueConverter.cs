/*
 * Base for single-value converters written inline in XAML. ProvideValue returns the instance
 * itself, so no resource entry is needed. Subclasses supply Convert, and ConvertBack by default
 * leaves the source unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
namespace InstallerCommon.Ui.Converters {
    public abstract class BaseValueConverter : MarkupExtension, IValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
