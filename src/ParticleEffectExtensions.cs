using UnityEngine;

public static class ParticleEffectExtensions
{
    /// <summary>
    /// Takes a copy of fab from its pool and plays it under parent at localOffset.
    /// </summary>
    public static GameObject PlayParticleEffect(this Transform parent, GameObject fab, Vector3 localOffset)
    {
        GameObject particleEffect = Singleton<PrefabFetcher>.Instance.GetPooledPrefab(fab);
        particleEffect.transform.SetParent(parent, false);
        particleEffect.transform.localPosition = localOffset;
        return particleEffect;
    }
}
