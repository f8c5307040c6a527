/*
 * Picks one of two image strings by flow direction: RTLImage only for RightToLeft, and LTRImage
 * for LeftToRight, null or any non-FlowDirection value.
 */
using System;
using System.Globalization;
using System.Windows;
namespace InstallerCommon.Ui.Converters {
    public class FlowDirectionToImageConverter : BaseValueConverter {
        public string LTRImage {
            get;
            set;
        }
        public string RTLImage {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is FlowDirection) {
                var direction = (FlowDirection)value;
                if (direction == FlowDirection.RightToLeft) {
                    return RTLImage;
                }
            }
            // If the chosen property was never set, the result is null.
            return LTRImage;
        }
    }
}
