using Microsoft.Win32;

namespace Eastern_Front_Launcher
{
    /// <summary>
    /// Reads string values under HKEY_LOCAL_MACHINE.
    /// </summary>
    public class RegistryRead
    {
        public RegistryRead()
        {

        }

        /// <summary>
        /// Returns the value under HKEY_LOCAL_MACHINE\subKey, or null when the key or the value is
        /// missing.
        /// </summary>
        public string Read(string valueName, string subKey)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey))
            {
                if (key == null) return null;
                object value = key.GetValue(valueName);
                return value == null ? null : value.ToString();
            }
        }
    }
}
