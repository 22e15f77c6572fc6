/*
 * Destroys its object once EffectComplated has been called count times.
 */
using UnityEngine;

public class ChatAnimationEvent : MonoBehaviour
{
	public int count;

	void Start ()
	{

	}

	public void EffectComplated ()
	{
		count--;
		if (count <= 0) {
			Destroy (gameObject);
		}
	}
}
