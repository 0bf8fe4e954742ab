// Plain stand-in for Unity's post-processing package (UnityEngine.PostProcessing): the settings model classes, holders only; nothing is rendered.
using System;

namespace UnityEngine.PostProcessing
{
    [Serializable]
    public class AntialiasingModel
    {
    }

    [Serializable]
    public class BloomModel
    {
    }

    [Serializable]
    public class ColorGradingModel
    {
    }

    [Serializable]
    public class DepthOfFieldModel
    {
    }

    [Serializable]
    public class MotionBlurModel
    {
    }
}
