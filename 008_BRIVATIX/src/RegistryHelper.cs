/*
 * Reads and writes string values under HKEY_CURRENT_USER. Each access opens the subkey writable,
 * creating it first when it is missing.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace BRIVATIX
{
    public class RegistryHelper
    {
        private RegistryKey GetCurrentUserKey(string subKey)
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (regKey == null) /// 表示不存在，只能創造可讀寫的key
            {
                regKey = Registry.CurrentUser.CreateSubKey(subKey);
            }
            return regKey;
        }

        public string GetCurrentUserValue(string subKey, string name, string defalutValue)
        {
            // A missing value yields defalutValue; any stored value, string or not, comes back
            // through ToString.
            return GetCurrentUserKey(subKey).GetValue(name, defalutValue).ToString();
        }

        public void SetCurrentUserValue(string subKey, string name, string value)
        {
            // A string argument is stored as a REG_SZ value under the opened or newly created
            // subkey.
            GetCurrentUserKey(subKey).SetValue(name, value);
        }
    }
}
