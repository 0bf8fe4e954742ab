// Plain stand-in for Unity's remote settings service (RemoteSettings): no server here, so no key has a value and Updated never fires.
namespace UnityEngine
{
    public class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        // Never raised: there is no server to update from.
        public static event UpdatedEventHandler Updated;

        private RemoteSettings()
        {
        }

        // 0, as for any key the server does not hold.
        public static int GetInt(string key) => 0;
    }
}
