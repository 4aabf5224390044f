using System;
using System.Threading;
using System.IO;

namespace DorviNia
{
    public class LogFile
    {
        public string ip;
        public DateTime date;
        public string computerID;
        public string license;
        public string fileName;
        public string version;
        public static LogFile ReadLogFile( string filename )
        {
            LogFile log = new LogFile("");
            log.fileName = filename;
            if (log.LoadFile())
                return log;
            else
                return null;            
        }
        public LogFile()
        {
            ip = "";
            date = DateTime.Now;
            computerID = "";
            license = "";
            fileName = "";
            version = "";
        }
        internal LogFile( string license)
        {
            ip = LockFileInfo.GetInternetIPAddress();
            computerID = LockFileInfo.GenerateComputerID;
            date = DateTime.Now;
            this.license = license;
            fileName = UniqueFileName()+".dat";
            version = "2.88";
        }

        internal void SaveAndTryToSend()
        {
            if (SaveFile())
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(BackgroundSaveLog));   
            }
        }
        void BackgroundSaveLog(Object state)
        {
            try
            {
                TsFTP ftp = new TsFTP();
                ftp.SendFileToLogFTP(fileName);
                File.Delete(fileName);
            }
            catch 
            {
            }
        }
        internal string UniqueFileName()
        {
            DateTime tempoPrevisto = DateTime.Now;
            TimeSpan tempoDesconto = tempoPrevisto.Subtract(new DateTime(2018, 12, 25));
            int minutesInThisPeriod = Convert.ToInt32( tempoDesconto.TotalMinutes );
            
            string id = minutesInThisPeriod.ToString() + "-" +TsLock.CreateRandomIDMaquina();
            return id;
        }
        internal bool SaveFile()
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(stream);
                if (!Save(writer))
                    return false;
                stream.Close();
                return true;
            }
            catch
            {
                if (stream != null) stream.Close();
                return false;
            }
        }
        public bool Save(BinaryWriter writer)
        {
            try
            {
                writer.Write(assinatura);
                writer.Write((byte)2);
                writer.Write( ip );
                writer.Write( date.Day);
                writer.Write( date.Month);
                writer.Write( date.Year);
                writer.Write( date.Hour);
                writer.Write( date.Minute );
                writer.Write( date.Second );
                writer.Write( computerID );
                writer.Write( license );
                writer.Write( version );
                writer.Write( fileName );
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool LoadFile()
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Open);
                BinaryReader reader = new BinaryReader(stream);
                if (!Load(reader))
                {
                    stream.Close();
                    return false;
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
        public bool Load(BinaryReader reader)
        {
            try
            {
                string asssinatura2 = reader.ReadString();
                if (asssinatura2 != assinatura) return false;
                byte version = reader.ReadByte();
                ip = reader.ReadString();
                int day = reader.ReadInt32();
                int month = reader.ReadInt32();
                int year = reader.ReadInt32();
                int hour = reader.ReadInt32();
                int minute = reader.ReadInt32();
                int second = reader.ReadInt32();
                date = new DateTime(year, month, day, hour, minute, second);
                computerID = reader.ReadString();
                license = reader.ReadString();
                if (version >= 1)
                    this.version = reader.ReadString();
                else
                    this.version = "";
                if( version >= 2 )
                    fileName = reader.ReadString();
                return true;
            }
            catch
            {
                return false;
            }
        }
        private readonly string assinatura = "4%3&uY";
    }
}
