/*
 * Colours a button's label every frame by whether the Button on the same object is interactable.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按钮可用和不可用时文字的颜色
/// </summary>
public class ButtonTextColor : MonoBehaviour
{
    public Color normal = Color.white;
    public Color disable = Color.grey;
    public Text text;

    private Button button;

    void Awake()
    {
        // Without a Button on this object, Update changes nothing.
        button = GetComponent<Button>();
    }

    void Update()
    {
        if (button != null && text != null)
        {
            text.color = button.interactable ? normal : disable;
        }
    }
}
