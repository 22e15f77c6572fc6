/*
 * Keeps EffectManager.selfWinEffects in step with the live self-win effect objects: each adds
 * itself on Start and removes itself on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelfWinEffect : MonoBehaviour {
	public GameObject otherEffect;
	public GameObject otherEffect2;

	void Start ()
	{
		Singleton<EffectManager>.Instance.selfWinEffects.Add(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDestroy ()
	{

		Singleton<EffectManager>.Instance.selfWinEffects.Remove(gameObject);
	}

}
