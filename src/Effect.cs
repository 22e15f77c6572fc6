/*
 * Destroys its object, or its parent, once the number of completion calls reaches playCounts. It
 * also destroys its object whenever it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Effect : MonoBehaviour
{
	public int playCounts =1;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void EffectComplated()
	{
		playCounts--;
		if(playCounts == 0)
		{ 
			// With the default playCounts of 1, the first completion call destroys the object.
			Destroy(gameObject);
		}
	}

	public void EffectComplatedDetroyParent()
	{
		playCounts--;
		if (playCounts == 0) {
			Destroy (gameObject.transform.parent.gameObject);
		}
	}

	void OnDisable()
	{
		Destroy (gameObject);
	}
}
