/*
 * Makes an object a collectible power-up. On Start it tags and layers itself as a player trigger,
 * reads its power-up kind from its TaggedPrefab and syncs its visibility to the player's current
 * mode. Collect starts the matching power-up through PowerUpController and destroys the pickup.
 */
using UnityEngine;
using DG.Tweening;

public class PowerUpItemController : MonoBehaviour {

    private PowerUpTypeValue powerUpType;

	void Start () {
		gameObject.tag = Tags.powerUp;
        Layers.SetLayer(gameObject, Layers.playerTrigger);
		GetComponent<Collider>().isTrigger = true;
        // The kind must be read before the visibility check below, which depends on it.
        powerUpType = GetComponent<TaggedPrefab>().nestedTag.powerUpType.value;
        var currentPlayerMode = PlayerController.Instance().GetCurrentMode();
        PlayerGameplayModeUpdate(PlayerController.Instance(), currentPlayerMode);
	}

    // Listens for its whole life, since a hidden pickup must still hear the mode that shows it again.
    void Awake() {
        PlayerController.OnPlayerGameplayModeUpdate += PlayerGameplayModeUpdate;
    }

    void OnDestroy() {
        PlayerController.OnPlayerGameplayModeUpdate -= PlayerGameplayModeUpdate;
    }

    void PlayerGameplayModeUpdate(PlayerController player, PlayerGameplayMode gameplayMode) {
        // Only machine-gun pickups react: they hide while the player is in SupersawMode and
        // reappear in any other mode, while other kinds are never toggled here.
        if (gameObject != null && powerUpType == PowerUpTypeValue.MachineGun) {
            if (gameplayMode == PlayerGameplayMode.SupersawMode) {
                gameObject.SetActive(false);
            } else {
                gameObject.SetActive(true);
            }
        }
    }

    #region Business
    public void Collect() {
        if (powerUpType == PowerUpTypeValue.GoldRush) {
            PowerUpController.Instance.StartGoldRush();
        } else if (powerUpType == PowerUpTypeValue.MachineGun) {
            PowerUpController.Instance.StartMachineGun();
        }
        this.SafeDestroy();
    }
    #endregion
}
