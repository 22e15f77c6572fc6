/*
 * Two-page rules popup for the big slot. Init fills in localized text, wires the close button and
 * the press, drag and drag-end listeners on node, and enables elastic scrolling where text is
 * taller than its box. A mostly horizontal swipe in either direction flips between the pages.
 * Closing clears BigSlotManage's rule-view flag and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 规则界面
/// </summary>
public class BigRuleView : BaseView{

    //page01
    public GameObject page01_obj;
    public GameObject page02_obj;

    public GameObject page01_circle;
    public GameObject page02_circle;

    //page01 规则2个
    public Text[] page01Txt;

    //page02 规则2个
    public Text[] page02Txt;

    public Button closeBtn;

    public GameObject node;

    /// <summary>
    /// Set on press with exactly one touch.
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// Overwritten on every drag event by MyOnDragStart, which is registered as onDrag, so at drag
    /// end it holds the last touch position.
    /// </summary>
    private Vector3 currentPos;
    /// <summary>
    /// Persists between swipes and is reset to none only inside ChangePage.
    /// </summary>
    private MoveDirection dir;
    

    protected override void Init()
    {
        page01_obj.SetActive(true);
        page02_obj.SetActive(false);
        closeBtn.onClick.AddListener(() =>
        {
            CloseWindow();
        });

        UUIEventListener.Get(node).onDrag = MyOnDragStart;
        UUIEventListener.Get(node).onDragEnd = MyOnDragEnd;
        UUIEventListener.Get(node).onDown = Press;

        string freeSpins01 = LocalizeString.LocalizeStringKey("hall_slot_machine_free_spins01");
        string freeSpins02 = LocalizeString.LocalizeStringKey("hall_slot_machine_free_spins02");
        string scatterDesc = LocalizeString.LocalizeStringKey("hall_slot_machine_scatter_desc");//scatter
        string ruleDesc = LocalizeString.LocalizeStringKey("hall_slot_machine_rule_desc");//rule desc

        //page01
        page01Txt[0].text = freeSpins01;
        // The scatter description followed by three lines, each a count pair of "3-5", "4-10" or
        // "5-20" followed by the freeSpins02 text.
        page01Txt[1].text = scatterDesc + "\n3-5 " + freeSpins02 + "\n4-10 " + freeSpins02 + "\n5-20 " + freeSpins02;
        page01Txt[2].text = LocalizeString.LocalizeStringKey("hall_slot_machine_wild");
        // The formatted amounts 10000, 1000, 100 and 10 are paired with the prefixes 5, 4, 3 and 2
        // in page01Txt[3].
        string wild5value = NumberFormatter.ValueToStringAddCommaMoney(10000, true);
        string wild4value = NumberFormatter.ValueToStringAddCommaMoney(1000, true);
        string wild3value = NumberFormatter.ValueToStringAddCommaMoney(100, true);
        string wild2value = NumberFormatter.ValueToStringAddCommaMoney(10, true);
        page01Txt[3].text = LocalizeString.LocalizeStringKey("hall_slot_machine_wild_desc") + "\n5-" + wild5value + "\n4-" + wild4value + "\n3-" + wild3value + "\n2-" + wild2value;
        //page02
        page02Txt[2].text = LocalizeString.LocalizeStringKey("hall_slot_machine_rules_title");
        page02Txt[3].text = ruleDesc+"\n"+LocalizeString.LocalizeStringKey("hall_slot_machine_line_rule01") +"\n"+ LocalizeString.LocalizeStringKey("hall_slot_machine_line_rule02");
        
        GameObjectUtility.ThaiTextFont(page01Txt[0]);
        GameObjectUtility.ThaiTextFont(page01Txt[1]);
        GameObjectUtility.ThaiTextFont(page01Txt[2]);
        GameObjectUtility.ThaiTextFont(page01Txt[3]);
        GameObjectUtility.ThaiTextFont(page01Txt[4]);
        GameObjectUtility.ThaiTextFont(page02Txt[2]);
        GameObjectUtility.ThaiTextFont(page02Txt[3]);

        // When the text's preferred height exceeds the limit, the scroll view becomes Elastic and
        // its content takes the text height. For example, preferredHeight 400 yields content 400
        // high, while shorter text leaves the prefab's settings unchanged.
        if(page02Txt[3].GetComponent<Text>().preferredHeight > 260)
        {
            Transform scrollView = gameObject.transform.FindChild("Rule02/RulesDescScrollView");
            scrollView.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;

            RectTransform rectTransform = gameObject.transform.FindChild("Rule02/RulesDescScrollView/Viewport/Content").GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0,page02Txt[3].GetComponent<Text>().preferredHeight);
        }
        
        if (page01Txt[3].GetComponent<Text>().preferredHeight > 270)
        {
            Transform scrollView = gameObject.transform.FindChild("Rule01/Wild/WildDescScrollView");
            scrollView.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;

            RectTransform rectTransform = gameObject.transform.FindChild("Rule01/Wild/WildDescScrollView/Viewport/Content").GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0, page01Txt[3].GetComponent<Text>().preferredHeight);
        }
        if (page01Txt[1].GetComponent<Text>().preferredHeight > 270)
        {
            Transform scrollView = gameObject.transform.FindChild("Rule01/FreeSpins/FreeSpinsDescScrollView");
            scrollView.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;

            RectTransform rectTransform = gameObject.transform.FindChild("Rule01/FreeSpins/FreeSpinsDescScrollView/Viewport/Content").GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(0, page01Txt[1].GetComponent<Text>().preferredHeight);
        }
    }

    protected override void CloseWindow()
    {
        // Clears BigSlotManage's rule-view flag before destroying the popup.
        Singleton<BigSlotManage>.Instance.isHasRuleView = false;
        Destroy(this.gameObject);
    }

    void MyOnDragStart(GameObject go)
    {
        if (Input.touchCount == 1)
        {
            currentPos = Input.touches[0].position;
        }
    }

    private void Press(GameObject obj)
    {
        if (Input.touchCount == 1)
        {
            startPos = Input.touches[0].position;
        }
    }

    /// <summary>
    /// Example: start (100,200) and current (40,220) give valueX -60, and since 60 &gt; 20 the
    /// direction becomes Left. A vertical-dominant or zero swipe leaves dir unchanged.
    /// </summary>
    void MyOnDragEnd(GameObject go)
	{		
		float valueX = currentPos.x - startPos.x;
		float valueY = currentPos.y - startPos.y;
		if(currentPos.x - startPos.x > 0 && Mathf.Abs(valueX) > Mathf.Abs(valueY))
		{
			dir = MoveDirection.Right;
		}
		else if(currentPos.x - startPos.x < 0 && Mathf.Abs(valueX) > Mathf.Abs(valueY))
		{
			dir = MoveDirection.Left;
		}
		
		
		// Left and Right both call ChangePage, so either direction flips the page.
		switch(dir)
		{
		case MoveDirection.Left:
            ChangePage();
			break;
		case MoveDirection.Right:
            ChangePage();
			break;
		case MoveDirection.none:
			break;
		}
	}

    /// <summary>
    /// Toggles between the two pages, dims the inactive page's indicator to alpha 0.5 and resets
    /// dir to none.
    /// </summary>
    void ChangePage()
    {
        if (page01_obj.activeSelf)
        {
            dir = MoveDirection.none;
            //page02 active
            page01_obj.SetActive(false);
            page02_obj.SetActive(true);
            //icon 
            page01_circle.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            page02_circle.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            dir = MoveDirection.none;
            //page01 active
            page01_obj.SetActive(true);
            page02_obj.SetActive(false);
            //icon 
            page01_circle.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            page02_circle.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
    }


}
