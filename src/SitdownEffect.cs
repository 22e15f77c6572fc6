/*
 * Tracks live sit-down effects in EffectManager.otherSitdownEffects. When the last one is
 * destroyed, the "sitdowneffect" asset is unloaded if the AssetManager still exists.
 */
using UnityEngine;

public class SitdownEffect : MonoBehaviour {

	void Start ()
	{
		Singleton<EffectManager>.Instance.otherSitdownEffects.Add (gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDestroy ()
	{
		Singleton<EffectManager>.Instance.otherSitdownEffects.Remove (gameObject);
		if (Singleton<EffectManager>.Instance.otherSitdownEffects.Count == 0 && MonoBehaviorSingleton<AssetManager>.Instance != null){
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("sitdowneffect");
		}
	}

}
