/*
 * Spawns one-off particle bursts from a shared prefab registered in Awake. CreateBurst writes the
 * settings' color, lifetime, speed, size and exact burst count onto the prefab's ParticleSystem
 * and then instantiates it, so those values stay on the prefab until the next call. The copy is
 * parented to parent when isChild is set; otherwise it is placed at parent's local position,
 * keeping the prefab's own depth.
 */
using UnityEngine;

public class ParticleCreator : MonoBehaviour {

    public GameObject particleBurst;
    public static GameObject particleBurst_Prefab;

	// Use this for initialization
	void Awake () {
        particleBurst_Prefab = particleBurst;
	}

    public static void CreateBurst(ParticleBurstSettings settings, GameObject parent)
    {
        // No burst is made until some instance has run Awake with a prefab.
        if (!particleBurst_Prefab)
            return;

        // useParentColor reads the parent's SpriteRenderer color.
        if (parent && settings.useParentColor)
            particleBurst_Prefab.GetComponent<ParticleSystem>().startColor = parent.GetComponent<SpriteRenderer>().color;
        else particleBurst_Prefab.GetComponent<ParticleSystem>().startColor = settings.color;

        particleBurst_Prefab.GetComponent<ParticleSystem>().startLifetime = settings.lifetime;
        particleBurst_Prefab.GetComponent<ParticleSystem>().startSpeed = settings.speed;
        particleBurst_Prefab.GetComponent<ParticleSystem>().startSize = settings.scale;


        ParticleSystem.Burst burstEmission = new ParticleSystem.Burst();
        // Same min and max gives an exact count.
        burstEmission.maxCount = settings.count;
        burstEmission.minCount = settings.count;
        ParticleSystem.Burst[] bursts = { burstEmission };

        particleBurst_Prefab.GetComponent<ParticleSystem>().emission.SetBursts(bursts);

        GameObject newBurst = Instantiate(particleBurst_Prefab);
        if (settings.isChild)
            newBurst.transform.SetParent(parent.transform);
        else
        {
            float newZ = newBurst.transform.localPosition.z;
            Vector3 newSpawn = parent.transform.localPosition;
            newSpawn.z = newZ;
            newBurst.transform.localPosition = newSpawn;
        }
    }
}
