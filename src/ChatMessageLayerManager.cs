using UnityEngine;

/// <summary>
/// The room's chat message layer; interactionIds are the interactions a player can throw at another.
/// </summary>
public class ChatMessageLayerManager : MonoBehaviour
{
    public static int[] interactionIds = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
}
