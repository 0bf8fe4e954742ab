// Stand-in for UnityEngine.Application, SystemInfo, DeviceType and RuntimePlatform: a desktop player, not the editor.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
    }

    public enum DeviceType
    {
        Handheld = 1,
        Desktop = 3,
    }

    public static class Application
    {
        private static string m_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "runner-game");
        private static int m_TargetFrameRate = -1;
        private static string m_LastOpenedURL;

        // Where PlayerPrefs and saved games go; the folder exists, as in Unity.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(m_PersistentDataPath);
                return m_PersistentDataPath;
            }
        }

        // Stand-in only: the host chooses the data folder (the player from --data, tests a fresh temp folder).
        public static void SetPersistentDataPath(string path)
        {
            m_PersistentDataPath = path;
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static int targetFrameRate
        {
            get { return m_TargetFrameRate; }
            set { m_TargetFrameRate = value; }
        }

        // Nothing is opened; the URL is kept.
        public static void OpenURL(string url)
        {
            m_LastOpenedURL = url;
        }

        // Stand-in only: the last URL given to OpenURL (null if none since the last reset).
        public static string LastOpenedURL
        {
            get { return m_LastOpenedURL; }
        }

        internal static void Clear()
        {
            m_TargetFrameRate = -1;
            m_LastOpenedURL = null;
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
