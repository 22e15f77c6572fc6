/// <summary>
/// Numeric kind codes for props; the listed values run from 2 to 6.
/// </summary>
public enum PropType
{
    kPropTypeExp = 2,
    kPropTypeChest = 3,
    kPropTypeExpression = 4,
    kPropTypeStoreTip = 5,
    kPropTypeVIPExperienceCard = 6,
}
