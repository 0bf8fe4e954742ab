using UnityEngine;

/// <summary>
/// On coin, coin box and gem prefabs. Collect announces the pickup, plays its sound and particles,
/// sleeps a frame and destroys the collectible.
/// </summary>
public class CollectibleController : MonoBehaviour
{
    public delegate void Collected(CollectibleController collectible);
    public static event Collected OnCollected;

    private bool hasPickupTypeOverride = false;
    private PickupTypeValue pickupTypeOverride;

    /// <summary>
    /// The type set with SetPickupType, else the one in the prefab's tag.
    /// </summary>
    public PickupTypeValue GetPickupType()
    {
        if (hasPickupTypeOverride)
        {
            return pickupTypeOverride;
        }
        return GetComponent<TaggedPrefab>().nestedTag.pickUpType.value;
    }

    public void SetPickupType(PickupTypeValue pickupType)
    {
        hasPickupTypeOverride = true;
        pickupTypeOverride = pickupType;
    }

    public void Collect()
    {
        PickupTypeValue pickupType = GetPickupType();

        if (OnCollected != null)
        {
            OnCollected(this);
        }

        PlayPickupSound(pickupType);
        PlayPickupParticles(pickupType);

        TimeScaleManager.SleepFrame(Singleton<GameVariables>.Instance.coinPickUpSleepFrameDuration);

        // Gold rush coins too: PowerUpController drops collected coins as destroyed (null).
        Destroy(gameObject);
    }

    private void PlayPickupSound(PickupTypeValue pickupType)
    {
        AudioClipStore audioClips = Singleton<SoundEffectsManager>.Instance.audioClips;
        if (pickupType == PickupTypeValue.Gem)
        {
            audioClips.nutPickup.PlaySoundEffect(false);
        }
        else
        {
            audioClips.pickUpCoin.PlaySoundEffect(false);
        }
    }

    private void PlayPickupParticles(PickupTypeValue pickupType)
    {
        ParticleFabs particleFabs = Singleton<PrefabFetcher>.Instance.particleFabs;
        GameObject particleFab = particleFabs.coinPickUpParticles;
        if (pickupType == PickupTypeValue.Gem)
        {
            particleFab = particleFabs.gemPickUpParticles;
        }
        else if (pickupType == PickupTypeValue.CoinBox)
        {
            particleFab = particleFabs.coinBoxPickUpParticles;
        }

        GameObject particles = Singleton<PrefabFetcher>.Instance.GetPooledPrefab(particleFab);
        particles.transform.position = transform.position;
    }
}
