using System;
using System.Net;

namespace DorviNia
{
    class RealDateTime
    {
        /// <summary>
        /// Obtém a data/hora real informada por um servidor FTP 
        /// </summary>
        private DateTime FtpGetFileTimestamp( string uri, string user_name, string password)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = WebRequestMethods.Ftp.GetDateTimestamp;

            // Add the user name and password.
            request.Credentials = new NetworkCredential(user_name, password);

            // Get the response.
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    return response.LastModified; 
                }
            }
            catch( Exception ex )
            {
                if (ex.Message.Contains("File unavailable"))
                    return new DateTime(3000, 1, 1);         // arquivo n encontrado no servidor
                throw;    
            }
        }
    }
}
