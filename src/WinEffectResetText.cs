/*
 * Holds references into the winner effect prefab. Start localizes the winner label, and Reset,
 * called by EffectManager.ShowPlayerWin, toggles the chips object and scales the effect to 1.5 for
 * the own seat.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinEffectResetText : MonoBehaviour {

    public Text winner;
    public GameObject chips;
    public GameObject CardType;
    public GameObject winEffect;

	void Start () {
        GameObjectUtility.ThaiTextFont(winner,null);
        winner.text = LocalizeString.LocalizeStringKey("Winner");
	}

    public void Reset(bool isSelf, bool haveChips)
    {
        chips.SetActive(haveChips);
        if (isSelf)
        {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1f);
        }
        else
        {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
    }
	

	void Update () {
	
	}
}
