using DG.Tweening;
using UnityEngine;

/// <summary>
/// Idle wobble of an explosive barrel's mesh, rocking it from side to side until the component is
/// removed.
/// </summary>
public class BarrelAnimation : MonoBehaviour
{
    public float wobbleAngle = 5f;
    public float wobbleDuration = 0.6f;

    private Tweener wobbleTween;

    void Start()
    {
        MeshRenderer mesh = GetComponentInChildren<MeshRenderer>();
        if (mesh == null)
        {
            return;
        }

        Transform meshTransform = mesh.transform;
        Vector3 restRotation = meshTransform.localEulerAngles;
        meshTransform.localRotation = Quaternion.Euler(restRotation + new Vector3(0, 0, -wobbleAngle));
        wobbleTween = meshTransform.DOLocalRotate(restRotation + new Vector3(0, 0, wobbleAngle), wobbleDuration)
            .SetEase(Ease.InOutCubic)
            .SetLoops(-1, LoopType.Yoyo);
    }

    void OnDestroy()
    {
        if (wobbleTween != null && wobbleTween.IsActive())
        {
            wobbleTween.Kill();
        }
    }
}
