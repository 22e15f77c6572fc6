/*
 * Holds service ids and in-app secrets for chip and coin purchases.
 */
using UnityEngine;

public class FortumoConstants  {

    public const string chipsServiceId = "";
    public const string chipsInAppSecret = "";

    public const string coinsServiceId = "";
    public const string coinsInAppSecret = "";
}
