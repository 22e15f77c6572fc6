/*
 * Activates its game object when Refresh gets true, and deactivates it when Refresh gets false.
 */
using UnityEngine;

public class ActivityDecorationController : MonoBehaviour
{
	public void Refresh(bool isDisappear)
	{
		gameObject.SetActive(isDisappear);
	}
}
