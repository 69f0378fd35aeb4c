/*
 * Stands in for Secure, the product's licence check (licence library; namespace IxdeRoTELE,
 * which VVSUIClass imports). The real check (Algorithm) and its password derivation are hidden and
 * not part of this build: this stand-in refuses every licence. GetPassword only reads, blackList
 * only sets Black, and the three-year term can't be read without the cipher.
 */
using Microsoft.Win32;

namespace IxdeRoTELE
{
    public class Secure
    {
        /// <summary>The HKEY_CURRENT_USER subkey that holds the licence values.</summary>
        public string globalPath { get; set; }

        /// <summary>Marks the licence as blacklisted; nothing here ever clears the mark.</summary>
        public void blackList()
        {
            if (string.IsNullOrEmpty(globalPath))
            {
                return;
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(globalPath))
            {
                key.SetValue("Black", "true");
            }
        }

        /// <summary>The stored password under HKEY_CURRENT_USER\reg, or an empty string.</summary>
        public string GetPassword(string reg)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(reg))
            {
                object value = key == null ? null : key.GetValue("Password");
                return value == null ? string.Empty : value.ToString();
            }
        }

        /// <summary>The licence check. The real algorithm is not available: every licence is refused.</summary>
        public bool Algorithm(string password, string reg)
        {
            return false;
        }

        /// <summary>"error": the stored dates are encrypted and the cipher is not part of this build.</summary>
        public string dayDifPutPresent_3year()
        {
            return "error";
        }
    }
}
