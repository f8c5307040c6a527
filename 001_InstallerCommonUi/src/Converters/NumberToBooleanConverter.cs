/*
 * Compares the bound value with Number using ComparisonOperator, and the defaults make it test
 * "equals 1". The value is turned into text and parsed as a double, so ints, doubles and numeric
 * strings all work; for example, 3 with GreaterThan and Number 1 gives true.
 */
using System;
using System.Globalization;
namespace InstallerCommon.Ui.Converters {
    public class NumberToBooleanConverter : BaseValueConverter {
        public NumberToBooleanConverter() {
            Number = 1;
            ComparisonOperator = Enums.ComparisonOperators.Equal;
        }
        public int Number {
            get;
            set;
        }
        public Enums.ComparisonOperators ComparisonOperator {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Parsing uses the current culture, and text that does not parse gives false.
            if (double.TryParse(value.ToString(), out double valueParsed)) {
                switch (ComparisonOperator) {
                    case Enums.ComparisonOperators.Equal:
                        return valueParsed == Number;
                    case Enums.ComparisonOperators.GreaterThan:
                        return valueParsed > Number;
                    case Enums.ComparisonOperators.GreaterThanOrEqual:
                        return valueParsed >= Number;
                    case Enums.ComparisonOperators.LessThan:
                        return valueParsed < Number;
                    case Enums.ComparisonOperators.LessThanOrEqual:
                        return valueParsed <= Number;
                    case Enums.ComparisonOperators.NotEqual:
                        return valueParsed != Number;
                    // An operator value outside the six cases also ends in false.
                    default:
                        break;
                }
            }
            return false;
        }
    }
}
