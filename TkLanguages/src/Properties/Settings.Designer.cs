namespace TkLanguages.Properties
{
    /// <summary>
    /// User settings of the language part, as in Settings.settings: the culture that cLanguage reads.
    /// </summary>
    [global::System.Configuration.SettingsProvider(typeof(global::System.Configuration.LocalFileSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("pt-BR")]
        public string NomeCultura
        {
            get { return (string)this["NomeCultura"]; }
            set { this["NomeCultura"] = value; }
        }
    }
}
