// Stand-in for UnityEngine.QualitySettings: the project's quality levels by name and the current one; changes no rendering.
namespace UnityEngine
{
    public sealed class QualitySettings : Object
    {
        // The project's quality levels, in order.
        private static readonly string[] s_Names = { "Fastest", "Medium", "Good", "Best" };

        private static int s_Level = 1;

        private QualitySettings()
        {
        }

        public static string[] names => (string[])s_Names.Clone();

        public static int GetQualityLevel() => s_Level;

        // An index outside the levels is ignored.
        public static void SetQualityLevel(int index)
        {
            if (index >= 0 && index < s_Names.Length)
            {
                s_Level = index;
            }
        }
    }
}
