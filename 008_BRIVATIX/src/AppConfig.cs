using System.Configuration;

namespace BRIVATIX
{
    /// <summary>
    /// Writes the login's remembered values (TraderId, CorpId, AccountId, UserId, PWD, APD2 …) into
    /// the appSettings of the program's .config file, where ConfigurationManager.AppSettings reads
    /// them at the next start.
    /// </summary>
    public class AppConfig
    {
        public enum EnumConfigType
        {
            User = 1
        }

        /// <summary>Which settings the values go to (EnumConfigType); the callers write the user's login values.</summary>
        public int ConfigType;

        /// <summary>The value of key converted to type; throws when the key is missing.</summary>
        public object GetValue(string key, System.Type type)
        {
            return new AppSettingsReader().GetValue(key, type);
        }

        public void SetValue(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        public void removeElement(string key)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
