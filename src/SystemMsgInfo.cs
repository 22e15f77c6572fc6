/*
 * Plain holder of a system message's fields. Every property is a string that starts null, and the
 * empty constructor assigns nothing.
 */
using UnityEngine;

public class SystemMsgInfo
{
    public SystemMsgInfo()
    {
    }

    public string fid { get; set; }
    public string id { get; set; }
    public string msg { get; set; }
    public string status { get; set; }
    public string time { get; set; }
    public string type { get; set; }
    public string uid { get; set; }
    public string utype { get; set; }
    public string value { get; set; }
    /// <summary>
    /// formatMassage is its own slot; it is not derived from msg here.
    /// </summary>
    public string formatMassage { get; set; }
    public string f_utype { get; set; }
    public string f_nickname { get; set; }
}
