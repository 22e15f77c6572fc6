/*
 * Fills one row of the slot rule list with up to three symbol images and a description text. Each
 * Set overload applies the Thai font helper to the labels it touches. The six-argument Set shows a
 * text label in place of any image whose sprite is null. The one-string Set changes only the
 * description, so a row that already exists can be refreshed when the bet changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotRuleCell : BaseView
{
    private byte rewardType;

    public Image image01;

    public Image image02;

    public Image image03;

    public Text desc;

    public Text image02Text;

    public Text image03Text;

    /// <summary>
    /// Write-only: values outside 1 to 9 are ignored and the previous value stays.
    /// </summary>
    public byte RewardType
    {
        set
        {
            if (value >= 1 && value <= 9)
            {
                rewardType = value;
            }
        }
    }

    public void Set(Sprite tex1, Sprite tex2, Sprite tex3, string text)
    {
        image01.sprite = tex1;
        image02.sprite = tex2;
        image03.sprite = tex3;
        desc.text = text;
        GameObjectUtility.ThaiTextFont(desc);
    }

    /// <summary>
    /// A null sprite hides its image and shows the matching label with the given text; a non-null
    /// sprite shows the image and hides the label.
    /// </summary>
    public void Set(Sprite tex1, Sprite tex2, Sprite tex3, string desc, string text02, string text03)
    {
        GameObjectUtility.ThaiTextFont(this.desc);
        GameObjectUtility.ThaiTextFont(image02Text);
        GameObjectUtility.ThaiTextFont(image03Text);

        image01.sprite = tex1;
        this.desc.text = desc;
        if (tex2 == null)
        {
            image02.gameObject.SetActive(false);
            image02Text.gameObject.SetActive(true);
            image02Text.text = text02;
        }
        else
        {
            image02Text.gameObject.SetActive(false);
            image02.gameObject.SetActive(true);
            image02.sprite = tex2;
        }
        if (tex3 == null)
        {
            image03.gameObject.SetActive(false);
            image03Text.gameObject.SetActive(true);
            image03Text.text = text03;
        }
        else
        {
            image03Text.gameObject.SetActive(false);
            image03.gameObject.SetActive(true);
            image03.sprite = tex3;
        }


       
    }

    /// <summary>
    /// Leaves the images untouched; used when only the amount text needs to change.
    /// </summary>
    public void Set(string value)
    {
        GameObjectUtility.ThaiTextFont(desc);
        desc.text = value;
    }

}
