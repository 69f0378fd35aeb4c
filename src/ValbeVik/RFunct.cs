/*
 * Registry helpers of the licence code: write one value, read one value (of this user or, by SID,
 * of another user) and list a key's subkeys. Reads answer null where the key or value is absent.
 */
using Microsoft.Win32;

namespace ValbeVik
{
    public static class RFunct
    {
        public static void WriteValue(RegistryKey root, string subkey, string name, string value)
        {
            using (RegistryKey key = root.CreateSubKey(subkey))
            {
                key.SetValue(name, value);
            }
        }

        public static string ReadValue(RegistryKey root, string subkey, string name)
        {
            using (RegistryKey key = root.OpenSubKey(subkey))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }

        /// <summary>A value under HKEY_USERS\sid\subkey.</summary>
        public static string ReadValueHKUser(string sid, string subkey, string name)
        {
            return ReadValue(Registry.Users, sid + "\\" + subkey, name);
        }

        public static string[] ReadSubKeys(RegistryKey root, string subkey)
        {
            using (RegistryKey key = root.OpenSubKey(subkey))
            {
                string[] names = key == null ? null : key.GetSubKeyNames();
                return names == null || names.Length == 0 ? null : names;
            }
        }
    }
}
