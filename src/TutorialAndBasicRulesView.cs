/*
 * Shows one of two pages, tutorial or basic rules: each Open method activates its own page,
 * deactivates the other and turns on that page's toggle; Close hands the popup's object to
 * PopupsManager to be removed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手教程和基本规则，两页切换
/// </summary>
[RequireComponent(typeof(Popup))]
public class TutorialAndBasicRulesView : MonoBehaviour
{
    public GameObject tutorial;
    public GameObject basicRule;
    public Toggle tutorialToggle;
    public Toggle basicRuleToggle;

    public void OpenTutorial()
    {
        tutorial.SetActive(true);
        basicRule.SetActive(false);
        tutorialToggle.isOn = true;
    }

    public void OpenBasicRule()
    {
        tutorial.SetActive(false);
        basicRule.SetActive(true);
        basicRuleToggle.isOn = true;
    }

    public void Close()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }
}
