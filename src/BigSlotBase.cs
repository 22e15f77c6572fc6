/*
 * Subclass of SlotBase with an empty constructor and no added members.
 */
using UnityEngine;

public class BigSlotBase : SlotBase
{
    public BigSlotBase()
    {
    }
}
