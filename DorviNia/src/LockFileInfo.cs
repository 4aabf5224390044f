using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using TsMySqlLicense;

namespace DorviNia
{
    public class LockFileInfo
    {
        //-------------------------------
        #region Propriedades
        public string compID;
        public string ipAdress;
        public string[] compAditionalInfo;

        public string serialKey = "TRIAL";
        public DateTime validadeLicenca;
        public string clientName;
        public bool[] options;
        public DateTime lastUpdate;
        public DateTime creationDate;
        public string lastUpdateSignature;
        public string[] eventos;
        public string checkSum;
        
        readonly string default_signature = "486130";
        #endregion

        public LockFileInfo()
        {
            compID = GenerateComputerID;
            compAditionalInfo = new string[0];
            validadeLicenca = DateTime.Now;
            ipAdress = "";
            clientName = "";
            lastUpdate = validadeLicenca;
            creationDate = validadeLicenca;
            lastUpdateSignature = default_signature;
            options = new bool[5];
        }

        internal static LockFileInfo FromLicense( License lic )
        {
            LockFileInfo info = new LockFileInfo()
            {
                serialKey = lic.LicenseNumber,
                compID = lic.ComputerID,
                ipAdress = lic.IPAdress,
                compAditionalInfo = lic.StringList,
                validadeLicenca = lic.Validade,
                clientName = lic.ClientName,
                options = lic.Options,
                lastUpdate = lic.LastUpdate,
                creationDate = lic.CreationDate,
                lastUpdateSignature = lic.UpdateSignature,
                eventos = new string[0],
                checkSum = lic.CheckSum
            };
            info.checkSum = info.CheckSum();
            return info;
        }
        public License CreateLicense()
        {
            License lic = new License
            {
                LicenseNumber = serialKey,
                ComputerID = compID,
                IPAdress = ipAdress,
                StringList = compAditionalInfo,
                Validade = validadeLicenca,
                ClientName = clientName,
                Options = options,
                LastUpdate = lastUpdate,
                CreationDate = creationDate,
                UpdateSignature = lastUpdateSignature,
                CheckSum = checkSum
            };
            return lic;
        }

        internal static LockFileInfo FromTrial(Trial tr)
        {
            LockFileInfo info = new LockFileInfo()
            {
                serialKey = "TRIAL",
                compID = tr.ComputerID,
                ipAdress = tr.IPAdress,
                compAditionalInfo = tr.StringList,
                validadeLicenca = tr.Validade,
                clientName = tr.ClientName,
                options = new bool[5],
                lastUpdate = tr.LastUpdate,
                creationDate = tr.CreationDate,
                lastUpdateSignature = tr.UpdateSignature,
                eventos = new string[0],
                checkSum = tr.CheckSum
            };
            return info;
        }
        public Trial CreateTrial()
        {
            Trial tr = new Trial
            {
                ComputerID = compID,
                IPAdress = ipAdress,
                StringList = compAditionalInfo,
                Validade = validadeLicenca,
                ClientName = clientName,
                LastUpdate = lastUpdate,
                CreationDate = creationDate,
                UpdateSignature = lastUpdateSignature,
                CheckSum = checkSum
            };
            return tr;
        }
        //-------------------------------
        /// <summary>
        /// Recupera Data atual da máquina
        /// </summary>
        internal static DateTime RealDateTime
        {
            get
            {
                DateTime tmp = RealToday;
                    DateTime tmp2 = DateTime.Now;
                    tmp.AddHours(tmp2.Hour);
                    tmp.AddMinutes(tmp2.Minute);
                    tmp.AddSeconds(tmp2.Second);
                
                return tmp;
            }
        }
        public static DateTime RealToday { get; private set; } = DateTime.Now;
        internal StatusEnum IsValid(out int daysLeft, bool useFtpToCheckReadToday = true )
        {
            daysLeft = 0;

            LockFileInfo booted = Create(0);
            if (serialKey != "TRIAL" && !SerialKey.IsValid(serialKey))
                return StatusEnum.invalido; // invalid if !TRIAL and SerialKey is not valid
            if (compID != booted.compID)
                return StatusEnum.invalido;
            if (compAditionalInfo.Length != booted.compAditionalInfo.Length)
                return StatusEnum.invalido;
            for (int i = 0; i < compAditionalInfo.Length; i++)
            {
                if (compAditionalInfo[i] != booted.compAditionalInfo[i])
                    return StatusEnum.invalido;
            }
          
            if (useFtpToCheckReadToday)
            {
                TsFTP ftp = new TsFTP();
                DateTime serverDateTime;
                if (!ftp.GetDateTimeServer(out serverDateTime))
                    serverDateTime = DateTime.Today;
                RealToday = serverDateTime;
            }
            else
            {
                // Check data/hora do sistema através do Mysql
                MySqlTabLicense tb_license = MySqlTabLicense.Open(LicenseDB.Open());
                RealToday = tb_license.ServerDateTime();
            }

                TimeSpan tmp = validadeLicenca.Subtract( RealToday ); 
                    if (tmp.TotalDays > 0)
                    {
                        daysLeft = Convert.ToInt32(tmp.TotalDays);
                        return StatusEnum.valido;
                    }
                    else
                        return StatusEnum.vencido;
        }

        internal void AddLicenseDays( int days )
        {
            if (validadeLicenca.Subtract( DateTime.Now).TotalDays > 0)
                validadeLicenca = validadeLicenca.AddDays(days);
            else
                validadeLicenca = DateTime.Now.AddDays(days);
        }
        internal static string GenerateComputerID {
            get {
                return HardwareInfo.GenerateUID("zalnovan");
            }
        }
        public static string GetComputerID(string password)
        {
            return HardwareInfo.GenerateUID(password);
        }

        internal int DaysRemaining()
        {
            return Convert.ToInt32(validadeLicenca.Subtract(DateTime.Now).TotalDays);
        }
        internal static LockFileInfo Create(int numDiasValidade)
        {
            LockFileInfo lockFile = new LockFileInfo
            {
			    compID = GenerateComputerID,
                ipAdress = GetInternetIPAddress()
            };
            DateTime dataCriacao = DateTime.Now;
            lockFile.validadeLicenca = dataCriacao.AddDays(numDiasValidade);
            lockFile.creationDate = RealDateTime;

            //Obter info do sistema operacional
            OperatingSystem ops = Environment.OSVersion;
                lockFile.compAditionalInfo = new string[3];
                lockFile.compAditionalInfo[0] = Environment.MachineName;
                lockFile.compAditionalInfo[1] = ops.VersionString;
                lockFile.compAditionalInfo[2] = Environment.UserDomainName;

            lockFile.clientName = "";
            lockFile.options = new bool[5];

            for( int i=0; i < 5; i++)
                lockFile.options[i] = false;

            return lockFile;
        }

        /// <summary>
        /// Obtém o endereço IP público deste computador
        /// </summary>
        /// <returns>Endereço IP ou "FAIL TO IDENTIFY" em caso de erro</returns>
        public static string GetInternetIPAddress()
        {
            try
            {
                string url = Properties.Settings.Default.EnderecoIP;
                WebRequest req = WebRequest.Create(url);
                WebResponse resp = req.GetResponse();
                StreamReader sr = new StreamReader(resp.GetResponseStream());
                string response = sr.ReadToEnd().Trim();
                resp.Close();
                string[] a = response.Split(new char[] { ':' });
                string a2 = a[1].Substring(1);
                string[] a3 = a2.Split(new char[] { '<' });
                string a4 = a3[0];
                return a4;
            }
            catch
            {
                return "FAIL TO IDENTIFY";
            }
        }

        /// <summary>
        /// Obtém o endereço IP Local deste computador
        /// </summary>
        /// <returns>lista dos endereço IP ou "FAIL TO IDENTIFY"</returns>
        public static string GetLocalIPAddresses()
        {
            try
            {
                StringBuilder sb = new StringBuilder();

	            NetworkInterface[] networks = NetworkInterface.GetAllNetworkInterfaces();
	            foreach(NetworkInterface network in networks)
	            {
		            IPInterfaceProperties properties = network.GetIPProperties();
                    IEnumerable<System.Net.IPAddress> gatewaysWithAddress = properties.GatewayAddresses.Select(x => x.Address).Where(x => !(
			            x.Equals(System.Net.IPAddress.Any) 
			            || x.Equals(System.Net.IPAddress.None) 
			            || x.Equals(System.Net.IPAddress.Loopback) 
			            || x.Equals(System.Net.IPAddress.IPv6Any) 
			            || x.Equals(System.Net.IPAddress.IPv6None) 
			            || x.Equals(System.Net.IPAddress.IPv6Loopback)
		            ));

		            if (gatewaysWithAddress.Count() < 1)
			            continue;

		            foreach(UnicastIPAddressInformation address in properties.UnicastAddresses) 
		            {
			            if (address.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
				            continue;
			            sb.AppendLine( address.Address + " (" + network.Name + ")" );
		            }
	            }
                return sb.ToString();
            }
            catch
            {
                return "FAIL TO IDENTIFY";
            }
        }
        public bool SaveFile(string fileName)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(assinatura);
                    writer.Write((byte)3);
                    writer.Write(Encrypt.DoEncrypt(serialKey));
                    writer.Write(Encrypt.DoEncrypt(ipAdress));
                    writer.Write(Encrypt.DoEncrypt(compID));
                    writer.Write(compAditionalInfo.Length);
                    foreach (string item in compAditionalInfo)
                        writer.Write(Encrypt.DoEncrypt(item));
                    if (!LoadSaveDate.SaveDate(validadeLicenca, writer))
                        {
                            stream.Close();
                            return false;
                        }
                    writer.Write(Encrypt.DoEncrypt(clientName));
                    for (int i = 0; i < 5; i++)
                        writer.Write(options[i]);

                        if (!LoadSaveDate.SaveDate(lastUpdate, writer))
                        {
                            stream.Close();
                            return false;
                        }
                    writer.Write(lastUpdateSignature);
                        if (!LoadSaveDate.SaveDate(creationDate, writer))
                        {
                            stream.Close();
                            return false;
                        }                                        

                    writer.Write(CheckSum());

                if (eventos == null)
                    writer.Write(0);
                else
                {
                    writer.Write(eventos.Length);
                    foreach (string item in eventos)
                        writer.Write(Encrypt.DoEncrypt(item));
                }
                
                stream.Close();
                return true;
            }
            catch
            {
                if (stream != null) stream.Close();
                return false;
            }
        }

        private string CheckSum()
        {
            string s = "";
            s += SerialKey.CheckSum(serialKey).ToString();
            s += SerialKey.CheckSum(compID).ToString();
            s += SerialKey.CheckSum(ipAdress).ToString();
            foreach (string item in compAditionalInfo)
                s += SerialKey.CheckSum(item).ToString();
            s += SerialKey.CheckSum(validadeLicenca.ToShortDateString() + validadeLicenca.ToShortTimeString()).ToString();
            s += SerialKey.CheckSum(clientName).ToString();
            foreach (bool item in options)
            {
                if (item)
                    s += "0";
                else
                    s += "1";
            }
            return s;
        }
        public bool LoadFile(string fileName)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Open);
                BinaryReader reader = new BinaryReader(stream);
                string id = reader.ReadString();
                if (id != assinatura)
                {
                    stream.Close();
                    return false;
                }
                byte version = reader.ReadByte();
                serialKey = Encrypt.decrypt(reader.ReadString());
                ipAdress = Encrypt.decrypt(reader.ReadString());
                compID = Encrypt.decrypt(reader.ReadString());
                int length = reader.ReadInt32();
                compAditionalInfo = new string[length];
                for (int i = 0; i < length; i++)
                    compAditionalInfo[i] = Encrypt.decrypt(reader.ReadString());
                if (!LoadSaveDate.LoadDate(out validadeLicenca, reader))
                {
                    stream.Close();
                    return false;
                }
                clientName = Encrypt.decrypt(reader.ReadString());
                options = new bool[5];
                for (int i = 0; i < 5; i++)
                    options[i] = reader.ReadBoolean();
                if (version >= 1)
                {
                    if (!LoadSaveDate.LoadDate(out lastUpdate, reader))
                    {
                        stream.Close();
                        return false;
                    }
                    lastUpdateSignature = reader.ReadString();
                }
                else
                {
                    lastUpdate = DateTime.Today;
                    lastUpdateSignature = default_signature;
                }
                if (version >= 2)
                {
                    if (!LoadSaveDate.LoadDate(out creationDate, reader))
                    {
                        stream.Close();
                        return false;
                    }
                }
                else
                    creationDate = lastUpdate;
                
                if( version >= 3 )
                    checkSum = reader.ReadString();
                else
                    checkSum = CheckSum();

                length = reader.ReadInt32();
                eventos = new string[length];
                for (int i = 0; i < length; i++)
                    eventos[i] = Encrypt.decrypt(reader.ReadString());

                stream.Close();
                return true;
            }
            catch
            {
                if (stream != null) stream.Close();
                return false;
            }
        }
        private readonly string assinatura = "tslf";

        /// <summary>
        /// Situação da Licença
        /// </summary>
        internal enum StatusEnum
        {
            /// <summary>
            /// Licença Válida
            /// </summary>
            valido = 0,
            /// <summary>
            /// Licença é Inválida
            /// </summary>
            invalido = 1,
            /// <summary>
            /// Licença Vencida
            /// </summary>
            vencido = 2         // passou da data de validade
        }
    }
}
