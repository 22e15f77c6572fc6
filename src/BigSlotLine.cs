/*
 * Drives the highlight masks, frames and special masks that show one payline on the slot board.
 * Awake sorts child Mask components into normal masks and special masks keyed by a one-character
 * suffix. SetColor must run after Awake and before Show(byte) or HideImmediately: it tints every
 * part with this line's colour and fills the five frame slots. Show(byte) then reveals masks up to
 * a count, and the manager's frameHandle event calls HideImmediately to hide everything. The line
 * subscribes to that event in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BigSlotLine : BaseView {
    public byte index;
    private List<Mask> maskList;
    [HideInInspector]
    public GameObject[] frameObjs;
    /// <summary>
    /// Last count passed to Show(byte); it picks the one mask that is left unmasked and
    /// transparent.
    /// </summary>
    byte maskIndex = 0;
    /// <summary>
    /// Special masks keyed by the last character of their object name; Show(byte) parses that key
    /// as an integer, so it must be a digit.
    /// </summary>
    Dictionary<string,GameObject> specalMask;

    /// <summary>
    /// Masks whose name contains "Specal" go into the dictionary and all others go into maskList in
    /// GetComponentsInChildren order; two special masks with the same last character make
    /// Dictionary.Add throw.
    /// </summary>
    void Awake() {
        maskList = new List<Mask>();
        specalMask =  new Dictionary<string, GameObject>();
        frameObjs = new GameObject[5];
        Mask[] masks = gameObject.GetComponentsInChildren<Mask>();
        for (int i = 0; i < masks.Length; i++) {
            if (masks[i].name.Contains("Specal")) {
                string key = masks[i].name.Substring(masks[i].name.Length - 1);
                specalMask.Add(key,masks[i].gameObject);
              
            } else {
                maskList.Add(masks[i]);
            }
          
        }
        // Lets the manager hide this line through frameHandle; OnDestroy removes the same handler.
        Singleton<BigSlotManage>.Instance.frameHandle += HideImmediately;
    }

    /// <summary>
    /// Masks 0..num are activated opaque and the rest deactivated; num must be below maskList.Count
    /// because maskList[num] is indexed directly. For example, num = 2 activates masks 0 to 2,
    /// leaves mask 2 unmasked and clear, turns frames 0 and 1 on, and shows special masks keyed "1"
    /// to "3".
    /// </summary>
    public void Show(byte num) {
        maskIndex = num;
        for (int i = 0; i < maskList.Count; i++) {
            if (maskList[i] != null) {
                if (i < maskIndex + 1) {
                    maskList[i].gameObject.SetActive(true);
                    maskList[i].enabled = true;
                    maskList[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);

                } else {
                    maskList[i].gameObject.SetActive(false);
                }
            }
        }

        // The mask at the current count is drawn with masking off and zero alpha, after the loop
        // has made it opaque.
        maskList[maskIndex].enabled = false;
        maskList[maskIndex].GetComponent<Image>().color = new Color(1, 1, 1, 0);
        for (int i = 0; i < frameObjs.Length; i++) {
            if (frameObjs[i] != null) {
                if (i < maskIndex) {
                    frameObjs[i].SetActive(true);
                } else {
                    frameObjs[i].SetActive(false);
                }
            }
        }
        // Special masks are only switched on here, never off; one shown by an earlier call stays
        // visible until HideImmediately or SetColor hides it.
        if (specalMask.Count>0) {
            foreach (string key in specalMask.Keys) {
                if ((maskIndex + 1) >= System.Convert.ToInt32(key)) {
                    specalMask[key].SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Initial view: only the first mask is active, unmasked and transparent, and every special
    /// mask is shown.
    /// </summary>
    public void Show() {

        for (int i = 0; i < maskList.Count; i++) {
            if (maskList[i] != null) {
                if (i == 0) {
                    maskList[i].gameObject.SetActive(true);
                    maskList[i].enabled = false;
                    maskList[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);

                } else {
                    maskList[i].gameObject.SetActive(false);
                }
            }
        }
        if (specalMask.Count > 0) {
            foreach (string key in specalMask.Keys) {
                specalMask[key].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Child names are built from index, so index 0 looks for "LineType01" and the frames "Frame01"
    /// to "Frame05". The colour is colors[index], so the manager's colour list must already be
    /// loaded.
    /// </summary>
    public void SetColor() {
        for (int i = 0; i < maskList.Count; i++) {
            // Only masks that contain this line's child are tinted and hidden; other masks keep
            // their state.
            Transform lineType = maskList[i].transform.FindChild("LineType0" + (index + 1));
            if (lineType != null) {
                lineType.GetComponent<Image>().color = Singleton<BigSlotManage>.Instance.colors[index].color;
                maskList[i].gameObject.SetActive(false);
            }
        }
        if (specalMask.Count > 0) {
            foreach (string key in specalMask.Keys) {
                Transform lineType = specalMask[key].transform.FindChild("LineType0" + (index + 1));
                if (lineType != null) {
                    lineType.GetComponent<Image>().color = Singleton<BigSlotManage>.Instance.colors[index].color;
                    specalMask[key].SetActive(false);
                }
            }
        }

        // frameObjs is only filled here; Awake leaves all five slots null.
        for (int i = 0; i < frameObjs.Length; i++) {
            frameObjs[i] = transform.FindChild("Frame0" + (i + 1)).gameObject;
            if (frameObjs[i] != null) {
                frameObjs[i].GetComponent<Image>().color = Singleton<BigSlotManage>.Instance.colors[index].color;
                frameObjs[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each frame slot is used without a null check, so this depends on SetColor having filled
    /// frameObjs.
    /// </summary>
    public void HideImmediately() {
        for (int i = 0; i < frameObjs.Length; i++) {
            frameObjs[i].SetActive(false);
           
        }
        for (int i = 0; i < maskList.Count; i++) {
            maskList[i].gameObject.SetActive(false);
        }
        if(specalMask.Count>0){
            foreach (string key in specalMask.Keys) {
                specalMask[key].SetActive(false);
            }
        }
        
    }

    void OnDestroy() {
        Singleton<BigSlotManage>.Instance.frameHandle -= HideImmediately;
    }
}
