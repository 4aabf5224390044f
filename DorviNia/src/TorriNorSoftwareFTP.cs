/*
 * Builds FTP locations for licensing data from the configured server setting in
 * Properties.Settings. Each expression is rebuilt on every read, so a changed setting takes effect
 * at once. The paths put trial, license, install, message and log data under one product folder.
 * The user name and password are read directly from the same settings.
 */
namespace DorviNia
{
    internal class TorriNorSoftwareFTP
    {
        internal static string ftpTrialExpiredLog => Properties.Settings.Default.FtpServidor + "/vendor.example/TorriNor/TrialExpiredLog";
        internal static string ftpInstallLog => Properties.Settings.Default.FtpServidor + "/vendor.example/TorriNor/InstallLog";
        internal static string ftpTrial => Properties.Settings.Default.FtpServidor + "/vendor.example/TorriNor/Trial";
        internal static string ftpLicense => Properties.Settings.Default.FtpServidor + "/vendor.example/TorriNor/License";
        internal static string ftpBase => Properties.Settings.Default.FtpServidor + "/vendor.example/TorriNor";
        internal static string ftpMessages => Properties.Settings.Default.FtpServidor + "/vendor.example/TorriNor/ListMessages.dat";
        internal static string ftpLog => Properties.Settings.Default.FtpServidor + "/vendor.example/TorriNor/Log";
        internal static string ftpUserLog => Properties.Settings.Default.FtpServidor + "/vendor.example/TorriNor/UserLogs";
        /// <summary>
        /// Unlike the paths above, this one and the next sit one level above the product folder.
        /// </summary>
        internal static string ftpResumoLogFile => Properties.Settings.Default.FtpServidor + "/vendor.example/ResumoLog.dat";
        internal static string ftpSetupFile => Properties.Settings.Default.FtpServidor + "/vendor.example/SetupFile.txt";

        internal static string userName => Properties.Settings.Default.FtpUsuario;
        internal static string senha => Properties.Settings.Default.FtpSenha;
    }
}
