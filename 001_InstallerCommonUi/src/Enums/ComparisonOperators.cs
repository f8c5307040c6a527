/*
 * The six comparison operators: equality, inequality and four ordering ones.
 */
namespace InstallerCommon.Ui.Enums
{
    public enum ComparisonOperators
    {
        Equal,
        NotEqual,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual
    }
}
