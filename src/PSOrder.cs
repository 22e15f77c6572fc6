/*
 * Sets draw order in Awake. In UI mode it uses an overriding Canvas sortingOrder, adding a Canvas
 * and GraphicRaycaster if none exists. Otherwise it sets sortingOrder on every child Renderer.
 */
using UnityEngine;

//particle system 的设置显示顺序
public class PSOrder : MonoBehaviour {
	/// <summary>
	/// Within the same sorting layer, higher values draw on top of lower ones.
	/// </summary>
	public int order = 0;
	public bool isUI = true;
	void Awake()
	{
		if (isUI) {
			Canvas canvas = GetComponent<Canvas> ();
			if (canvas == null) {
				canvas = gameObject.AddComponent<Canvas> ();
				gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster> ();
			}
			canvas.overrideSorting = true;
			canvas.sortingOrder = order;
		} else {
			Renderer[] renderers = GetComponentsInChildren<Renderer> ();
			foreach (var renderer in renderers)
				renderer.sortingOrder = order;

			SkinnedMeshRenderer[] skinMeshRenders = GetComponentsInChildren<SkinnedMeshRenderer> ();
			foreach (var skinMeshRender in skinMeshRenders)
				skinMeshRender.sortingOrder = order;
		}
	}

	void Start()
	{
		if (isUI) {

			Canvas canvas = gameObject.GetComponent<Canvas> ();
			canvas.overrideSorting = true;
		}
	}

}
