/*
 * Animates a number in this object's Text from the value it shows toward a target, in at most
 * count steps spread over about time seconds. StartChange parses the shown text, computes the step
 * and starts the animation. Update then applies one step each time time / count seconds have
 * passed and writes the value with comma formatting. The step that reaches the target, or the step
 * numbered count, snaps to the target exactly.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 须在代码中手动移除GameSceneHall场景里面下挂的TextValueChange脚本
/// </summary>
public class TextValueChange : MonoBehaviour
{
    #region Variables

    [SerializeField]
    float time = 0.75f;
    [SerializeField]
    ulong count = 12;

    bool isStart = false;
    bool isAdd = true;
    ulong endValue = 0;
    ulong currentValue = 0;
    Text text;

    ulong step = 0;
    float perTime = 0;
    /// <summary>
    /// Steps taken in the current animation; reaching count forces the target, and it is reset to 0
    /// whenever an animation ends.
    /// </summary>
    ulong changeCount = 0;
    #endregion

    #region Methods

    void Start()
    {
        this.text = this.gameObject.GetComponent<Text>();
    }

    void Update()
    {
        if (this.isStart)
        {
            // perTime is reset to 0 rather than keeping the surplus, and the step is applied one
            // frame after the threshold is crossed, so each step takes at least time / count plus
            // a frame.
            if (this.perTime >= this.time / this.count)
            {
                this.perTime = 0;
                ++this.changeCount;
                if (this.isAdd)
                {
                    this.currentValue += this.step;
                    if (this.currentValue >= this.endValue)
                    {
                        this.currentValue = this.endValue;
                        this.isStart = false;
                        changeCount = 0;
                    }
                }
                else
                {
                    this.currentValue -= step;
                    if (this.currentValue <= this.endValue)
                    {
                        this.currentValue = this.endValue;
                        this.isStart = false;
                        changeCount = 0;
                    }
                }

                if (changeCount >= count)
                {
                    this.currentValue = this.endValue;
                    this.isStart = false;
                    changeCount = 0;
                }

                this.SetTextValue(this.currentValue);
            }
            else
            {
                this.perTime += Time.deltaTime;
            }
        }
    }

    void SetTextValue(ulong value)
    {
        if (this.text == null)
        {
            this.text = this.gameObject.GetComponent<Text>();
        }
        this.text.text = NumberFormatter.ValueToStringAddCommaMoney(value);
    }

    public void SetEndValue(ulong value){
		this.endValue = value;
    }

    public void StartChange(ulong value)
    {
        if (this.text == null)
        {
            this.text = this.gameObject.GetComponent<Text>();
        }
        
        this.currentValue = NumberFormatter.StringToLong(this.text.text);
        this.endValue = value;
        // A target at or below the shown value is written at once without animating.
        if (this.currentValue >= this.endValue)
        {
            this.currentValue = this.endValue;
            this.SetTextValue(this.currentValue);
        }
        else
        {
            ulong offset = 0;
            if (this.currentValue > this.endValue)
            {
                // 减
                offset = this.currentValue - this.endValue;
            }
            else if (this.currentValue < this.endValue)
            {
                offset = this.endValue - this.currentValue;
                this.isAdd = true;
            }
            // e.g. from 100 to 1300 with no steps taken: an offset of 1200 over 12 steps gives 100
            // per step; an offset of 5 over 12 divides to 0 and is raised to 1.
            ulong newStep = 0;
            // Guards the division: with count at or below the steps already taken, the whole
            // offset is one step.
            if (this.count <= this.changeCount)
            {
                newStep = offset;
            }
            else{
                 newStep = offset / (count - changeCount);
            }
           

            if (newStep == 0)
            {
                newStep = 1;
            }
            this.step = newStep;
            this.isStart = true;
        }
    }

    #endregion
}
