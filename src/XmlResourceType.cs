/// <summary>
/// Kinds of XML resource configuration, numbered 0 to 9 in declaration order;
/// kXmlResourceTypeVipConfig, at 0, is the default value.
/// </summary>
public enum XmlResourceType
{
    kXmlResourceTypeVipConfig = 0,
    kXmlResourceTypeGiftConfig = 1,
    kXmlResourceTypeExpConfig = 2,
    kXmlResourceTypeChestConfig = 3,
    kXmlResourceTypeChestTreasureConfig = 4,
    kXmlResourceTypeVipExperienceConfig = 5,
    kXmlResourceTypeExpressionConfig = 6,
    kXmlResourceTypeLoadingTips = 7,
    kXmlResourceTypeStoreTips = 8,
    kXmlResourceTypeFAQ = 9,
}
