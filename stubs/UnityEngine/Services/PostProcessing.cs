// Plain stand-in for Unity's post-processing package (UnityEngine.PostProcessing): the settings model classes, holders only; nothing is rendered.
using System;

namespace UnityEngine.PostProcessing
{
    [Serializable]
    public abstract class PostProcessingModel
    {
    }

    [Serializable]
    public class AntialiasingModel : PostProcessingModel
    {
    }

    [Serializable]
    public class BloomModel : PostProcessingModel
    {
    }

    [Serializable]
    public class ColorGradingModel : PostProcessingModel
    {
    }

    [Serializable]
    public class DepthOfFieldModel : PostProcessingModel
    {
    }

    [Serializable]
    public class MotionBlurModel : PostProcessingModel
    {
    }
}
