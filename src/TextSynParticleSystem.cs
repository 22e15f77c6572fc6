/*
 * Plays every ParticleSystem in the serialized list when PlayParticleSystems is called, skipping
 * null entries; each listed object must carry a ParticleSystem component.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextSynParticleSystem : MonoBehaviour {

    public List<GameObject> particleSystems = new List<GameObject>();

    void Start () {
	
	}

    public void PlayParticleSystems()
    {
        foreach (GameObject obj in particleSystems)
        {
            if(obj!= null)
            {
                obj.GetComponent<ParticleSystem>().Play();
            }
        }
    }

	void Update () {
	
	}
}
