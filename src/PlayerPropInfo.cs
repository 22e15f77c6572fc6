/*
 * Builds one prop entry from a dictionary of fields, converting each value to a typed property in
 * the constructor.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerPropInfo
{
    public PropertyBool IsSelected = new PropertyBool();

    public PlayerPropInfo(IDictionary data)
    {
        // Convert turns a null value into 0 and parses numeric strings such as "12". A non-numeric
        // string throws FormatException, which aborts construction.
        expireTime = Convert.ToInt64(data["expiretime"]);
        sendUid = Convert.ToInt32(data["senduid"]);
        // A direct cast: a value that is not a string throws InvalidCastException.
        sendUserName = (string)data["sendusername"];
        tId = Convert.ToInt32(data["tid"]);
        reciveTime = Convert.ToDouble(data["time"]);
    }

    public long expireTime { get; set; }
    public int sendUid { get; set; }
    public string sendUserName { get; set; }
    public int tId { get; set; }
    public double reciveTime { get; set; }

}
