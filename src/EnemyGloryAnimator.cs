/*
 * Spawns glory-kill effects. Play and PlayParticleEffects pick a prefab set from the selected
 * blade and the killing state, take that set's entry for the enemy type, and fetch and place a
 * pooled copy from PrefabFetcher. The animator copy plays its named Animator state and destroys
 * its object one second later. The particle copy is returned for the caller to push with an
 * impulse, and both return null when the enemy type has no entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGloryAnimator : MonoBehaviour
{
    /// <summary>
    /// This is the state name passed to Animator.Play on this object's Animator.
    /// </summary>
    public string animationName;

    public static EnemyGloryAnimator Play(EnemyTypeValue enemyType, PlayerKillingState killingState, Vector3 position, Quaternion rotation)
    {
        EnemyGloryAnimator animator = null;

        var sawID = LoadOutManager.SelectedBlade().identifier;
        var fab = GloryKillFab(enemyType, killingState, sawID);

        // A Tree enemy matches no branch in GloryKillFabForType, for example, so fab is null and
        // nothing is spawned.
        if (fab != null)
        {
            // The copy comes from PrefabFetcher's pool rather than a fresh Instantiate, and is
            // positioned and rotated before its animation starts.
            var gloryKillAnimator = Singleton<PrefabFetcher>.Instance.GetPooledPrefab(fab).GetComponent<EnemyGloryAnimator>();
            gloryKillAnimator.transform.position = position;
            gloryKillAnimator.transform.rotation = rotation;
            gloryKillAnimator.Play();
            animator = gloryKillAnimator;
        }

        return animator;
    }

    public static GameObject PlayParticleEffects(EnemyTypeValue enemyType, PlayerKillingState killingState, Vector3 position, Quaternion rotation)
    {
        // The selected blade is read at call time, as in Play, so both effects follow the current
        // loadout.
        var sawID = LoadOutManager.SelectedBlade().identifier;
        var fab = ParticleGloryKillFab(enemyType, killingState, sawID);

        GameObject particle = null;

        if (fab != null)
        {
           particle = Singleton<PrefabFetcher>.Instance.GetPooledPrefab(fab); 
           particle.transform.position = position;
        }

        return particle;
    }

    public void Play()
    {
        GetComponent<Animator>().Play(animationName);

        // The object is destroyed one second after the state starts, whatever the clip's length.
        this.DestroySelfAfterDelay(1);
    }


    void DestroySelfAfterDelay(float delay)
    {
        StartCoroutine(DestroySelf(delay));
    }

    IEnumerator DestroySelf(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }

    static GameObject GloryKillFab(EnemyTypeValue enemyType, PlayerKillingState killingState, string sawID)
    {
        GloryKillFabs gloryKillFabs = null;

        // Super saw kills ignore the selected blade and look up the set by SawBlade.Default's
        // identifier; other states use the selected blade.
        if (killingState == PlayerKillingState.superSawMode)
        {
            gloryKillFabs = FabsForSaw(SawBlade.Default.identifier);
        }
        else
        {
            gloryKillFabs = FabsForSaw(sawID);
        }

        return GloryKillFabForType(gloryKillFabs, enemyType, killingState);
    }

    static GameObject ParticleGloryKillFab(EnemyTypeValue enemyType, PlayerKillingState killingState, string sawID)
    {
        GloryKillFabs gloryKillFabs = null;

        if (killingState == PlayerKillingState.superSawMode)
        {
            gloryKillFabs = ParticleFabsForSaw(SawBlade.Default.identifier);
        }
        else
        {
            gloryKillFabs = ParticleFabsForSaw(sawID);
        }

        return GloryKillFabForType(gloryKillFabs, enemyType, killingState);
    }

    static GloryKillFabs ParticleFabsForSaw(string sawID)
    {
        // This starts from the default extra particle set and replaces it when the blade is one of
        // seven with their own set; any other blade keeps the default. For example, a Sword blade
        // gives swordKillExtraParticles.
        var glory = Singleton<PrefabFetcher>.Instance.defaultKillExtraParticles;
        if (sawID == SawBlade.DoubleBlade.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.doubleSawKillExtraParticles;
        }
        else if (sawID == SawBlade.WoodChipper.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.woodChipperKillExtraParticles;
        }
        else if (sawID == SawBlade.Sword.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.swordKillExtraParticles;
        }
        else if (sawID == SawBlade.Tron.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.tronKillExtraParticles;
        }
        else if (sawID == SawBlade.Electric.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.electricKillExtraParticles;
        }
        else if (sawID == SawBlade.JackHammer.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.jackhammerKillExtraParticles;
        }
        else if (sawID == SawBlade.GoldSaw.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.goldKillExtraParticles;
        }

        return glory;
    }

    static GloryKillFabs FabsForSaw(string sawID)
    {
        // Only DoubleBlade, WoodChipper and Sword have their own glory kill sets, and every other
        // blade falls back to gloryKills; a Sword kill uses decapGloryKills.
        var glory = Singleton<PrefabFetcher>.Instance.gloryKills;
        if (sawID == SawBlade.DoubleBlade.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.doubleSawGloryKills;
        }
        else if(sawID == SawBlade.WoodChipper.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.woodChipperGloryKills;   
        }
        else if(sawID == SawBlade.Sword.identifier)
        {
            glory = Singleton<PrefabFetcher>.Instance.decapGloryKills;       
        }

        return glory;
    }


    /// <summary>
    /// Twelve enemy types map to fields of the set; any other type, such as Tree or
    /// ExplosiveBarrel, leaves fab null. For example, a Deer killed in saw mode with the Sword
    /// selected resolves to decapGloryKills.deer.
    /// </summary>
    static GameObject GloryKillFabForType(GloryKillFabs gloryKillFabs, EnemyTypeValue enemyType, PlayerKillingState killingState)
    {
        GameObject fab = null;

        if (enemyType == EnemyTypeValue.Bunny)
        {
            fab = gloryKillFabs.bunny;
        }
        else if (enemyType == EnemyTypeValue.Deer)
        {
            fab = gloryKillFabs.deer;
        }
        else if (enemyType == EnemyTypeValue.Fish)
        {
            fab = gloryKillFabs.fish;
        }
        else if (enemyType == EnemyTypeValue.Moose)
        {
            fab = gloryKillFabs.moose;
        }
        else if (enemyType == EnemyTypeValue.Squirrel)
        {
            fab = gloryKillFabs.squirrel;
        }
        else if (enemyType == EnemyTypeValue.Owl)
        {
            fab = gloryKillFabs.owl;
        }
        else if (enemyType == EnemyTypeValue.HumanHikerMale)
        {
            fab = gloryKillFabs.HumanHikerMale;
        }
        else if (enemyType == EnemyTypeValue.HumanHikerFemale)
        {
            fab = gloryKillFabs.HumanHikerFemale;
        }
        else if (enemyType == EnemyTypeValue.HumanLumberJack)
        {
            fab = gloryKillFabs.HumanLumberJack;
        }
        else if (enemyType == EnemyTypeValue.HumanToxicSuit)
        {
            fab = gloryKillFabs.HumanToxicSuit;
        }
        else if (enemyType == EnemyTypeValue.HumanScout)
        {
            fab = gloryKillFabs.HumanScout;
        }
        else if (enemyType == EnemyTypeValue.HumanScoutmaster)
        {
            fab = gloryKillFabs.HumanScoutmaster;
        }

        return fab;
    }
}
