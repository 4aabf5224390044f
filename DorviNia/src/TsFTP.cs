/*
 * Moves files between the local disk and fixed folders on an FTP server for trial, license, log
 * and setup data. The public wrappers build each target URL from a folder path held in static
 * settings fields, adding a computer ID or serial key with a .lic suffix or a log name with .dat,
 * then hand off with the stored credentials to a small set of FtpWebRequest helpers. Uploads and
 * deletions report success as a bool, and downloads return FTPDownloadResultEnum so callers can
 * tell a missing file from a network failure. The listing methods answer only when the caller's
 * password equals a fixed literal. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace DorviNia
{
    public class TsFTP
    {

        #region Métodos Públicos

        /// <summary>
        /// Reads the server's clock by writing a one-line temp.txt in the working directory,
        /// uploading it to the base folder and returning the server's timestamp for that file. If
        /// either step fails, the result is false and date stays today's local date.
        /// </summary>
        public bool GetDateTimeServer(out DateTime date)
        {
            date = DateTime.Today;
            string s = "temp.txt";
            string[] texts = { "TorriNor DateTime test" };
            File.WriteAllLines(s, texts);
            if (UploadFtpFile(s, TorriNorSoftwareFTP.ftpBase + "/" + s, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha))
            {
                return FtpGetFileTimestamp(TorriNorSoftwareFTP.ftpBase + "/" + s, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha, out date);
            }
            return false;
        }

        /// <summary>
        /// The local file name is also used as the remote name.
        /// </summary>
        public bool SendFileToTrialExpiredFtp(string fileName)
        {
            return UploadFtpFile(fileName, TorriNorSoftwareFTP.ftpTrialExpiredLog + "/" + fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        /// <summary>
        /// The remote name is computerID plus .lic, giving one file per computer ID in the trial
        /// folder.
        /// </summary>
        public bool SendFileToTrialFTP(string fileName, string computerID)
        {
            return UploadFtpFile(fileName, TorriNorSoftwareFTP.ftpTrial + "/" + computerID + ".lic", TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        /// <summary>
        /// OK is 0. ErroSalvarArquivo means the server answered but the local file could not be
        /// created.
        /// </summary>
        public enum FTPDownloadResultEnum
        {
            OK = 0,
            FileDoNotExist,
            ConnectionError,
            ErroSalvarArquivo
        }

        public FTPDownloadResultEnum LoadFileFromInstallLog(string logName, string fileName)
        {
            return DownloadFtpFile(TorriNorSoftwareFTP.ftpInstallLog + "/" + logName, fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        public FTPDownloadResultEnum LoadFileFromTrialFTP(string computerID, string fileName)
        {
            return DownloadFtpFile(TorriNorSoftwareFTP.ftpTrial + "/" + computerID + ".lic", fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        /// <summary>
        /// logName is given without an extension, and .dat is appended for the remote name.
        /// </summary>
        public FTPDownloadResultEnum LoadFileFromLogFTP(string logName, string fileName)
        {
            return DownloadFtpFile(TorriNorSoftwareFTP.ftpLog + "/" + logName + ".dat", fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        public FTPDownloadResultEnum LoadFileFromUserLogFTP(string logName, string fileName)
        {
            return DownloadFtpFile(TorriNorSoftwareFTP.ftpUserLog + "/" + logName + ".dat", fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        public FTPDownloadResultEnum LoadResultLogFile(string fileName)
        {
            return DownloadFtpFile(TorriNorSoftwareFTP.ftpResumoLogFile, fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        public bool SendFileToLicenseFTP(string fileName, string serialKey)
        {
            return UploadFtpFile(fileName, TorriNorSoftwareFTP.ftpLicense + "/" + serialKey + ".lic", TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        public bool SendResumoLogFile(string fileName)
        {
            return UploadFtpFile(fileName, TorriNorSoftwareFTP.ftpResumoLogFile, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        public bool SendFileToLogFTP(string fileName)
        {
            return UploadFtpFile(fileName, TorriNorSoftwareFTP.ftpLog + "/" + fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        /// <summary>
        /// Only the file-name part of the local path is used on the server.
        /// </summary>
        public bool SendFileToUserLogFTP(string completeSourceFileName)
        {
            string fileName = Path.GetFileName(completeSourceFileName);
            return UploadFtpFile(completeSourceFileName, TorriNorSoftwareFTP.ftpUserLog + "/" + fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        public FTPDownloadResultEnum LoadFileFromLicenseFTP(string serialKey, string fileName)
        {
            return DownloadFtpFile(TorriNorSoftwareFTP.ftpLicense + "/" + serialKey + ".lic", fileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }      

        /// <summary>
        /// When the password differs, the result is false with a null list; otherwise it is
        /// whatever DirectoryList returns for the trial folder. The other three listing methods
        /// follow the same pattern for their folders.
        /// </summary>
        public bool ListTrialFiles(out List<string> listFiles, string password)
        {
            if (password == "<ADMIN_PASSWORD>")
            {
                return DirectoryList(TorriNorSoftwareFTP.ftpTrial, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha, out listFiles);
            }
            else
            {
                listFiles = null;
                return false;
            }
        }

        public bool ListLicenseFiles(out List<string> listFiles, string password)
        {
            if (password == "<ADMIN_PASSWORD>")
            {
                return DirectoryList(TorriNorSoftwareFTP.ftpLicense, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha, out listFiles);
            }
            else
            {
                listFiles = null;
                return false;
            }
        }

        public bool ListLogFiles(out List<string> listFiles, string password)
        {
            if (password == "<ADMIN_PASSWORD>")
            {
                return DirectoryList(TorriNorSoftwareFTP.ftpLog, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha, out listFiles);
            }
            else
            {
                listFiles = null;
                return false;
            }
        }

        public bool ListInstallLogFiles(out List<string> listFiles, string password)
        {
            if (password == "<ADMIN_PASSWORD>")
            {
                return DirectoryList(TorriNorSoftwareFTP.ftpInstallLog, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha, out listFiles);
            }
            else
            {
                listFiles = null;
                return false;
            }
        }

        /// <summary>
        /// Takes a path relative to the base folder. The server path comes first here, while the
        /// four-argument helper takes the URL first and the local path second.
        /// </summary>
        public FTPDownloadResultEnum DownloadFtpFile(string serverFileName, string localFileName)
        {
            string url = TorriNorSoftwareFTP.ftpBase + "/" + serverFileName;
            return DownloadFtpFile(url, localFileName, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        /// <summary>
        /// Server path first, as in the download overload; the four-argument helper takes the local
        /// path first.
        /// </summary>
        public bool UploadFtpFile(string serverFileName, string localFileName)
        {
            string url = TorriNorSoftwareFTP.ftpBase + "/" + serverFileName;
            return UploadFtpFile(localFileName, url, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }

        public void DeleteInstallLog(string logFile)
        {
            DeleteFile(TorriNorSoftwareFTP.ftpInstallLog + "/" + logFile, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha);
        }


        #endregion

        #region Métodos Privados

        /// <summary>
        /// Returns true once the server answers the delete. Any exception, such as a missing file
        /// or a refused login, gives false.
        /// </summary>
        public bool DeleteFile(string url, string userName, string password)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
                request.Credentials = new NetworkCredential(userName, password);
                request.Method = WebRequestMethods.Ftp.DeleteFile;

                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public FTPDownloadResultEnum DownloadSetupFile(out string[] TextFile)
        {
            return DownloadTextFile(TorriNorSoftwareFTP.ftpSetupFile, TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha, out TextFile);
        }

        /// <summary>
        /// Reads the whole remote file as lines with a 5-second timeout. Only WebException is
        /// mapped to a result: a file-unavailable reply (FTP 550) becomes FileDoNotExist, any other
        /// web failure becomes ConnectionError, and TextFile stays null.
        /// </summary>
        public FTPDownloadResultEnum DownloadTextFile(string url, string userName, string password, out string[] TextFile)
        {
            TextFile = null;
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
                request.Timeout = 5000;
                request.Credentials = new NetworkCredential(userName, password);
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                List<string> lista = new List<string>();
                using (Stream ftpStream = request.GetResponse().GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(ftpStream))
                    {
                        while (!reader.EndOfStream)
                        {
                            string line = reader.ReadLine();
                            lista.Add(line);
                        }
                    }
                }
                TextFile = lista.ToArray();
                return FTPDownloadResultEnum.OK;
            }
            catch (WebException ex)
            {
                FtpWebResponse resp = ex.Response as FtpWebResponse;
                if (resp != null && resp.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    return FTPDownloadResultEnum.FileDoNotExist;
                return FTPDownloadResultEnum.ConnectionError;
            }
        }

        /// <summary>
        /// Streams the remote file in binary mode into savePath in 2048-byte blocks, creating the
        /// local file or overwriting an existing one.
        /// </summary>
        public FTPDownloadResultEnum DownloadFtpFile(string url, string savePath, string userName, string password)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
                request.Method = WebRequestMethods.Ftp.DownloadFile;

                request.Credentials = new NetworkCredential(userName, password);
                request.UseBinary = true;

                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    using (Stream ftpStream = response.GetResponseStream())
                    {
                        // The local file is opened only after the server has responded, so a
                        // missing remote file never creates or truncates it. If the open fails,
                        // the result is ErroSalvarArquivo.
                        FileStream fileStream = null;
                        try
                        {
                            fileStream = new FileStream(savePath, FileMode.Create);
                        }
                        catch
                        {
                            return FTPDownloadResultEnum.ErroSalvarArquivo;
                        }

                        using (fileStream)
                        {
                            byte[] buffer = new byte[2048];
                            int read = ftpStream.Read(buffer, 0, buffer.Length);
                            while (read > 0)
                            {
                                fileStream.Write(buffer, 0, read);
                                read = ftpStream.Read(buffer, 0, buffer.Length);
                            }
                        }
                    }
                }
                return FTPDownloadResultEnum.OK;
            }
            catch (WebException ex)
            {
                FtpWebResponse resp = ex.Response as FtpWebResponse;
                if (resp != null && resp.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    return FTPDownloadResultEnum.FileDoNotExist;
                return FTPDownloadResultEnum.ConnectionError;
            }
        }
        /// <summary>
        /// Sends a local file with its size in ContentLength and a 10-second timeout, copying
        /// 2048-byte blocks until the count of sent bytes reaches the file length. Any exception,
        /// such as a missing local file or a refused connection, gives false.
        /// </summary>
        public bool UploadFtpFile(string filePath, string url, string userName, string password)
        {
            try
            {
                FileInfo file = new FileInfo(filePath);
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
                request.Method = WebRequestMethods.Ftp.UploadFile;

                request.Credentials = new NetworkCredential(userName, password);
                request.UseBinary = true;
                request.ContentLength = file.Length;
                request.Timeout = 10000;
                using (FileStream fs = file.OpenRead())
                {
                    byte[] buffer = new byte[2048];
                    int bytesSent = 0;
                    int bytes = 0;
                    using (Stream stream = request.GetRequestStream())
                    {
                        while (bytesSent < file.Length)
                        {
                            bytes = fs.Read(buffer, 0, buffer.Length);
                            stream.Write(buffer, 0, bytes);
                            bytesSent += bytes;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Requests the detailed listing and keeps the last space-separated field of each line as
        /// the name, so a name that contains spaces keeps only its last word. Reading stops at the
        /// first empty line. listFiles is never null; after a failure it holds whatever was read
        /// before the error.
        /// </summary>
        public bool DirectoryList(string url, string userName, string password, out List<string> listFiles)
        {
            listFiles = new List<string>();
            try
            {
                FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(url);
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.Credentials = new NetworkCredential(userName, password);
                request.Timeout = 10000;

                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                string name = reader.ReadLine();
                while (!string.IsNullOrEmpty(name))
                {
                    string[] separarNomesPath = name.Split(' ');
                    listFiles.Add(separarNomesPath[separarNomesPath.Length - 1]);
                    name = reader.ReadLine();
                }

                reader.Close();
                response.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the server's last-modified time for the file. A failed request gives false and
        /// today's local date.
        /// </summary>
        public bool FtpGetFileTimestamp(string url, string userName, string password, out DateTime date)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = WebRequestMethods.Ftp.GetDateTimestamp;
            request.Credentials = new NetworkCredential(userName, password);
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    date = response.LastModified;
                    return true;
                }
            }
            catch
            {
                date = DateTime.Today;
                return false;
            }
        }
        #endregion
    }
}
