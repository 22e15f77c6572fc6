/*
 * Names the server scripts and config resource files the client requests. Every entry except
 * wpFBLoginConfigFile is a mutable static that other code may reassign.
 */
using UnityEngine;

public class ServerFileNameDefault 
{
    /// <summary>
    /// As a const, this value is copied into each calling assembly at compile time, while the
    /// static fields below are read at run time.
    /// </summary>
    public const string wpFBLoginConfigFile = "app_config.php";
    public static string amfGateway = "gateway.php";
    public static string loginFile = "login.php";
    public static string iapFile = "purchase_verification.php";
    public static string vipFile = "config_vip2.res";
    public static string expFile = "config_expcard.res";
    public static string expressionFile = "config_expression.res";
    public static string chestFile = "config_chest.res";
    public static string chestTreasureFile = "config_chest_treasure.res";
    public static string loadingTipFile = "config_mobi_tips.res";
    public static string giftFile = "config_props_new.res";
    public static string storeTipFile = "config_text.res";
    public static string FAQFile = "config_faq.res";
    public static string vipExperienceFile = "config_vip_experience_card.res";
    public static string uuidCheck = "uuid_check.php";
    public static string uuidChange = "uuid_change.php";
}
