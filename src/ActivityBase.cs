/*
 * Holds an activity id and its start and end times.
 */
using UnityEngine;

public class ActivityBase
{
    public int id { get; set; }
    public long startDate { get; set; }
    public long endDate { get; set; }
}
