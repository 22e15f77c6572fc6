/*
 * Logs app events to the Facebook SDK: app activation, registration, level reached, checkout
 * start, purchase and purchase cancel. Each log method builds a fresh parameter dictionary keyed
 * by the SDK's parameter names and passes it with the event name.
 */
using System.Collections.Generic;
using Facebook;

public static class FBEvent
{
    public static void ActivateApp()
    {
        FB.ActivateApp();
    }

    public static void LogCompletedRegistrationEvent(string method)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters[FBAppEventParameterName.RegistrationMethod] = method;
        FB.AppEvents.LogEvent(FBAppEventName.CompletedRegistration, null, parameters);
    }

    public static void LogAchievedLevelEvent(string level)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters[FBAppEventParameterName.Level] = level;
        FB.AppEvents.LogEvent(FBAppEventName.AchievedLevel, null, parameters);
    }

    public static void LogInitiatedCheckoutEvent(string productId, string currencyType, int numItems, bool paymentInfoAvailable, string currency, double realMoney)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters[FBAppEventParameterName.ContentID] = productId;
        parameters[FBAppEventParameterName.ContentType] = currencyType;
        parameters[FBAppEventParameterName.NumItems] = numItems;
        // The flag is sent as 1 or 0 rather than as a bool.
        parameters[FBAppEventParameterName.PaymentInfoAvailable] = paymentInfoAvailable ? 1 : 0;
        parameters[FBAppEventParameterName.Currency] = currency;
        // Only the checkout event carries a value to sum, realMoney narrowed to float; the other
        // events pass null.
        FB.AppEvents.LogEvent(FBAppEventName.InitiatedCheckout, (float)realMoney, parameters);
    }

    public static void LogPurchasedEvent(string productId)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters[FBAppEventParameterName.ContentID] = productId;
        FB.AppEvents.LogEvent(FBAppEventName.Purchased, null, parameters);
    }

    public static void LogPurchaseCancelledEvent(string productId)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters[FBAppEventParameterName.ContentID] = productId;
        // Uses a plain event-name string instead of an FBAppEventName constant.
        FB.AppEvents.LogEvent("purchase_cancelled", null, parameters);
    }
}
