/// <summary>
/// Animator state names.
/// </summary>
public static class AnimationNames
{
    /// <summary>
    /// These strings go to Animator.Play, so each must match a state name in the controller
    /// exactly.
    /// </summary>
    public static class MenuLumberJack
    {
        public static string idle = "Idle";
    }

    public static class ToolBox
    {
        public static string dancing = "Dancing";
        public static string opening = "Opening";
    }
}
