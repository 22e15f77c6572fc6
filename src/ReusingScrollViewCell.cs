using UnityEngine;

/// <summary>A row of a ReusingScrollView; index is the data item it shows.</summary>
public class ReusingScrollViewCell : MonoBehaviour
{
    public int index;
}
