// Stand-in for UnityEngine.Application, SystemInfo and DeviceType: a desktop player, not the editor.
using System;
using System.IO;

namespace UnityEngine
{
    public enum DeviceType
    {
        Handheld,
        Desktop,
    }

    public static class Application
    {
        private static string persistentDataPathValue = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "runner-game");

        // Where PlayerPrefs and saved games go; the folder exists, as in Unity.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(persistentDataPathValue);
                return persistentDataPathValue;
            }
        }

        // Stand-in only: the host chooses the data folder (the player from --data, tests a fresh temp folder).
        public static void SetPersistentDataPath(string path)
        {
            persistentDataPathValue = path;
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        // Nothing is opened; the link goes to the log.
        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }

        internal static void Clear()
        {
            targetFrameRate = -1;
        }
    }

    public static class SystemInfo
    {
        // A desktop, so the scripts take their mouse path.
        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }
    }
}
