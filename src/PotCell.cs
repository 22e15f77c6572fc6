using System;
using Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bet level in the slot's level list: its bet, the bar of the chosen level, and the choice.
/// </summary>
public class PotCell : MonoBehaviour
{
    public SlotLevel Level;

    public Action changeSlotLevelHandel;

    [SerializeField]
    Text betText;

    [SerializeField]
    GameObject bar;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ChooseLevel);
    }

    public void IsShowBar()
    {
        bool chosen = Singleton<SlotManager>.Instance.slotLevel == Level;
        betText.text = NumberFormatter.ValueToStringAddCommaMoney(Singleton<SlotManager>.Instance.GetSlotLevelValue(Level));
        bar.SetActive(chosen);
        GetComponent<Toggle>().isOn = chosen;
    }

    void ChooseLevel()
    {
        Singleton<SlotManager>.Instance.SetSlotLevelValue(Level);
        foreach (PotCell cell in transform.parent.GetComponentsInChildren<PotCell>())
        {
            cell.IsShowBar();
        }
        if (changeSlotLevelHandel != null)
        {
            changeSlotLevelHandel();
        }
    }
}
