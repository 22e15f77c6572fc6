/*
 * Shows the pot in the middle of the table. ResetPotValue writes the value through
 * NumberFormatter.ValueToStringIntKMB and hides the whole object when the value is 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 桌子中间的底池
/// </summary>
public class MainPot : MonoBehaviour
{
    [SerializeField] private Text valueText;

    public void ResetPotValue(ulong value)
    {
        if (valueText != null)
        {
            valueText.text = NumberFormatter.ValueToStringIntKMB((uint)value, true);
        }
        // This runs even when valueText is not assigned, so a zero pot still hides the object.
        gameObject.SetActive(value > 0);
    }
}
