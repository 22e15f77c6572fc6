using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a loading spinner of the given size on a parent. The spinner is there at once; its picture
/// comes from the "loadeffect" bundle.
/// </summary>
public class LoadEffectManage : Singleton<LoadEffectManage>
{
    public const string effectAssetName = "LoadEffect";
    public const string effectAssetBundleName = "loadeffect";

    public LoadEffect LoadEffect(Vector2 size, Transform parent, object userData = null)
    {
        GameObject go = new GameObject(effectAssetName, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        ((RectTransform)go.transform).sizeDelta = size;
        Image image = go.AddComponent<Image>();
        LoadEffect effect = go.AddComponent<LoadEffect>();
        GameObjectUtility.LoadImgTextures(image, effectAssetName, effectAssetBundleName, effect);
        return effect;
    }
}
