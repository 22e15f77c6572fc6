/*
 * Connects a dish button and its child "fork" button to delegates that callers set. The dish click
 * passes this component's taskId and the fork click passes nothing. Start requires a Button on
 * this object and a child named "fork" with its own Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DishOnClick : MonoBehaviour
{
    public int taskId;

    public delegate void ClickDish(int taskId);
    public DishOnClick.ClickDish clickDishDelegate;

    public delegate void ClickFork();
    public DishOnClick.ClickFork clickForkDelegate;

    void Start()
    {
        Button dishBtn = gameObject.GetComponent<Button>();
        // Looks up the child by the exact name "fork"; if it is missing, Start throws.
        Button forkBtn = gameObject.transform.FindChild("fork").GetComponent<Button>();

        dishBtn.onClick.AddListener(DishClick);
        forkBtn.onClick.AddListener(ForkClick);
    }

    void DishClick()
    {
        // Clicks do nothing until a handler is assigned.
        if (clickDishDelegate != null)
        {
            this.clickDishDelegate(this.taskId);
        }
    }

    void ForkClick()
    {
        if(clickForkDelegate != null)
        {
            this.clickForkDelegate();
        }
    }
}
