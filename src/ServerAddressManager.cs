/*
 * Builds server URLs from the shared protocol (ProtocolDefault) and domain (DomainDefault), plus a
 * path and a file name from PathDefault and ServerFileNameDefault. Every URL except
 * XmlResourcePath is assembled by ServerUrl.GetServerUrl. XmlResourcePath joins the pieces by
 * hand. XML config URLs pick their file name by resource type through XmlFileName.
 */
using UnityEngine;

public class ServerAddressManager : Singleton<ServerAddressManager>
{
    /// <summary>
    /// Both properties read the singletons on every access, so a change to the protocol or domain
    /// shows in the next URL.
    /// </summary>
    public string BaseFilePath
    {
        // Gives the same host and resource base path as XmlResourcePath, but formatted by
        // ServerUrl with an empty file name.
        get { return new ServerUrl(Singleton<ProtocolDefault>.Instance.http, Singleton<DomainDefault>.Instance.domain, PathDefault.resourceBasePath, string.Empty).GetServerUrl(); }
    }

    public string XmlResourcePath
    {
        // Protocol, "://", domain, "/" and resourceBasePath are concatenated directly, with no
        // separator added after the path.
        get { return Singleton<ProtocolDefault>.Instance.http + "://" + Singleton<DomainDefault>.Instance.domain + "/" + PathDefault.resourceBasePath; }
    }

    public static string GetAmfUrl()
    {
        return new ServerUrl(Singleton<ProtocolDefault>.Instance.http, Singleton<DomainDefault>.Instance.domain, PathDefault.amfPath, ServerFileNameDefault.amfGateway).GetServerUrl();
    }

    public static string IAPReceiptUrl()
    {
        return new ServerUrl(Singleton<ProtocolDefault>.Instance.http, Singleton<DomainDefault>.Instance.domain, PathDefault.iapPath, ServerFileNameDefault.iapFile).GetServerUrl();
    }

    public static string GetXmlConfigUrl(XmlResourceType type)
    {
        // The file name comes from XmlFileName, so an unlisted type passes an empty name to
        // ServerUrl.
        return new ServerUrl(Singleton<ProtocolDefault>.Instance.http, Singleton<DomainDefault>.Instance.domain, PathDefault.resourceConfigPath, XmlFileName(type)).GetServerUrl();
    }

    /// <summary>
    /// Maps each of the ten listed config types to its ServerFileNameDefault name.
    /// </summary>
    static string XmlFileName(XmlResourceType type)
    {
        switch (type)
        {
            case XmlResourceType.kXmlResourceTypeVipConfig:
                return ServerFileNameDefault.vipFile;
            case XmlResourceType.kXmlResourceTypeGiftConfig:
                return ServerFileNameDefault.giftFile;
            case XmlResourceType.kXmlResourceTypeExpConfig:
                return ServerFileNameDefault.expFile;
            case XmlResourceType.kXmlResourceTypeChestConfig:
                return ServerFileNameDefault.chestFile;
            case XmlResourceType.kXmlResourceTypeChestTreasureConfig:
                return ServerFileNameDefault.chestTreasureFile;
            case XmlResourceType.kXmlResourceTypeVipExperienceConfig:
                return ServerFileNameDefault.vipExperienceFile;
            case XmlResourceType.kXmlResourceTypeExpressionConfig:
                return ServerFileNameDefault.expressionFile;
            case XmlResourceType.kXmlResourceTypeLoadingTips:
                return ServerFileNameDefault.loadingTipFile;
            case XmlResourceType.kXmlResourceTypeStoreTips:
                return ServerFileNameDefault.storeTipFile;
            case XmlResourceType.kXmlResourceTypeFAQ:
                return ServerFileNameDefault.FAQFile;
            // Any other type gives an empty file name rather than an error.
            default:
                return string.Empty;
        }
    }
}
