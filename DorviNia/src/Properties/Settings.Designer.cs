namespace DorviNia.Properties
{
    /// <summary>
    /// User settings of DorviNia, as in Settings.settings: the licence and message server (FTP
    /// address, account) and the address asked for this computer's public IP. By default they point
    /// at this machine (127.0.0.1); .ci/ftp-server starts the FTP server with this account.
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
        [global::System.Configuration.DefaultSettingValue("ftp://127.0.0.1")]
        public string FtpServidor
        {
            get { return (string)this["FtpServidor"]; }
            set { this["FtpServidor"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("tsftp")]
        public string FtpUsuario
        {
            get { return (string)this["FtpUsuario"]; }
            set { this["FtpUsuario"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("tsftp-local")]
        public string FtpSenha
        {
            get { return (string)this["FtpSenha"]; }
            set { this["FtpSenha"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("http://127.0.0.1:8089/")]
        public string EnderecoIP
        {
            get { return (string)this["EnderecoIP"]; }
            set { this["EnderecoIP"] = value; }
        }
    }
}
