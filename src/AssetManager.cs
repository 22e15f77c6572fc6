/*
 * Loads named assets from Unity asset bundles fetched over WWW, keeping one shared
 * AssetLoadRequest per bundle name so later callers for the same bundle join or reuse it. Public
 * GetAssetBundle overloads funnel into LoadAssetBundle, which builds a request and hands it to
 * Load. A new bundle name is registered and loaded by the DownloadAndLoadAsset coroutine. A known
 * one either merges into the pending request or, if already finished, gets its callback at once.
 * When loading ends, the coroutine fires the stored callbacks through CallAssetLoadComplateds, and
 * Unload frees a bundle only while its request's isUsing flag is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs a Unity object with its callback; CallAssetLoadComplateds skips the pair once the object
/// compares equal to null, as destroyed Unity objects do.
/// </summary>
public class Requester
{
	public Object requester;
	public AssetManager.AssetLoadComplated callBack;
}

/// <summary>
/// One request per bundle: holds the loaded bundle, the cached assets and every callback waiting on
/// it, with extra callers merged in by AddAssetLoadRequester.
/// </summary>
public class AssetLoadRequest
{
	public const string texture2dBundleName_Commom = "spriteasset";

	public List<AssetManager.AssetLoadComplated> assetLoadComplateds = new List<AssetManager.AssetLoadComplated>();
	public List<Requester> requesters = new List<Requester>();
	
	public AssetBundle bundle {set;get;}
	public string path{private set; get;}
	public List<string> assetNames{private set; get;}
	public List<Object> assets{set;get;}
	public string bundleName{private set; get;}
	public object requester{private set; get;}
	public object userData{set; get;}
	public Object originalRequester{set; get;}
	public AssetManager.AssetLoadComplated assetLoadComplated{private set; get;}
	public bool loadFinished{set; get;}
	public double version{private set; get;}
	public int priority{set; get;}
	public AssetManager.AssetLoadFrom assetFrom{private set; get;}
	public bool willRemove{set; get;}
	/// <summary>
	/// Starts true, so AssetManager.Unload refuses this bundle until some callback pass has run and
	/// set it back to false.
	/// </summary>
	public bool isUsing = true;

	public AssetLoadRequest(AssetManager.AssetLoadFrom assetFrom, object requester, string bundleName , List<string> assetNames , AssetManager.AssetLoadComplated assetLoadComplated)
	{
		InitAssetLoadRequest(assetFrom, requester, null,bundleName, assetNames ,assetLoadComplated);
	}

	public AssetLoadRequest(AssetManager.AssetLoadFrom assetFrom, object requester,string path, string bundleName , List<string> assetNames , AssetManager.AssetLoadComplated assetLoadComplated)
	{
		InitAssetLoadRequest(assetFrom, requester,path, bundleName , assetNames ,assetLoadComplated);
	}
	void InitAssetLoadRequest(AssetManager.AssetLoadFrom assetFrom, object requester,string path, string bundleName , List<string> assetNames , AssetManager.AssetLoadComplated assetLoadComplated)
	{
		assets = new List<Object>();
		
		this.assetFrom = assetFrom;
		loadFinished = false;
		willRemove = false;
		// A null path falls back to the server base path plus the bundles folder;
		// DownloadAndLoadAsset appends bundleName to it to form the download URL.
		if(path != null)
			this.path = path;
		else
			this.path = Singleton<ServerAddressManager>.Instance.BaseFilePath + "AssetsBundles/";
		this.assetNames = assetNames;
		this.bundleName = bundleName;
		this.requester = requester;
		this.assetLoadComplated = assetLoadComplated;
		// The constructor's own callback becomes the first entry here; merged requests append
		// theirs after it.
		this.assetLoadComplateds.Add(assetLoadComplated);
	}

	/// <summary>
	/// Runs the object-bound callbacks first, then each plain callback not already owned by a
	/// Requester, so a callback paired with an object is not called twice. isUsing is true during
	/// each call, so an Unload of this bundle from inside a callback is refused.
	/// </summary>
	public void CallAssetLoadComplateds()
	{
		foreach(Requester item in requesters){
			if(item.requester != null && item.callBack != null){
				isUsing = true;
				item.callBack(this);
				isUsing = false;
			}
			
		}
		foreach(AssetManager.AssetLoadComplated item in assetLoadComplateds)
		{
			if(item != null && !requesters.Exists(r => r.callBack == item))
			{
				isUsing = true;
				item(this);
				isUsing = false;
			}
		}

		// Only the plain callbacks are cleared; the requesters list is kept, so a later call would
		// fire those again.
		assetLoadComplateds.Clear();
		
		Log.PrintLog(this.bundleName + " " + assetLoadComplateds.Count);
		
	}

	/// <summary>
	/// Returns null when the bundle is missing or lacks the name. Each cached texture with that
	/// name yields a new centre-pivot Sprite, and the last match wins; otherwise the texture is
	/// loaded from the bundle and cached for the next call.
	/// </summary>
	public Sprite GetSprite(string assetName)
	{
		if(!ExsitAsset(assetName))
			return null;

		Sprite re = null;
		foreach(Object item in assets)
		{
			if(item.name == assetName)
			{
				Texture2D t2d = item as Texture2D;
				if(t2d != null)
				{
					
					re = Sprite.Create(t2d,new Rect(0,0,t2d.width, t2d.height), new Vector2(0.5f,0.5f));
				}
			}
		}

		if(re == null)
		{
			Texture2D t2d =  bundle.LoadAsset(assetName) as Texture2D;
			if(t2d != null)
			{
				assets.Add(t2d);
				
				re = Sprite.Create(t2d,new Rect(0,0,t2d.width, t2d.height), new Vector2(0.5f,0.5f));
			}
		}

		return re;
	}

	/// <summary>
	/// False when no bundle is loaded; a name absent from the bundle is also logged.
	/// </summary>
	bool ExsitAsset(string aName)
	{
		if(bundle == null)
			return false;
		bool re = bundle.Contains(aName);
		if(re == false)
		{
			Log.PrintLog("加载了不存在的资源：" + aName + "  不在:" + bundleName);
		}
		return re;
	}

	/// <summary>
	/// Returns the first cached asset with the name; on a miss it loads from the bundle, renames
	/// the asset to the requested name and caches it, so the next lookup hits the cache.
	/// </summary>
	public Object GetObject(string assetName)
	{
		if(!ExsitAsset(assetName))
			return null;
		
		Object re = null;
		foreach(Object item in assets)
		{
			if(item != null && item.name == assetName)
			{
				re = item;
				return item;
			}
		}

		if(re == null)
		{
			Log.PrintLog("1no find:" + assetName);
			if(bundle != null)
				re = bundle.LoadAsset(assetName);
			if(re != null)
			{
				re.name = assetName;
				assets.Add(re);
			}
		}
		return re;
	}

	/// <summary>
	/// Merges a second request for the same bundle and ignores one for another bundle. Asset names
	/// and Requester objects are added without duplicates (Requester by reference), but the
	/// callback is appended even if already present.
	/// </summary>
	public void AddAssetLoadRequester(AssetLoadRequest req)
	{
		if(bundleName != req.bundleName)
			return;
		foreach(string name in req.assetNames)
		{
			if(!assetNames.Contains(name))
			{
				assetNames.Add(name);
			}
		}
		foreach(Requester name in req.requesters)
		{
			if(!requesters.Contains(name))
			{
				requesters.Add(name);
			}
		}
		this.assetLoadComplateds.Add(req.assetLoadComplated);
	}

	/// <summary>
	/// Unload(true) also destroys objects already loaded from the bundle, so references to cached
	/// assets become invalid.
	/// </summary>
	public void Unload()
	{
		assets.Clear();
		if(bundle != null)
		{
			bundle.Unload(true);
			bundle = null;	
		}
	}
}

public class AssetManager : MonoBehaviorSingleton<AssetManager>
{
	public delegate void AssetLoadComplated(AssetLoadRequest requester);
	public delegate void LoadAssetBundleComplate(AssetLoadRequest requester);
	public enum AssetLoadFrom{
		kAssetLoadFromResource,
		kAssetLoadFromAssetBundle,
		kAssetLoadFromOther,
	}

	/// <summary>
	/// Keyed by bundle name; an entry exists from the first request until Unload or a failed
	/// download removes it.
	/// </summary>
	Dictionary<string, AssetLoadRequest> assetRequsts = new Dictionary<string, AssetLoadRequest>();

	public void Init()
	{

	}

	public void Unload(string bundleName)
	{
		if(assetRequsts.ContainsKey(bundleName) && assetRequsts[bundleName].isUsing == false)
		{
			assetRequsts[bundleName].Unload();
			assetRequsts[bundleName] = null;
			assetRequsts.Remove(bundleName);
			Log.PrintLog("------------------------unload:" + bundleName);
		}
	}
	
	/// <summary>
	/// Returns true only for a new bundle name, which the caller must then start loading. An
	/// unfinished existing request absorbs req; a finished one is left untouched and the caller
	/// serves it.
	/// </summary>
	public bool Load(AssetLoadRequest req)
	{
		bool re = false;
		if(assetRequsts.ContainsKey(req.bundleName))
		{
			AssetLoadRequest asset = assetRequsts[req.bundleName];
			if(asset.loadFinished == false)
			{
				asset.AddAssetLoadRequester(req);	
			}
		}
		else
		{
			assetRequsts.Add(req.bundleName, req);
			re = true;
		}

		return re;
	}

	public void LoadAsset<T>(AssetLoadRequest item)where T: Object
	{
		StartCoroutine(DownloadAndLoadAsset<T>(item));
	}

	/// <summary>
	/// The resource branch loads requester.path cast to T, so a type mismatch adds null to assets.
	/// The bundle branch downloads only when no bundle is set yet.
	/// </summary>
	IEnumerator DownloadAndLoadAsset<T>(AssetLoadRequest requester) where T: Object
	{
		if(requester == null)
			yield break;

		WWW bundle = null;

		switch(requester.assetFrom)
		{
		case AssetLoadFrom.kAssetLoadFromResource:{
				Object tmpAsset = Resources.Load(requester.path) as T;
				requester.assets.Add(tmpAsset);
			break;
		}
		case AssetLoadFrom.kAssetLoadFromAssetBundle:{
				if(requester.bundle == null)
				{
					bundle = new WWW(requester.path + requester.bundleName);
					yield return bundle;	
					
					if(bundle.error == null){
						requester.bundle = bundle.assetBundle;
						// Drops names the bundle lacks, advancing i only on a kept name. With
						// ["a","x","b"] and x missing: a is kept at i=0, x is removed at i=1, and
						// i stays 1 to check b.
						int i = 0;
						while(i < requester.assetNames.Count)
						{
							string asn = requester.assetNames[i];
							bool find =  requester.bundle.Contains(asn);
							if(find)
								i++;
							else
							{
								requester.assetNames.RemoveAt(i);
							}
						}

						foreach(string assetName in requester.assetNames)
						{
							requester.willRemove = false;
							if(requester.willRemove == false)
							{
								// Renaming to the requested name lets GetObject and GetSprite find
								// the asset by that name later.
								Object asset = requester.bundle.LoadAsset(assetName);
								if(asset != null)
								{
									asset.name = assetName;
									requester.assets.Add(asset);
								}
								else
								{
									Log.PrintLog("no file : " + assetName);
								}
							}
							else
							{
								break;
							}
							
							if(requester == null)
								break;
						}
						// From here on, LoadAssetBundle answers new callers for this bundle
						// immediately instead of merging them.
						requester.loadFinished = true;
					}
					else{
						Log.PrintLog("AssetLoad error: " + bundle.error);
						// Removing the entry lets a later call start a fresh download; the
						// callbacks below still run, with no bundle and no assets.
						assetRequsts.Remove(requester.bundleName);
					}

				}
				break;
		}
		case AssetLoadFrom.kAssetLoadFromOther:{
			break;
		}
		}

		// Yielding a plain object waits one frame before the callbacks fire.
		yield return requester;

		if(requester != null && requester.willRemove == false)
		{
			requester.CallAssetLoadComplateds();
		}


		if(bundle != null )
		{
			bundle.Dispose();
		}
		
	}

	/// <summary>
	/// Single-name overload that reads from the shared default bundle.
	/// </summary>
	public void GetAssetBundle<T>(string assetName,AssetLoadComplated callBack) where T : Object
	{
		List<string> assetNames = new List<string>();
		assetNames.Add(assetName);
		LoadAssetBundle<T>(assetNames, AssetLoadRequest.texture2dBundleName_Commom, callBack);
	}

	public void GetAssetBundle<T>(string assetName, string bundleName,AssetLoadComplated callBack) where T : Object
	{
		List<string> assetNames = new List<string>();
		assetNames.Add(assetName);
		LoadAssetBundle<T>(assetNames, bundleName, callBack);
	}

	public void GetAssetBundle<T>(List<string> assetNames, string bundleName,AssetLoadComplated callBack) where T : Object
	{
		LoadAssetBundle<T>(assetNames, bundleName, callBack);
	}

	public void GetAssetBundle<T>(List<string> assetNames, string bundleName, object userData, AssetLoadComplated callBack) where T : Object
	{
		LoadAssetBundle<T>(assetNames, bundleName, userData, callBack);
	}

	public void GetAssetBundle<T>(string assetName, string bundleName,object userData,AssetLoadComplated callBack) where T : Object
	{
		List<string> assetNames = new List<string>();
		assetNames.Add(assetName);
		LoadAssetBundle<T>(assetNames, bundleName, userData, callBack);
	}

	public void GetAssetBundle<T>(string assetName, string bundleName, object userData, Object originalRequester, AssetLoadComplated callBack) where T : Object
	{
		List<string> assetNames = new List<string>();
		assetNames.Add(assetName);
		LoadAssetBundle<T>(assetNames, bundleName, userData, originalRequester, callBack);
	}

	public void GetAssetBundle<T>(string assetName, string bundleName, Object originalRequester, AssetLoadComplated callBack) where T : Object
	{
		List<string> assetNames = new List<string>();
		assetNames.Add(assetName);
		LoadAssetBundle<T>(assetNames, bundleName, null, originalRequester, callBack);
	}

	void LoadAssetBundle<T>(List<string> assetNames, string bundleName, AssetLoadComplated callBack) where T : Object
	{
		LoadAssetBundle<T>(assetNames, bundleName, null, callBack);
	}

	void LoadAssetBundle<T>(List<string> assetNames, string bundleName, object userData, AssetLoadComplated callBack) where T : Object
	{
		LoadAssetBundle<T>(assetNames, bundleName, userData, null, callBack);
	}

	/// <summary>
	/// The callback is first passed through PopupsManager.Watch and, when originalRequester is set,
	/// paired with it in a Requester. A new bundle starts the coroutine. For a finished existing
	/// bundle the callback runs now with the existing request. For one still loading, Load has
	/// already merged req, so the callback waits for that load.
	/// </summary>
	void LoadAssetBundle<T>(List<string> assetNames, string bundleName, object userData, Object originalRequester, AssetLoadComplated callBack) where T : Object
	{
		callBack = Singleton<PopupsManager>.Instance.Watch(callBack);
		AssetLoadRequest req = new AssetLoadRequest(
			AssetLoadFrom.kAssetLoadFromAssetBundle,
			this,
			bundleName,
			assetNames,
			callBack);
		req.userData = userData;
		req.originalRequester = originalRequester;
		if(originalRequester != null)
		{
			Requester tmpReq = new Requester();
			tmpReq.requester = originalRequester;
			tmpReq.callBack = callBack;
			req.requesters.Add(tmpReq);
		}

		if(Load(req))
		{
			MonoBehaviorSingleton<AssetManager>.Instance.LoadAsset<T>(req);
		}
		else
		{
			AssetLoadRequest firstLoadRequester = null;
			AssetLoadRequest tmpRequester = assetRequsts[bundleName];
			tmpRequester.willRemove = false;
			if(tmpRequester.loadFinished)
			{
				firstLoadRequester = tmpRequester;
				firstLoadRequester.originalRequester = originalRequester;
				
			}
			// With a Requester present only its paired callback is called, otherwise the plain
			// callback once; both receive the existing request, not req.
			if(firstLoadRequester != null && callBack != null){
				if(req.requesters.Count > 0){
					foreach(Requester item in req.requesters){
						if(item.requester != null && item.callBack != null){
							req.isUsing = true;
							item.callBack(firstLoadRequester);
							req.isUsing = false;
						}
					}
				}else{
					req.isUsing = true;
					callBack(firstLoadRequester);
					req.isUsing = false;
				}
			}
			
		}
	}

	/// <summary>
	/// Loads each named asset from an already loaded bundle into the cache without renaming it,
	/// then ends after one yield.
	/// </summary>
	IEnumerator LoadFinshedAssetBundleAssets(AssetLoadRequest requester)
	{
		foreach(string assetName in requester.assetNames)
		{
			Object asset = requester.bundle.LoadAsset(assetName);
			if(asset != null)
			{
				requester.assets.Add(asset);
			}
			else
			{
				Log.PrintLog("no file : " + assetName);
			}
		}

		yield return 1;
	}
	
	public delegate void TestCompelated(GameObject obj);

	/// <summary>
	/// Fetches the asset through GetObject, instantiates it when found, waits one frame and passes
	/// the instance to the callback, or null if the asset is missing or not a GameObject.
	/// </summary>
	public void GetObjectInstantiate(AssetLoadRequest requester, string assetName, TestCompelated callBack)
	{
		StartCoroutine(InstantiateObject(requester, assetName, callBack));
	}

	IEnumerator InstantiateObject(AssetLoadRequest requester, string assetName,TestCompelated callBack)
	{
		Object prefab = requester.GetObject(assetName);
		GameObject instance = null;
		if(prefab != null)
			instance =  Instantiate(prefab) as GameObject;
		yield return instance;
		if(callBack != null)
		{
			callBack(instance);
		}
		
	}
}
