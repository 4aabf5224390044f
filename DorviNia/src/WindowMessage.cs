/*
 * Works with another program's window through registered window messages and two files in a fixed
 * folder. A sender finds the target window by its title and sends it a message. The waiting
 * variant then polls until the other side calls AvisaProcessoCompleto, which creates the notice
 * file. InformParametros and GetParametros pass a file name between the two sides through a
 * parameter file that starts with a signature string.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DorviNia
{
	public class WindowMessage
	{
		
		public enum DestinatarioEnum { TsDWG, ProcessoCompleto };
		
		/// <summary>
		/// Indexed by DestinatarioEnum, so its order must match the enum's order.
		/// </summary>
		static string [] WindowTextNames = { "TsDWG", "Waiting" } ;

		public static string WindowWaitingText { get; private set; } = WindowTextNames[(int) DestinatarioEnum.ProcessoCompleto];
		
		static string AvisoFileName = @"C:\Zalnovan\aviso.tmp";

		/// <summary>
		/// RegisterWindowMessage returns the same ID for the same string in every process, so both
		/// programs agree on these values.
		/// </summary>
		public static uint MsgExportToDWG = RegisterWindowMessage("ExportToDWG");
		public static uint MsgImportFromDWG = RegisterWindowMessage("ImportFromDWG");
		public static uint MsgProcessoCompleto = RegisterWindowMessage("ProcessoCompleto");
		
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
		
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		static extern uint RegisterWindowMessage(string lpString);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);

		static IntPtr GetWindowID(DestinatarioEnum dest)
		{
			string txt = WindowTextNames[(int) dest];
			return FindWindow(null, txt);
		}
		
		public static bool FindWindow(DestinatarioEnum dest)
		{
			IntPtr win = GetWindowID(dest);
			return (win != IntPtr.Zero);
		}

		public static bool SendMyMessage(DestinatarioEnum dest, uint Msg)
		{
			IntPtr wid = GetWindowID(dest);
			if (wid == IntPtr.Zero) return false;
			// Convert.ToInt32 would throw above int.MaxValue, but registered message IDs stay well
			// below that.
			int Msgid = Convert.ToInt32(Msg);
			SendMessage(wid, Msgid, IntPtr.Zero, IntPtr.Zero);
			return true;
		}
		
		public static bool SendMyMessageAndWaitProcesso(DestinatarioEnum dest, uint Msg)
		{
			// A leftover notice file must be removed first, or the wait below would end at once.
			if (File.Exists(AvisoFileName))
				File.Delete(AvisoFileName);
			
			if (SendMyMessage(dest, Msg))
		    {
				DateTime tot = DateTime.Now;
				// Spins until the notice file appears. Every 30 seconds the user is asked: Yes
				// returns false, and No restarts the 30-second count.
				while(!File.Exists(AvisoFileName)) {
					if ((DateTime.Now - tot).TotalSeconds > 30) {
						DialogResult res = MessageBox.Show("The process is taking more time than expected, do you want to abort", "Waiting for the process", MessageBoxButtons.YesNo);
						if (res == DialogResult.No)
							tot = DateTime.Now;
						else return false;
					}
				}
		    	return true;
		    } else return false;
		}
		
		static string ParamFileName = @"C:\Zalnovan\ParamTemporary.tmp";
		private static string assinatura = "yeute5r";
		
		public static bool InformParametros(string fileName)
		{
			FileStream stm = null;
			try {
				stm = new FileStream(ParamFileName, FileMode.Create);
				
				BinaryWriter wr = new BinaryWriter(stm);
				// BinaryWriter length-prefixes each string, so GetParametros must read them back
				// in this order.
				wr.Write(assinatura);
				wr.Write(fileName);
				stm.Close();
				
				return true;
			} catch {
				if (stm != null) stm.Close();
				return false;
			}
			
		}
		
		public static bool GetParametros(out string fileName)
		{
			FileStream stm = null;
			fileName = null;
			try {
				stm = new FileStream(ParamFileName, FileMode.Open);
				
				BinaryReader rd = new BinaryReader(stm);
				
				string ass = rd.ReadString();
				
				// If the leading string doesn't match, the method returns false and fileName stays
				// null.
				if (ass != assinatura) {
					stm.Close();
					return false;
				}
				
				fileName = rd.ReadString();
				stm.Close();
				
				return true;
			} catch {
				if (stm != null) stm.Close();
				return false;
			}
		}
		
		public static void AvisaProcessoCompleto()
		{
			string[] ConteudoAviso = {"", ""};
			File.WriteAllLines(AvisoFileName, ConteudoAviso);
		}
		
	}
}
