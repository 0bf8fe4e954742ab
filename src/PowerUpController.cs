/*
 * Runs the timed Gold Rush and Machine Gun power-ups. Gold Rush turns every active enemy, and each
 * one spawned while it lasts, gold by dropping a pooled coin at the enemy and marking it. On
 * expiry it reverts those enemies and returns their coins to the coin pool. Each start kills that
 * power-up's running DOTween timer and begins a new one, so picking it up again restarts the full
 * duration rather than stacking.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PowerUpController : Singleton<PowerUpController> {

    #region Business
    public void ToggleGoldRush() {
        SetGoldRushEnabled(!goldRushEnabled);
    }

    public void StartGoldRush() {
        GameplayWordArtViewController.ShowPopup(WordArt.GoldRush);
        if (goldRushTimer != null) {
            goldRushTimer.Kill();
            goldRushTimer = null;
        }
        // If Gold Rush is already on, this call returns at once, and only the timer below
        // restarts.
        SetGoldRushEnabled();
        goldRushTimer = DOTween.Sequence();
        goldRushTimer.AppendInterval(GameVariables.Instance.powerUps.goldRush.duration);
        goldRushTimer.OnComplete(() => {
            SetGoldRushEnabled(false);
            SoundEffectsManager.Instance.audioClips.goldRushDeactivate.PlaySoundEffect(false);
        });
        SoundEffectsManager.Instance.audioClips.goldRushActivate.PlaySoundEffect(false);
    }

    public void SetGoldRushEnabled(bool enabled = true) {
        // Guards against running the enable or disable work twice, which would make enemies gold
        // again or spawn duplicate exit particles.
        if (goldRushEnabled == enabled) return;
        goldRushEnabled = enabled;
        // Subscribing to spawns here means enemies created later in the rush are converted too,
        // not just those found now.
        ListenEnemySpawn(enabled);
        if (enabled) {
            var enemies = GameObject.FindObjectsOfType<EnemyController>();
            foreach (var enemy in enemies) {
                MakeGold(enemy);
            }
        } else {
            // Entries whose objects were destroyed during the rush are dropped before the lists
            // are walked.
            goldEnemies = goldEnemies.RemoveNull();
            goldRushCoins = goldRushCoins.RemoveNull();
            foreach (var enemy in goldEnemies) {
                if (enemy != null && enemy.gameObject != null) {
                    enemy.SetGoldRush(false);
                    var exitParticles = GameObject.Instantiate(PrefabFetcher.Instance.particleFabs.goldRushExit);
                    exitParticles.transform.position = enemy.transform.position;
                }
            }
            foreach (var coin in goldRushCoins) {
                if (coin != null && coin.gameObject != null) {
                    // Coins still on the field go back to the coin pool; both lists are cleared
                    // afterwards so the next rush starts empty.
                    PrefabFetcher.Instance.coinPooler.Free(coin.gameObject);
                }
            }
            goldEnemies.Clear();
            goldRushCoins.Clear();
        }
    }

    void MakeGold(EnemyController enemy) {
        if (enemy != null && enemy.gameObject != null) {
            // Coins come from the lazily created coin pool, the same one the disable path frees
            // into.
            var coinGo = PrefabFetcher.Instance.GetCoinPooler().Get();
            var cc = coinGo.GetComponent<CollectibleController>();
            cc.SetPickupType(PickupTypeValue.Coin);
            goldRushCoins.Add(coinGo.GetComponent<CollectibleController>());
            // The coin is first placed at the enemy's origin, then, if the enemy has a collider,
            // moved so its vertical collider center matches the enemy's.
            coinGo.transform.position = enemy.gameObject.transform.position;
            var enemyCollider = enemy.gameObject.GetComponent<Collider>();
            if (enemyCollider != null) {
                coinGo.transform.AlignWithCollider(ColliderAlignmentTag.Value.yCenter, enemyCollider, ColliderAlignmentTag.Value.yCenter);
            }
            var enterParticles = GameObject.Instantiate(PrefabFetcher.Instance.particleFabs.goldRushEnter);
            enterParticles.transform.position = enemy.transform.position;
            enemy.SetGoldRush(true);
            goldEnemies.Add(enemy);
        }
    }

    void ListenEnemySpawn(bool listen) {
        // Tracks subscription state so the spawn handler is never added twice or removed when it
        // was not added.
        if (listen == listeningEnemySpawn) return;
        listeningEnemySpawn = listen;
        if (listen) {
            EnemyController.OnEnemySpawned += OnEnemySpawn;
        } else {
            EnemyController.OnEnemySpawned -= OnEnemySpawn;
        }
    }

    void OnEnemySpawn(EnemyController enemyController) {
        if (goldRushEnabled) {
            MakeGold(enemyController);
        }
    }
    #endregion
    #region Machine Gun

    public void StartMachineGun() {
        GameplayWordArtViewController.ShowPopup(WordArt.MachineGun);
        
        if (machineGunTimer != null) {
            machineGunTimer.Kill();
            machineGunTimer = null;
        }
        // Unlike Gold Rush there is no enabled flag; each start turns the player's machine gun on
        // again, and only the latest timer turns it off.
        PlayerController.Instance().SetMachineGunActive(true);
        machineGunTimer = DOTween.Sequence();
        machineGunTimer.AppendInterval(GameVariables.Instance.powerUps.machineGun.duration);
        machineGunTimer.OnComplete(() => {
            PlayerController.Instance().SetMachineGunActive(false);
        });
    }
    #endregion

    #region Data
    private bool listeningEnemySpawn = false;
    private bool goldRushEnabled = false;

    private GameObject coinPrefab;

    private Sequence goldRushTimer;
    private Sequence machineGunTimer;
    
    private List<CollectibleController> goldRushCoins = new List<CollectibleController>();
    private List<EnemyController> goldEnemies = new List<EnemyController>();

    #endregion
}
