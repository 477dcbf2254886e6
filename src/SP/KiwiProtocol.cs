/*
 * Defines the server reply shapes read from JSON and static helpers that place request objects
 * into Kiwi_WWW.sendData. Each helper writes under a fixed key, so a second call of the same kind
 * before RequestData replaces the first in the batch. Different kinds travel together in one
 * batch.
 */
using UnityEngine;
using JsonFx.Json;
using CodeStage.AntiCheat.ObscuredTypes;

namespace SP
{
    public class RESPONSE
    {
        /// <summary>
        /// A section absent from the reply stays null; locally built error replies set only this
        /// one.
        /// </summary>
        public RESPONSE_COMMON RESPONSE_COMMON { get; set; }
        public RESPONSE_PURCHASE RESPONSE_PURCHASE { get; set; }

        public RESPONSE_TIME RESPONSE_TIME { get; set; }

        public RESPONSE_VERSION RESPONSE_VERSION { get; set; }
        
        /// <summary>
        /// R0010 is set locally on timeout or network error; R0100 is the success code the purchase
        /// handler checks.
        /// </summary>
        public enum RESULT { R0000, R0010, R0100, R0110 }
        
    }

    public class RESPONSE_PURCHASE
    {
        public RESPONSE.RESULT result;
    }
    public class RESPONSE_COMMON
    {
        public string serverVersion;
        public RESPONSE.RESULT result;
    }

    public class RESPONSE_TIME
    {
        public int time;
    }

    public class RESPONSE_VERSION
    {
        public string serverVersion;
    }

    public class REQUEST
    {
        public static void RequestPurchaseAndroid(string originalJson, string signature)
        {
            REQUEST_PURCHASE_ANDROID request = new REQUEST_PURCHASE_ANDROID();
            request.signature = signature;
            request.originalJson = originalJson;
            Kiwi_WWW.Instance.sendData["REQUEST_PURCHASE_ANDROID"] = request;
        }

        public static void RequestPurchaseiOS(string receipt)
        {
            REQUEST_PURCHASE_IOS request = new REQUEST_PURCHASE_IOS();
            request.receipt = receipt;
            Kiwi_WWW.Instance.sendData["REQUEST_PURCHASE_IOS"] = request;
        }

        public static void RequestTime()
        {
            // An empty object is sent, so the key alone identifies the request.
            Kiwi_WWW.Instance.sendData["REQUEST_TIME"] = new object();
        }

        public static void RequestVersion()
        {
            Kiwi_WWW.Instance.sendData["REQUEST_VERSION"] = new object();
        }
    }

    public class REQUEST_PURCHASE_ANDROID
    {
        public string signature;
        public string originalJson;
    }

    public class REQUEST_PURCHASE_IOS
    {
        public string receipt;
    }
}
