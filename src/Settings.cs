/*
 * Serializable inspector groups of post-processing models: motion blur, antialiasing, bloom, depth
 * of field and a tilt-shift switch, plus default and rain colour grading.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.PostProcessing;

[System.Serializable]
public class PostProcessingSettings {
    public MotionBlurModel motionBlur;
    public AntialiasingModel antialiasing;
    public BloomModel bloom;
    public DepthOfFieldModel depthOfField;
    public bool useTiltShift;
}

[System.Serializable]
public class ColorGradingSettings {
    public ColorGradingModel defaultColorGrading;
    public ColorGradingModel rainColorGrading;
}
