/*
 * Handles the slot lever, a UI object dragged up and down along its anchored y between two bounds,
 * with a bar whose fill follows the lever's height. Drag events from the base class move the lever
 * by the finger's vertical delta and update the fill. On release, the lever tweens back to
 * originPos; a pull that ends near the bottom first calls FinishHandle. The isItween, isReset and
 * press flags, shared with the base class, keep new drags out while the lever is returning.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotTouchMove : TouchMoveBase {
    public Image bar;

    public float barLength;


    [HideInInspector]
    public bool isRokerEnable = false;

    [HideInInspector]
    public bool isAutoTen = false;

    [HideInInspector]
    public bool isAutoOnce = false;



    /// <summary>
    /// Offset added to the fill ratio. With sliderValue 0 and barLength 145, a lever at y -262.5
    /// gives (-262.5 + 335) / 145 = 0.5.
    /// </summary>
    public float sliderValue;


	/// <summary>
	/// The lever travels along anchored y from -335 at the bottom to -190 at the top.
	/// </summary>
	void Start () {
        maxValue = -190f;
        minValue = -335f;
        InitPos();

        isRokerEnable = true;

    }

    /// <summary>
    /// Keeps the fill in step with the lever while it returns, and clears isReset once the fill
    /// reaches 1.
    /// </summary>
    void Return()
    {
        float value = sliderValue + ((gameObject.GetComponent<RectTransform>().anchoredPosition3D.y - minValue) / (barLength * (1f - sliderValue)));
        bar.fillAmount = value;
        if (bar.fillAmount >= 1 && isReset)
        {
            isReset = false;
            bar.fillAmount = 1;

            
        }
    }

    
	void Update () 
    {
       
        // While either auto flag is set, the fill tracks the lever every frame, because drag input
        // is ignored then.
        if (isAutoTen||isAutoOnce)
        {
           
            float value = sliderValue + ((gameObject.GetComponent<RectTransform>().anchoredPosition3D.y - minValue) / (barLength * (1f - sliderValue)));
            bar.fillAmount = value;
        }

        if (isReset)
        {
            Return();
        }

    }


    /// <summary>
    /// Named as the oncomplete target of the short return tween; iTween finds it by name, so
    /// renaming it breaks that callback.
    /// </summary>
    void Reset()
    {
        isItween = false;
    }


    protected override void OnExit(GameObject obj)
    {
        
    }

    protected override void Ondrag(GameObject obj)
    {
        
        // Drags are ignored during auto play, while SlotView has disabled the lever, and while a
        // return tween runs.
        if (isAutoTen || !isRokerEnable || isAutoOnce||isItween)
        {
            return;
        }


        // Runs on every accepted drag event, not only on the first one.
        if (StartHandle != null)
        {
            StartHandle();
        }

        if (Input.touchCount == 1)
        {
            // The first event only records the finger; later events move the lever by the change
            // since the previous event.
            if (!press)
            {
                press = true;
                startFingerPos = Input.touches[0].position;
            }
            else
            {
                yMoveDistance = Input.touches[0].position.y - startFingerPos.y;
                startFingerPos = Input.touches[0].position;
               
                float newY = obj.GetComponent<RectTransform>().anchoredPosition3D.y + yMoveDistance;


                // Positions past either bound snap to that bound instead of adding the delta.
                if (newY >= maxValue)
                {
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(obj.GetComponent<RectTransform>().anchoredPosition3D.x,
                        maxValue, 0);
                }
                else if (newY <= minValue)
                {
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(obj.GetComponent<RectTransform>().anchoredPosition3D.x,
                        minValue, 0);
                }
                else
                {
                    obj.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, yMoveDistance, 0);
                    
                }

                float value = sliderValue + ((obj.GetComponent<RectTransform>().anchoredPosition3D.y - minValue) / (barLength * (1f - sliderValue)));
                bar.fillAmount = value;

            }

        }


    }


    protected override void Ondragoff(GameObject obj)
    {
       
        press = false;
        isReset = true;

        // Releasing exactly at the top starts no tween. Stopping at or below minValue + 100, which
        // is y -235, counts as a full pull: FinishHandle fires and the lever takes 1 s to return.
        // A shorter pull returns in 0.5 s and fires nothing.
        if (obj.GetComponent<RectTransform>().anchoredPosition3D.y != maxValue)
        {
            if (obj.GetComponent<RectTransform>().anchoredPosition3D.y <= (minValue + 100f))
            {
                isItween = true;
                if (FinishHandle != null)
                {
                    FinishHandle();
                } 
                iTween.MoveTo(obj, iTween.Hash("position", originPos, "time", 1f, "oncomplete", "FinishReturn", "islocal", false));
            }
            else
            {
                isItween = true;
                iTween.MoveTo(obj, iTween.Hash("position", originPos, "time", 0.5f, "oncomplete", "Reset", "islocal", false));
            }

        }

    }
}
