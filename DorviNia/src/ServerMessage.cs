using System;
using System.IO;
using System.Windows.Forms;

namespace DorviNia
{
	public class ServerMessage
	{
        private static readonly string MessageFileName = @"C:\Zalnovan\ListMessages.dat";

        public static void CheckMessage()
        {
            ServerMessage sm = DownloadMessageFile(); // baixa server message loc do ftp
            if (sm != null)
            {
                ServerMessage sm2 = new ServerMessage();
                if (sm2.LoadFile(MessageFileName))
                { // Message existe no arquivo
                    if (sm.msgDate.Subtract(sm2.msgDate).TotalDays > 0) // mensagem no ftp é + recente
                        ShowMessage(sm);
                    else if( sm2.showMessage == true )  // mensagem já foi mostrada, ver se jah foi
                        ShowMessage(sm2);
                }
                else
                    ShowMessage(sm);
            }
        }

        private static void ShowMessage( ServerMessage sm )
        {
            if (sm.message.Length == 0)
                return;
            frmShowServerMessage frmSM = new frmShowServerMessage(sm);  
            frmSM.ShowDialog();
            if (frmSM.DoNotShowAgain)          // user nao quer ver de novo a mensagem
                sm.showMessage = false;
            sm.SaveFile(MessageFileName);
        }

        public static ServerMessage DownloadMessageFile()
        {
            TsFTP ftp = new TsFTP();
            string tempFileName = "tempMessage.tmp";

            if (ftp.DownloadFtpFile( TorriNorSoftwareFTP.ftpMessages, tempFileName,
                TorriNorSoftwareFTP.userName, TorriNorSoftwareFTP.senha) != TsFTP.FTPDownloadResultEnum.OK)
                return null;         // falha de conexão

            ServerMessage ms = new ServerMessage();
            if( ms.LoadFile(tempFileName))
                return ms;
            else
                return null;         // era um arquivo de texto corrompido ou ErrorText
        }

        public bool UploadMessageFile( string fileName )
        {
            TsFTP ftp = new TsFTP();
                return ftp.UploadFtpFile( fileName, TorriNorSoftwareFTP.ftpMessages,
                    TorriNorSoftwareFTP.userName,TorriNorSoftwareFTP.senha);
        }





        //-----------------------
        public bool showMessage = true;
        private readonly string assinatura = "hjT%yR$3s";
        //-----------------------
        public DateTime msgDate;
        public string[] message;

        public bool SaveFile(string fileName)
         {
	         FileStream stream=null;
		        try { 
			        stream = new FileStream(fileName, FileMode.Create);
			        BinaryWriter writer = new BinaryWriter(stream);
				         writer.Write(assinatura);
				         writer.Write( (byte) 1);        // versao do arquivo

				        if (!LoadSaveDate.SaveDate(msgDate, writer)) {
                            stream.Close();
                            return false;
                        }
			        if (message != null && message.Length != 0)
                    {
                        writer.Write(message.Length);
				        foreach (string item in message)
					        writer.Write (item);
                    }
			        else
                        writer.Write(0);

                    writer.Write(showMessage);
			        stream.Close();
			        return true;
		        }
		        catch { 
	                if (stream != null) stream.Close();
			        return false; 
                }
         }
		public bool LoadFile(string fileName)
         {
	         FileStream stream=null;
		        try { 
			        stream = new FileStream(fileName, FileMode.Open);
			        BinaryReader reader = new BinaryReader(stream);
        			string assinatura2 = reader.ReadString();
                        if (assinatura2 != assinatura) { stream.Close(); return false; }
			        byte version = reader.ReadByte();
			        if (!LoadSaveDate.LoadDate(out msgDate, reader)) { stream.Close(); return false; }
			        int length = reader.ReadInt32();
			        message = new string[length];
			        for (int i=0; i < length; i++)
                    {
				        message[i] = reader.ReadString();
                    }
                    if( version >= 1)
                        showMessage = reader.ReadBoolean();
                    else
                        showMessage = true;
			        stream.Close();
			        return true;
		        }
		        catch { 
	                if (stream != null) stream.Close();
			        return false; 
                }
         }

	}
}
