/// <summary>
/// Two ways, And and Or, of combining boolean results.
/// </summary>
public enum BooleanOperator
{
    And,
    Or
}
