namespace DorviNia
{
    internal class TorriNorSoftwareFTP
    {
        internal static readonly string ftpTrialExpiredLog = "ftp://ftp.vendor.example/vendor.example/TorriNor/TrialExpiredLog";
        internal static readonly string ftpInstallLog = "ftp://ftp.vendor.example/vendor.example/TorriNor/InstallLog";
        internal static readonly string ftpTrial = "ftp://ftp.vendor.example/vendor.example/TorriNor/Trial";
        internal static readonly string ftpLicense = "ftp://ftp.vendor.example/vendor.example/TorriNor/License";
        internal static readonly string ftpBase = "ftp://ftp.vendor.example/vendor.example/TorriNor";
        internal static readonly string ftpMessages = "ftp://ftp.vendor.example/vendor.example/TorriNor/ListMessages.dat";
        internal static readonly string ftpLog = "ftp://ftp.vendor.example/vendor.example/TorriNor/Log";
        internal static readonly string ftpUserLog = "ftp://ftp.vendor.example/vendor.example/TorriNor/UserLogs";
        internal static readonly string ftpResumoLogFile = "ftp://ftp.vendor.example/vendor.example/ResumoLog.dat";
        internal static readonly string ftpSetupFile = "ftp://ftp.vendor.example/vendor.example/SetupFile.txt";

        internal static readonly string userName = "<FTP_USER>";
        internal static readonly string senha = "<FTP_PASSWORD>";
    }
}
