// Stand-in for the Facebook Unity SDK: the plugin components that carry its callbacks, and the
// names of the app events and their parameters.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    /// <summary>
    /// Declares no members here, unlike the SDK's IFacebook, which declares its calls such as login
    /// and app-event logging.
    /// </summary>
    public interface IFacebook
    {
    }

    public class FBComponentFactory
    {
        public const string gameObjectName = "UnityFacebookSDKPlugin";

        public static T GetComponent<T>() where T : MonoBehaviour
        {
            GameObject plugin = GameObject.Find(gameObjectName);
            if (plugin == null)
            {
                plugin = new GameObject(gameObjectName);
            }
            T component = plugin.GetComponent<T>();
            if (component == null)
            {
                component = plugin.AddComponent<T>();
            }
            return component;
        }
    }

    public sealed class AndroidFacebook : MonoBehaviour, IFacebook
    {
        readonly Queue<Action> callbacks = new Queue<Action>();

        internal void Later(Action callback)
        {
            callbacks.Enqueue(callback);
        }

        void Update()
        {
            int count = callbacks.Count;
            for (int i = 0; i < count; i++)
            {
                callbacks.Dequeue()();
            }
        }
    }

    /// <summary>
    /// Empty here, unlike the SDK's iOS class, which implements those calls.
    /// </summary>
    public sealed class IOSFacebook : MonoBehaviour, IFacebook
    {
    }

    public class FBAppEventName
    {
        public const string CompletedRegistration = "fb_mobile_complete_registration";
        public const string AchievedLevel = "fb_mobile_level_achieved";
        public const string InitiatedCheckout = "fb_mobile_initiated_checkout";
        public const string Purchased = "fb_mobile_purchase";
    }

    public class FBAppEventParameterName
    {
        public const string RegistrationMethod = "fb_registration_method";
        public const string Level = "fb_level";
        public const string ContentID = "fb_content_id";
        public const string ContentType = "fb_content_type";
        public const string NumItems = "fb_num_items";
        public const string PaymentInfoAvailable = "fb_payment_info_available";
        public const string Currency = "fb_currency";
    }
}
