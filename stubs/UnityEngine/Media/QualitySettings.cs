// Stand-in for UnityEngine.QualitySettings: the project's quality levels by name and the current one; changes no rendering.
namespace UnityEngine
{
    public sealed class QualitySettings : Object
    {
        // The project's quality levels, in order.
        private static readonly string[] levelNames = { "Fastest", "Medium", "Good", "Best" };

        private static int level = 1;

        private QualitySettings()
        {
        }

        public static string[] names => (string[])levelNames.Clone();

        public static int GetQualityLevel() => level;

        // An index outside the levels is ignored.
        public static void SetQualityLevel(int index)
        {
            if (index >= 0 && index < levelNames.Length)
            {
                level = index;
            }
        }
    }
}
