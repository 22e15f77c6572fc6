/*
 * Tracks live VIP sit-down effects in EffectManager.vipSitdownEffects. When the last one is
 * destroyed, the "vipsitdowneffect" asset is unloaded if the AssetManager still exists.
 */
using UnityEngine;

public class VIPSitdownEffect : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Singleton<EffectManager>.Instance.vipSitdownEffects.Add(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy ()
	{
		Singleton<EffectManager>.Instance.vipSitdownEffects.Remove(gameObject);
		if (Singleton<EffectManager>.Instance.vipSitdownEffects.Count == 0 && MonoBehaviorSingleton<AssetManager>.Instance != null){
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("vipsitdowneffect");
		}
	}
}
