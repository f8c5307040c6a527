/*
 * Combines the bound values with AggregateOperator, And or Or; for example, true and false give
 * false under And and true under Or.
 */
using System;
using System.Globalization;
using System.Linq;
namespace InstallerCommon.Ui.Converters {
    public class BooleanAggregateMultiConverter : BaseMultiValueConverter {
        public BooleanOperator? AggregateOperator {
            get;
            set;
        }
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            bool result = false;
            // The result is false when values is null or empty, when no operator is set, or when
            // any value is not a bool, such as an unset value while bindings are still resolving.
            if (values != null) {
                if (AggregateOperator.HasValue && values.Length > 0) {
                    if (values.All(v => v is bool)) {
                        var bools = values.Cast<bool>();
                        switch (AggregateOperator) {
                            case BooleanOperator.And:
                                result = bools.Aggregate((aggregated, nextValue) => aggregated & nextValue);
                                break;
                            case BooleanOperator.Or:
                                result = bools.Aggregate((aggregated, nextValue) => aggregated | nextValue);
                                break;
                            default:
                                // Reached only for an operator value other than And or Or, since a
                                // missing operator was already ruled out above.
                                throw new NullReferenceException("Property 'AggregateOperator' not set.");
                        }
                    }
                }
            }
            return result;
        }
    }
}
