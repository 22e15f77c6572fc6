/*
 * Applies one uniform scale to every direct child, leaving this object and any deeper descendants
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectScale : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ResetScale (float scaleValue)
	{
		for (int i = 0; i < transform.childCount; i++) {
			GameObject childGameObj = transform.GetChild (i).gameObject;
			if (childGameObj != null) {
				Transform childTransform = childGameObj.GetComponent<Transform> ();
				// For example, ResetScale(0.5f) sets each child's localScale to (0.5, 0.5, 0.5).
				childTransform.localScale = new Vector3 (scaleValue, scaleValue, scaleValue);
			}
		}
	}
}
