using UnityEngine;
using System.Collections.Generic;
using GameUtils;

/// <summary>
/// Dresses the player in the selected costume and saw, with the materials from PrefabFetcher's
/// WaynesawMaterials. Added to the player at run time.
/// </summary>
public class WaynesawAppearanceController : MonoBehaviour {
    private const string sawBladeName = "SAWBLADE";

    public void ReloadFromLoadout() {
        WaynesawMaterials materials = Singleton<PrefabFetcher>.Instance.WaynesawMaterials;

        ApplyCostume(materials.CostumeMaterial(LoadOutManager.SelectedCostume().identifier));
        ApplySaw(materials.SawMaterial(LoadOutManager.SelectedBlade().identifier));
    }

    /// <summary>
    /// The costume goes into the normal body's material (the first renderer's, which
    /// PlayerController copies and tints with the saw meter), so the meter tint keeps working.
    /// </summary>
    private void ApplyCostume(Material costumeMaterial) {
        if (costumeMaterial == null) { return; }

        GameObject body = GetComponent<PlayerController>().normalModeWaynesawGameObject;
        Renderer[] bodyRenderers = body.GetComponentsInChildren<Renderer>(true);
        if (bodyRenderers.Length > 0 && bodyRenderers[0].sharedMaterial != null) {
            bodyRenderers[0].sharedMaterial.color = costumeMaterial.color;
        }
    }

    /// <summary>
    /// Every saw blade model of the player (normal and super saw) gets the saw's material.
    /// </summary>
    private void ApplySaw(Material sawMaterial) {
        if (sawMaterial == null) { return; }

        List<Transform> sawBlades = transform.FindChildrenByName(sawBladeName);
        foreach (Transform sawBlade in sawBlades) {
            foreach (Renderer renderer in sawBlade.GetComponentsInChildren<Renderer>(true)) {
                renderer.sharedMaterial = sawMaterial;
            }
        }
    }
}
