/*
 * Central catalogue of inspector-assigned prefabs and the pools that reuse their instances.
 * PrefabGroup subclasses bundle related prefabs and list them through reflection, and
 * PrefabFetcher gathers those lists into a lookup from each tag's full name to its prefab, which
 * template queries such as the coin lookup use. Pools are kept per prefab in a dictionary and are
 * created lazily or, for particles and each saw blade's glory-kill effects, on Start. Lookups and
 * pool registration go through the singleton instance's dictionaries, so they share one catalogue
 * and one pool set.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PrefabGroup {
    /// <summary>
    /// Walks the public instance fields by reflection: a GameObject field adds its value, null if
    /// unassigned, and a field of a PrefabGroup subtype adds that group's prefabs recursively.
    /// Fields of other types are skipped.
    /// </summary>
    public List<GameObject> GetPrefabs() {
        var list = new List<GameObject>();
        foreach(var field in GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)) {
            if (typeof(GameObject) == field.FieldType) {
                list.Add((GameObject)field.GetValue(this));
            } else if (typeof(PrefabGroup).IsAssignableFrom(field.FieldType)) {
                PrefabGroup group = (PrefabGroup)field.GetValue(this);
                list.AddRange(group.GetPrefabs());
            }
        }
        return list;
    }
}

[System.Serializable]
public class EnemyPrefabs : PrefabGroup {
    public GameObject owl;
    public GameObject bunny;
    public GameObject deer;
    public GameObject moose;
    public GameObject fish;
    public GameObject squirrel;
    public EnemyTreePrefabs trees;
    public EnemyRockPrefabs rocks;
    public EnemyHumanPrefabs humans;
    public GameObject explosiveBarrel;
}

[System.Serializable]
public class EnemyRockPrefabs : PrefabGroup {
    public GameObject woodsWith1VariantA;
    public GameObject woodsWith1VariantB;
    public GameObject woodsWith1VariantC;
    public GameObject woodsWith1VariantD;
    public GameObject woodsWith1VariantE;
    public GameObject woodsWith1VariantF;
    public GameObject woodsWith1VariantG;
    public GameObject woodsWith2VariantA;
    public GameObject woodsWith2VariantB;
    public GameObject woodsWith2VariantC;
    public GameObject woodsWith2VariantD;
}

[System.Serializable]
public class EnemyTreePrefabs : PrefabGroup {
    public GameObject woodsVariantA;
    public GameObject woodsVariantB;
    public GameObject woodsVariantC;
    public GameObject woodsVariantD;
    public GameObject woodsVariantE;
    public GameObject woodsVariantF;
}

[System.Serializable]
public class EnemyHumanPrefabs : PrefabGroup {
    public GameObject lumberJack;
    public GameObject hikerMale;
    public GameObject hikerFemale;
    public GameObject scout;
    public GameObject scoutMaster;
    public GameObject toxicSuit;
}




[System.Serializable]
public class DecorationPrefabs : PrefabGroup {
    public GameObject sideTreeA;
    public GameObject sideTreeB;
    public GameObject sideTreeC;

    public GameObject treeTrunk;
    public GameObject treeTrunkB;

    public GameObject rockFlatGroundA;
    public GameObject rockFlatGroundB;
    public GameObject rockFlatGroundC;
    public GameObject rockFlatGroundD;

    public GameObject grassSprigA;
    public GameObject grassSprigB;
    public GameObject grassSprigC;

    public GameObject fernA;
    public GameObject fernB;
    public GameObject fernC;

    public GameObject decorationTree;

    public GameObject mushroomA;
    public GameObject mushroomB;
    public GameObject mushroomC;
    public GameObject mushroomD;
    public GameObject mushroomE;

    public GameObject grassMedium;
    public GameObject fern;

    public GameObject bonfire;
    public GameObject tent;

    public GameObject bushA1;
    public GameObject bushA2;
    public GameObject bushA3;

    public GameObject bushB1;
    public GameObject bushB2;
    public GameObject bushB3;

    public GameObject bushC1;
    public GameObject bushC2;
    public GameObject bushC3;

    public GameObject bushD2;
    public GameObject bushD3;

    public GameObject bushE1;
    public GameObject bushE2;
    public GameObject bushE3;

    public GameObject butterfly;

    public GameObject vineA;
    public GameObject vineB;
    public GameObject vineC;

    public GameObject flowerBerriesA;
    public GameObject flowerBerriesB;

    public GameObject flowerDandelionsA;
    public GameObject flowerDandelionsB;

    public GameObject flowerPink;
    public GameObject flowerPurple;
    public GameObject flowerWhiteA;
    public GameObject flowerWhiteB;

    public GameObject barrelEmpty;
}



[System.Serializable]
public class GameplayCollectiblePrefabs : PrefabGroup {
    public GameObject coin;
    public GameObject coinBox;
    public GameObject gem;
}

[System.Serializable]
public class GloryKillFabs {
    public GameObject squirrel;
    public GameObject owl;
    public GameObject deer;
    public GameObject bunny;
    public GameObject moose;
    public GameObject fish;
    public GameObject HumanHikerMale;
    public GameObject HumanHikerFemale;
    public GameObject HumanLumberJack;
    public GameObject HumanScoutmaster;
    public GameObject HumanScout;
    public GameObject HumanToxicSuit;

    /// <summary>
    /// Returns every slot in a fixed order, with unassigned ones as null, so callers have to skip
    /// nulls.
    /// </summary>
    public List<GameObject> All() {
        return new List<GameObject>() {
            squirrel, owl, deer, bunny, moose, fish, HumanHikerMale, HumanHikerFemale, HumanLumberJack, HumanScoutmaster, HumanScout, HumanToxicSuit,
        };
    }
}

[System.Serializable]
public class ParticleFabs {
    public GameObject goldRushEnter;
    public GameObject goldRushExit;
    public GameObject bloodParticles;
    public GameObject coinPickUpParticles;
    public GameObject gemPickUpParticles;
    public GameObject coinBoxPickUpParticles;
    public GameObject treeParticles;
    public GameObject rockDestroyParticles;
    public GameObject sawModeParticles;
    public GameObject sawModeBurnOutParticles;
    public GameObject sawModeStartParticles;
    public GameObject sawModeEndParticles;
    public GameObject superSawModeStartParticles;
    public GameObject superSawModeEndParticles;
    public GameObject jumpLandingPoof;
    public GameObject waynesawDeathExplosion;
    public GameObject machineGunEffect;
    public GameObject healthBubbleBurstParticles;
    public GameObject boostPadActivationParticles;
    public GameObject rampBoostParticles;
    public GameObject reviveInvincibleParticles;
    public GameObject nuclearDeathExplosionParticles;
    public GameObject checkpointCrossParticles;
    public GameObject fishSplash;
    public GameObject toxicPitSplash;
    public GameObject barrelExplosion;
    public GameObject skinnerBoxOpen;
}

[System.Serializable]
public class UIFabs {
    public GameObject missionUIElement;
    public GameObject missionUINoButtons;
}

[System.Serializable]
public class EditorFabs {
    public GameObject editorBoxColliderHint;
    public GameObject breadCrumb;
}


public class PrefabFetcher : Singleton<PrefabFetcher> {

    // Player

    [Space(0, order = 0)]
    [Header("Player", order = 1)]
    public GameObject waynesawPlayer;
    public GameObject healthBubble;
    public GameObject machineGunPowerup;
    public GameObject goldRushPowerup;
    public GameObject machineGunCollider;

    // PrefabGroups

    [Space(10, order = 0)]
    [Header("Particles", order = 1)]
    public ParticleFabs particleFabs;
    public EnemyPrefabs enemies;
    public DecorationPrefabs decorations;
    public GameplayCollectiblePrefabs gameplayCollectibles;
    public SideEnvironmentPrefabs sideEnvironment;
    public CheckpointPrefabs checkpoint;
    public OtherTypePrefabs otherGameplayPrefabs;

    public WaynesawMaterials WaynesawMaterials;

    public UIFabs userInterface;

    // Plain Prefabs

    public Pooler coinPooler;

    [Space(10, order = 0)]
    public GloryKillFabs gloryKills;
    public GloryKillFabs woodChipperGloryKills;
    public GloryKillFabs decapGloryKills;
    public GloryKillFabs doubleSawGloryKills;

    public GloryKillFabs defaultKillExtraParticles;
    public GloryKillFabs woodChipperKillExtraParticles;
    public GloryKillFabs doubleSawKillExtraParticles;
    public GloryKillFabs swordKillExtraParticles;
    public GloryKillFabs tronKillExtraParticles;
    public GloryKillFabs electricKillExtraParticles;
    public GloryKillFabs jackhammerKillExtraParticles;
    public GloryKillFabs goldKillExtraParticles;

    [Space(10, order = 0)]
    public EditorFabs editorFabs;

    // Prefabs from Game Object Templates
    
    Dictionary<string, GameObject> gameObjectTemplateDictionary;


    /// <summary>
    /// Maps each pooled prefab asset to its one pool; whichever caller registers a prefab first
    /// sets its initial size.
    /// </summary>
    Dictionary<GameObject, Pooler> prefabPoolers = new Dictionary<GameObject, Pooler>();

    private void Start() {
        // The coin pool is created before the other pools, and building it also builds the
        // template lookup on first use.
        GetCoinPooler();
        LoadPoolers();
    }

    /// <summary>
    /// Registers a pool only when the prefab has none yet, so repeated loads keep existing pools
    /// and their first size; count is how many inactive copies are made at once.
    /// </summary>
    void SetPoolerForPrefab(GameObject prefab, int count) {
        Pooler pooler = null;
        Singleton<PrefabFetcher>.Instance.prefabPoolers.TryGetValue(prefab, out pooler);
        if (pooler == null) {
            Singleton<PrefabFetcher>.Instance.prefabPoolers[prefab] = new Pooler(prefab, count);
        }
    }

    public void LoadPoolers() {
        // Counts are initial copies, e.g. five coin pick-up bursts ready before any are needed; an
        // empty pool still grows by instantiating.
        SetPoolerForPrefab(particleFabs.coinPickUpParticles, 5);
        SetPoolerForPrefab(particleFabs.bloodParticles, 5);
        SetPoolerForPrefab(particleFabs.treeParticles, 5);
        SetPoolerForPrefab(particleFabs.rockDestroyParticles, 5);
        SetPoolerForPrefab(particleFabs.sawModeParticles, 1);
        // Saw-mode and gem particles get a single ready copy each.
        SetPoolerForPrefab(particleFabs.gemPickUpParticles, 1);

        LoadGloryKillPoolers(SawBlade.Default.identifier);
        LoadGloryKillPoolers(SawBlade.WoodChipper.identifier);
        LoadGloryKillPoolers(SawBlade.DoubleBlade.identifier);
        LoadGloryKillPoolers(SawBlade.Sword.identifier);
        LoadGloryKillPoolers(SawBlade.Electric.identifier);
        LoadGloryKillPoolers(SawBlade.Tron.identifier);

        LoadGloryKillPoolers(SawBlade.JackHammer.identifier);
        LoadGloryKillPoolers(SawBlade.GoldSaw.identifier);
    }

    public void LoadGloryKillPoolers(string sawID) {

        GloryKillFabs gloryKillFabs = null;
        GloryKillFabs gloryKillExtrasFabs = null;

        // Only the double blade, wood chipper and sword blades have their own kill prefabs; Tron,
        // Electric, JackHammer and GoldSaw load only extra particles, and any other id gets the
        // general kill set with the default extras.
        if (sawID == SawBlade.DoubleBlade.identifier) {
            gloryKillFabs = doubleSawGloryKills;
            gloryKillExtrasFabs = doubleSawKillExtraParticles;
        } else if (sawID == SawBlade.WoodChipper.identifier) {
            gloryKillFabs = woodChipperGloryKills;
            gloryKillExtrasFabs = woodChipperKillExtraParticles;
        } else if (sawID == SawBlade.Sword.identifier) {
            gloryKillFabs = decapGloryKills;
            gloryKillExtrasFabs = swordKillExtraParticles;
        } else if (sawID == SawBlade.Tron.identifier) {
            gloryKillExtrasFabs = tronKillExtraParticles;
        } else if (sawID == SawBlade.Electric.identifier) {
            gloryKillExtrasFabs = electricKillExtraParticles;
        } else if (sawID == SawBlade.JackHammer.identifier) {
            gloryKillExtrasFabs = Singleton<PrefabFetcher>.Instance.jackhammerKillExtraParticles;
        } else if (sawID == SawBlade.GoldSaw.identifier) {
            gloryKillExtrasFabs = goldKillExtraParticles;
        } else {
            gloryKillFabs = gloryKills;
            gloryKillExtrasFabs = defaultKillExtraParticles;
        }


        // A null set means the blade has no prefabs of that kind; each assigned prefab gets three
        // ready copies, and a prefab shared with an earlier set keeps its first pool.
        if (gloryKillFabs != null ) {
            var gloryKillPrefabList = gloryKillFabs.All();
            foreach(var prefab in gloryKillPrefabList) {
                if (prefab != null) {
                    SetPoolerForPrefab(prefab, 3);
                }
            }
        }

        if (gloryKillExtrasFabs != null) {
            var gloryKillExtraPrefabList = gloryKillExtrasFabs.All();
            foreach (var prefab in gloryKillExtraPrefabList) {
                if (prefab != null) {
                    SetPoolerForPrefab(prefab, 3);
                }
            }
        }
        

    }

    /// <summary>
    /// Creates a five-copy pool for a prefab on its first request, then returns an active copy at
    /// the prefab's own position and rotation.
    /// </summary>
    public GameObject GetPooledPrefab(GameObject prefab) {
        Pooler pooler = null;
        Singleton<PrefabFetcher>.Instance.prefabPoolers.TryGetValue(prefab, out pooler);
        if(pooler == null) {
            SetPoolerForPrefab(prefab, 5);
        }
        return Singleton<PrefabFetcher>.Instance.prefabPoolers[prefab].Get();
    }

    /// <summary>
    /// Built lazily with ten copies of the prefab that the template lookup returns for the coin
    /// pickup type, so Start and MakeGold can call it in either order.
    /// </summary>
    public Pooler GetCoinPooler() {
        if(coinPooler == null) {
            coinPooler = new Pooler(prefabForGameObjectTemplate(PickupTypeValue.Coin), 10);
        }
        return coinPooler;
    }

    public void PreloadGameplayPrefabs() {
        var loadList = new List<GameObject>();

        loadList.AddRange(gloryKills.All());

    }

    /// <summary>
    /// Each copy is instantiated and then destroyed; Unity defers the destroy until after the
    /// current frame's update.
    /// </summary>
    public void PreloadPrefabs(List<GameObject> prefabs) {
        
        foreach (var prefab in prefabs) {
            GameObject copy = GameObject.Instantiate(prefab);
            GameObject.Destroy(copy);
        }
    }

    public static void ReloadTemplateDictionary() {
        // Forces a rebuild on the singleton; otherwise lookups build it only once, on first use.
        Singleton<PrefabFetcher>.Instance.gameObjectTemplateDictionary = Singleton<PrefabFetcher>.Instance.ReloadGameObjectTemplateDictionary();
    }

    /// <summary>
    /// Only PrefabGroup fields, listed recursively, and plain GameObject fields, null included, are
    /// gathered; GloryKillFabs, ParticleFabs, UIFabs and EditorFabs are neither, so their prefabs
    /// are never listed.
    /// </summary>
    List<GameObject> GetAllPrefabProperties() {
        var prefabs = new List<GameObject>();
        var fields = this.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        foreach (var field in fields) {
            if (typeof(PrefabGroup).IsAssignableFrom(field.FieldType)) {
                PrefabGroup group = (PrefabGroup)field.GetValue(this);
                prefabs.AddRange(group.GetPrefabs());
            } else if(typeof(GameObject) == field.FieldType){
                prefabs.Add((GameObject)field.GetValue(this));
            }
        }
        return prefabs;
    }

    /// <summary>
    /// Keys are the tag's full string name; if two prefabs share a name the later field wins.
    /// Untagged prefabs and unassigned fields are left out.
    /// </summary>
    Dictionary<string, GameObject> ReloadGameObjectTemplateDictionary() {
        // Unassigned fields show up here as null entries and are skipped below.
        var fabs = GetAllPrefabProperties().ToArray();
        var groupDictionary = new Dictionary<string, GameObject>();
        foreach (var prefab in fabs) {
            if (prefab == null) {
                continue;
            }
            var taggedPrefab = prefab.GetComponent<TaggedPrefab>();
            // A prefab can be reached by name only if it has a TaggedPrefab whose full name is
            // set.
            if (taggedPrefab != null && taggedPrefab.nestedTag.fullStringValue != null) {
                groupDictionary[taggedPrefab.nestedTag.fullStringValue] = taggedPrefab.gameObject;
            }
        }
        return groupDictionary;
    }

    public GameObject prefabForGameObjectTemplate(GameElementProperties gameElementProperties, bool allowRandomPick = true) {
        // A randomized element resolves to one of its type's variants: the first when random picks
        // are off, otherwise a random one, so the list must hold at least one variant.
        if (gameElementProperties.isRandomizedElement) {
            var variants = RandomizedType.VariantsForRandomizedType(gameElementProperties.randomizedType.value);
            var chosenVariant = variants[0];
            if (allowRandomPick) {
                chosenVariant = variants.PickRandom();
            }
            return prefabForGameObjectTemplate(chosenVariant);
        } else {
            // A fixed element is looked up by its own nested tag.
            return prefabForGameObjectTemplate(gameElementProperties.nestedTag);
        }
    }
    public GameObject prefabForGameObjectTemplate(NestedTag nestedTag) {
        return prefabForFullName(nestedTag.fullStringValue);
    }
    public GameObject prefabForFullName(string fullName) {
        // The lookup is built on the first query made by any overload.
        if (Singleton<PrefabFetcher>.Instance.gameObjectTemplateDictionary == null) {
            Singleton<PrefabFetcher>.Instance.gameObjectTemplateDictionary = ReloadGameObjectTemplateDictionary();
        }
        GameObject prefab = null;
        // A name with no prefab leaves prefab null, which is returned as is.
        Singleton<PrefabFetcher>.Instance.gameObjectTemplateDictionary.TryGetValue(fullName, out prefab);
        return prefab;
    }
    public GameObject prefabForGameObjectTemplate(System.Enum type) {
        // Enum values become full names through EnumHelper, so a value such as
        // PickupTypeValue.Coin can be looked up against the same keys as tags.
        return prefabForFullName(EnumHelper.GetFullName(type));
    }
}
