/*
 * Component holding an app id string, editable on a GameObject.
 */
using UnityEngine;

public class IOSAppId : MonoBehaviour {
	
	public string appId = string.Empty;
}
