/*
 * Plays one clip at a time on a GameObject's AudioSource, loading the clip asynchronously from a
 * named asset bundle. Awake runs Init, which finds or adds the AudioSource and applies the current
 * Setting mute and volume. OnEnable and OnDisable keep SetSound and SetMute subscribed to
 * Setting's change events while the component is active. PlayAudio sets looping, asks AssetManager
 * for the bundle and, in the load callback, plays a copy of the clip and, unless it loops, schedules
 * that copy's destruction, with a timed stop for the reel-spin clip.
 */
using UnityEngine;
using System.Collections;

public class Audio : MonoBehaviour
{ 
    /// <summary>
    /// Cached once by Init; every play, stop and setting handler works on this source.
    /// </summary>
    protected AudioSource m_AudioSource = null;

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        // The null check lets PlayAudio call Init on every play while only the first call looks up
        // or adds components.
        if (null == m_AudioSource)
        {
            m_AudioSource = gameObject.GetComponent<AudioSource>();
            if (null == m_AudioSource)
            {
                gameObject.AddComponent(typeof(AudioSource));
                m_AudioSource = gameObject.GetComponent<AudioSource>();
                SetMute();
                SetSound();
            }
            else
            {
                SetMute();
                SetSound();
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
	}

    public void PlayAudio(string soundName, bool loop, string assetBundleName)
    {
        Init();

        m_AudioSource.loop = loop;
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<AudioClip>(soundName, assetBundleName, this, delegate(AssetLoadRequest requester)
        {
            // The load callback can run after this component is destroyed; Unity's overloaded null
            // check on this keeps it from touching a dead object.
            if(requester != null && this != null)
            {
                Object asset = requester.GetObject(soundName);
                if (asset != null)
                {
                    if (null != m_AudioSource)
                    {
                        // Plays an instantiated copy of the asset; the Destroy calls below remove
                        // that copy, not the bundle's asset.
                        AudioClip audioClip = (AudioClip)Instantiate(asset);
                        if (null != audioClip)
                        {
                            m_AudioSource.clip = audioClip;
                            m_AudioSource.Play();
                            // The reel-spin clip is cut off by time: 6.6 s when resultInfo reports
                            // specialSymbol above 2 (say 3), otherwise 4.1 s, and stopClip stops
                            // the source, if it still plays that copy, when the copy is destroyed.
                            if (soundName.Equals("slotwheelrun"))
                            {
                                float time = 0;
                                if (Singleton<BigSlotManage>.Instance.resultInfo != null
                                    && Singleton<BigSlotManage>.Instance.resultInfo.specialSymbol > 2)
                                {
                                    time = 6.6f;
                                }
                                else
                                {
                                    time = 4.1f;
                                }
                                StartCoroutine(stopClip(time, audioClip));
                                Destroy(audioClip, time);
                            }
                            else if (!loop)
                            {
                                // Other clips that do not loop are destroyed once their own length
                                // has passed, so a 1.5 s clip goes 1.5 s after Play.
                                Destroy(audioClip, audioClip.length);
                            }

                        }
                    }
                }
            }
        });
    }

    public void StopBigSlotAudio(string soundName, bool loop, string assetBundleName)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<AudioClip>(soundName, assetBundleName, this, delegate(AssetLoadRequest requester)
        {
            if (requester != null)
            {
                Object asset = requester.GetObject(soundName);
                if (asset != null)
                {
                    if (null != m_AudioSource)
                    {
                        AudioClip audioClip = (AudioClip)Instantiate(asset);
                        if (null != audioClip)
                        {
                            // The loaded clip serves only as a signal: once the load succeeds,
                            // whatever the source is playing is stopped.
                            m_AudioSource.Stop();
                            Destroy(audioClip);
                        }
                    }
                }
            }
        });
    }

    IEnumerator stopClip(float time, AudioClip clip)
    {
        yield return new WaitForSeconds(time);
        if (null != m_AudioSource && m_AudioSource.clip == clip)
        {
            m_AudioSource.Stop();
        }
    }

    public void PlayAudioBigSlot(string soundName, bool loop)
    {
        PlayAudio(soundName, loop, "audiobigslot");
    }

    public void PlayAudio(string soundName)
    {
        PlayAudio(soundName, false, "audioroom");
    }

    /// <summary>
    /// Setting.volume and Setting.mute are read statically; both handlers also run whenever Setting
    /// fires its events.
    /// </summary>
    public void SetSound()
    {
        m_AudioSource.volume = Setting.volume;
    }

    public void SetMute()
    {
        m_AudioSource.mute = Setting.mute;
    }

    void OnDisable()
    {
        Singleton<Setting>.Instance.ChangeSoundHandle -= SetSound;
        Singleton<Setting>.Instance.SetMute -= SetMute;
    }

    void OnEnable()
    {
        Singleton<Setting>.Instance.ChangeSoundHandle += SetSound;    
        Singleton<Setting>.Instance.SetMute += SetMute;
    }
}
