/*
 * Drives a single enemy. Start tags it, adds a kinematic gravity-free rigidbody if none exists,
 * raises the spawn event and reads the enemy type from TaggedPrefab. It then adds tree or barrel
 * animation components as needed. KillEnemy and DestroyFromMachineGun raise OnEnemyKilled, spawn
 * sound and particle effects chosen by enemy type and killing state, and end with SafeDestroy.
 * OnVulnerableCollision explodes barrels or plays a scale shake instead of removing the enemy, and
 * static helpers collect the live enemies in the scene, optionally within a distance.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/*
Enemies were, at one point, supposed to be targets you could choose a specific weapon to attack. 

In the end though this looks like a standard enemy controller, where gameplay is dependent on what each enemy type needs.
*/

public class EnemyController : MonoBehaviour
{
    public delegate void EnemyKilledDelegate(EnemyController enemy);
    /// <summary>
    /// These events are static, so subscribers hear about every enemy. OnEnemyKilled fires before
    /// any effects or destruction, while the enemy is still intact.
    /// </summary>
    public static event EnemyKilledDelegate OnEnemyKilled;

    public delegate void EnemySpawnDelegate(EnemyController enemy);
    public static event EnemySpawnDelegate OnEnemySpawned;

    public static List<EnemyController> GetAllEnemies()
    {
        // FindObjectsOfType scans the scene on every call and returns only active components; the
        // null checks drop any already destroyed.
        var enemyControllers = FindObjectsOfType<EnemyController>();
        var allEnemies = new List<EnemyController>();

        foreach(var ec in enemyControllers)
        {
            if(ec != null && ec.gameObject     != null)
            {
                allEnemies.Add(ec);
            }
        }

        return allEnemies;
    }

    public static List<EnemyController> GetAllEnemiesWithinDistance(Vector3 position, float distance)
    {
        var allEnemies = GetAllEnemies();
        var enemies = new List<EnemyController>();
        foreach(var enemy in allEnemies)
        {
            var dist = Vector3.Distance(position, enemy.transform.position);

            // The range is inclusive: with a distance of 5, an enemy exactly 5 units away is
            // included.
            if (dist <= distance)
            {
                enemies.Add(enemy);
            }
        }

        return enemies;
    }

    /// indestructable enemies trigger the "vulnerable collider" and play their vulnerable state, and then are destroyed by special items from the store.  
    public bool isIndestructible = false;

    private Rigidbody _rigidBody;

    /////////
    EnemyType enemyType;

    public bool triggerGlory = false;

    GameObject model;

    /// <summary>
    /// The model is cached after the first successful lookup. The search tries a child named
    /// "Model", then "model", and if neither exists it returns null and searches again on the next
    /// call.
    /// </summary>
    public GameObject GetModel()
    {
        if (model == null)
        {
            var modelTransform = transform.FindDeepChild("Model");

            if(modelTransform == null)
            {
                modelTransform = transform.FindDeepChild("model");
            }

            if(modelTransform != null)
            {
                model = modelTransform.gameObject;
            }
        }

        return model;
    }

    void Start()
    {       
        tag = Tags.enemy;

        // This runs before OnEnemySpawned, so listeners already see any rigidbody added here.
        SetUpRigidBody();

        if (OnEnemySpawned != null)
        {
            OnEnemySpawned.Invoke(this);
        }

        // enemyType is only set here, so PlayGloryKill and EnemyType() depend on Start having run;
        // the kill paths instead reread the type from TaggedPrefab.
        enemyType = GetComponent<TaggedPrefab>().nestedTag.enemyType;

        if(enemyType.value  == EnemyTypeValue.Tree)
        {
            this.GetOrAddComponent<TreeBlendShapeAnimator>();
        }

        if(enemyType.value == EnemyTypeValue.ExplosiveBarrel)
        {
            this.GetOrAddComponent<BarrelAnimation>();
        }
    }

    public EnemyType EnemyType()
    {
        return enemyType;
    }

    /// <summary>
    /// Disable gold rush animals when in gold rush. 
    /// </summary>
    /// <param name="goldRush">If set to <c>true</c> gold rush.</param>
    public void SetGoldRush(bool goldRush)
    {
        // Hiding deactivates the whole object, which also stops its scripts until it is shown
        // again.
        if (goldRush)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }
        }
    }

    void SetUpRigidBody()
    {
        // _rigidBody is assigned only when this adds one; an existing Rigidbody keeps its own
        // settings and the field stays null.
        if (gameObject.GetComponent<Rigidbody>()== null)
        {
            _rigidBody = gameObject.AddComponent<Rigidbody>();
            _rigidBody.isKinematic = true;
            _rigidBody.useGravity = false;
        }

    }

    void PlayGloryKill(PlayerKillingState killingState)
    {
        var rotation = transform.rotation;
        // Effects take the model's rotation when a model is found, otherwise the root's rotation.
        var model = GetModel();
        if(model != null)
        {
            rotation = model.transform.rotation;
        }

        var killAnimator = EnemyGloryAnimator.Play(enemyType.value, killingState, transform.position, rotation);
        var particles = EnemyGloryAnimator.PlayParticleEffects(enemyType.value, killingState, transform.position, rotation);

        bool addKillImpulseToAnimator = true;
        bool addKillImpulseToParticles = true;

        //Used to set up impulse animations serap
        var selectedSaw = LoadOutManager.SelectedBlade().identifier;
        // With the wood chipper blade only the animator's impulse is skipped; the particles still
        // get one.
        if(selectedSaw == SawBlade.WoodChipper.identifier)
        {
            addKillImpulseToAnimator = false;
        }

        // Either prefab is null when no glory prefab exists for this enemy type, so both are
        // checked before an impulse is added.
        if (killAnimator != null && addKillImpulseToAnimator)
        {
            killAnimator.gameObject.AddKillImpulse(killingState);
        }

        if (particles != null && addKillImpulseToParticles)
        {
            particles.AddKillImpulse(killingState);
        }

    }

    /// <summary>
    /// Only saw mode, super saw and speed boost kills play glory effects. Other states get only the
    /// splat or tree effects.
    /// </summary>
    public void KillEnemy(PlayerKillingState killingState)
    {
        if (OnEnemyKilled != null)
        {
            OnEnemyKilled.Invoke(this);
        }

        if (killingState == PlayerKillingState.sawMode || killingState == PlayerKillingState.superSawMode ||
            killingState == PlayerKillingState.speedBost)
        {
            //Play glory kill
            PlayGloryKill(killingState);
        }

        // Trees get the no-blood saw sound and tree particles. Every other type gets a random
        // splat and blood particles pushed by the killing state's impulse. This runs for every
        // killing state, in addition to any glory effects above.
        if (GetComponent<TaggedPrefab>().nestedTag.enemyType.value == EnemyTypeValue.Tree)
        {
            //Play this sound here, but the glory kin handles the others for reasons I don't remember 
            Singleton<SoundEffectsManager>.Instance.audioClips.sawNoBlood.PlaySoundEffect();

            var particles = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.treeParticles);
            particles.transform.position = transform.position;

            particles.AddSawModeImpulse();

        }
        else
        {
            Singleton<SoundEffectsManager>.Instance.PlayRandomSplat();

            var particles = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.bloodParticles);
            particles.transform.position = transform.position;
            particles.AddKillImpulse(killingState);
        }

        this.SafeDestroy();
    }

    public void DestroyFromMachineGun()
    {
        if (OnEnemyKilled != null)
        {
            OnEnemyKilled.Invoke(this);
        }

        // Machine gun kills use a saw mode impulse for both trees and blood. Trees take the first
        // branch even when isIndestructible is set, and other indestructible enemies go through
        // DestroyIndestructable.
        if (GetComponent<TaggedPrefab>().nestedTag.enemyType.value == EnemyTypeValue.Tree)
        {
            var particles = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.treeParticles);
            particles.transform.position = transform.position;

            particles.AddSawModeImpulse();
        }
        else if(!isIndestructible)
        { 
            var particles = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.bloodParticles);
            particles.transform.position = transform.position;
            particles.AddSawModeImpulse();

        }
        else
        {
            DestroyIndestructable();
        }

        this.SafeDestroy();
    }

    public void DestroyIndestructable()
    {

        // Barrels explode; every other indestructible type plays the no-blood sound and rock
        // debris particles. Nothing here raises OnEnemyKilled.
        if(GetComponent<TaggedPrefab>().nestedTag.enemyType.value == EnemyTypeValue.ExplosiveBarrel)
        {
            ExplodeBarrel();
        }
        else 
        {
            Singleton<SoundEffectsManager>.Instance.audioClips.sawNoBlood.PlaySoundEffect();

            var particles = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.rockDestroyParticles);
            particles.transform.position = transform.position;
        }

        this.SafeDestroy();
    }


    /// <summary>
    /// BarrelAnimation is removed and the first MeshRenderer on this object or its children is
    /// hidden; the object itself is not destroyed here.
    /// </summary>
    void ExplodeBarrel()
    {
        Destroy(GetComponent<BarrelAnimation>());
        Singleton<SoundEffectsManager>.Instance.audioClips.explosionDeath.PlaySoundEffect();

        var particles = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.barrelExplosion);
        particles.transform.position = transform.position;

        GetComponentInChildren<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Special case: for super power, or special effect.
    /// </summary>
    public void OnVulnerableCollision()
    {
        var type = GetComponent<TaggedPrefab>().nestedTag.enemyType.value;
        if(type == EnemyTypeValue.ExplosiveBarrel)
        {
            ExplodeBarrel();
        }
        else
        {
            // The default bounce settings apply unless the type is Tree or RockBarrier, which have
            // their own. The chosen settings drive a DOTween scale shake, and the enemy stays in
            // place.
            var bounceAnimation = Singleton<GameVariables>.Instance.defaultEnemyBounceAnimation;
            if (type == EnemyTypeValue.Tree)
            {
                //Light shake / bounce
                bounceAnimation = Singleton<GameVariables>.Instance.treeEnemyBounceAnimation;
            }
            else if (type == EnemyTypeValue.RockBarrier)
            {
                bounceAnimation = Singleton<GameVariables>.Instance.rockEnemyBounceAnimation;
            }

            transform.DOShakeScale(bounceAnimation.duration, bounceAnimation.amount, bounceAnimation.vibrato, bounceAnimation.randomness).SetEase(bounceAnimation.ease);
        }
    }

    

}
