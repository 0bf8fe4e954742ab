using UnityEngine;

/// <summary>
/// The machine gun's reach: a trigger volume (the prefab's collider) kept ahead of the player while
/// the gun is on. Enemies it meets in front of the player are shot down. PlayerController turns it
/// on and off with SetActive; PowerUpController decides how long it stays on.
/// </summary>
public class MachineGunController : MonoBehaviour {
    /// <summary>
    /// Where the volume sits relative to the player. Example: (0, 0, 15) centres it 15 units ahead.
    /// </summary>
    public Vector3 offsetFromPlayer = new Vector3(0, 0, 15);

    private bool firing = false;
    private GameObject machineGunEffect;

    public void StartMachineGun() {
        firing = true;
        FollowPlayer();

        // The muzzle effect sits on the player's gun, so it shows and hides with the gun.
        if (machineGunEffect == null) {
            machineGunEffect = Instantiate<GameObject>(Singleton<PrefabFetcher>.Instance.particleFabs.machineGunEffect);
            machineGunEffect.transform.SetParent(PlayerController.Instance().GetMachineGun().transform);
            machineGunEffect.transform.localPosition = Vector3.zero;
        }
    }

    void OnDisable() {
        firing = false;
    }

    void LateUpdate() {
        if (firing) {
            FollowPlayer();
        }
    }

    private void FollowPlayer() {
        transform.position = PlayerController.Instance().transform.position + offsetFromPlayer;
    }

    void OnTriggerEnter(Collider other) {
        if (!firing) { return; }
        if (other.tag != Tags.enemy) { return; }

        EnemyController enemy = other.gameObject.GetComponent<EnemyController>();
        // Only enemies still in front of the player are shot.
        if (enemy != null && enemy.transform.position.z > PlayerController.Instance().transform.position.z) {
            enemy.DestroyFromMachineGun();
        }
    }
}
