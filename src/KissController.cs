/*
 * Plays the one-shot "kiss" Spine animation on this object's SkeletonGraphic when
 * DealerTipManager.PlayKiss asks for it. The component registers itself with the manager in Start
 * and clears the reference on destroy, so calls made before Start or after destruction do nothing.
 */
using UnityEngine;

public class KissController : MonoBehaviour {

	private Animation kissAniamation;
	private bool playing;
	private Spine.Unity.SkeletonGraphic skeletonAni;
	private bool isLoop;

	// Use this for initialization
	void Start ()
	{
		Singleton<DealerTipManager>.Instance.kissController = this;
		skeletonAni = gameObject.GetComponent<Spine.Unity.SkeletonGraphic>();
	}

	void SetAniName(string actionname, bool loop)
	{
		skeletonAni.Initialize(true);
		skeletonAni.AnimationState.SetAnimation(0,actionname, loop);
	}

	public void PlayKiss ()
	{
		playing = true;
		gameObject.SetActive (true);
		skeletonAni.Initialize(true);
		skeletonAni.AnimationState.SetAnimation(0,"kiss", false);
		
	}

	void OnDestroy ()
	{
		Singleton<DealerTipManager>.Instance.kissController = null;
	}
}
