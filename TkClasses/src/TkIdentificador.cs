/*
 * Gives each instance a sequential integer ID and a text guid, and writes or reads them, with the
 * other fields, as one binary record. Both counters live in one static IDControl shared by every
 * instance. Load checks the signature and version, then rebuilds through the internal constructor,
 * whose SetID call moves the counter past loaded IDs. Save and Load must keep the same field
 * order.
 */
using System;
using System.IO;

namespace TkClasses
{
	public class TkIdentificador
	{
		/// <summary>
		/// Single counter pair shared by all instances; never reset by this code.
		/// </summary>
		static readonly IDControl Control = new IDControl();
		static readonly string assinatura = "h5W";

		int id; //Identificador único para esse TSObj
		string guid; //Identificador único para esse TSObj
		int teklaID = 0;
		string tsID = null; //Identificador único do objeto do qual a peça veio
		public int tsMod = 0;

		class IDControl
		{
			public int LastIDNumber { get; set; } = 0;
			public int LastGuidNumber { get; set; } = 0;
		}

		#region Propriedades

		public int TsMod
		{
			get => tsMod;
			set => tsMod = value;
		}
		public int ID => id;
		public int TeklaID
		{
			get => teklaID;
			set => teklaID = value;
		}
		public string TsID
		{
			get => tsID;
			set => tsID = value;
		}
		public string Guid => guid;

		// partes ligadas (solda): gravadas com o identificador a partir da versao 1
		public int PartMainID { get; set; } = 0;
		public int PartSecID { get; set; } = 0;

		int LastIDNumber
		{
			get => Control.LastIDNumber;
			set => Control.LastIDNumber = value;
		}
		static int LastGuidNumber
		{
			get => Control.LastGuidNumber;
			set => Control.LastGuidNumber = value;
		}
		#endregion

		#region Construtores

		/// <summary>
		/// Counter starts at 0 and is incremented first, so the first new instance gets ID 1.
		/// </summary>
		public TkIdentificador()
		{
			LastIDNumber++;
			id = LastIDNumber;
			guid = CreateGuid();
		}
		internal TkIdentificador(int id, int teklaID, string guid)
		{
			SetID(id);
			this.teklaID = teklaID;
			this.guid = guid;
		}
		#endregion

		/// <summary>
		/// Date parts are joined without padding, so month 1 with day 12 gives "112", the same as
		/// month 11 with day 2; distinctness comes from the counter prefix.
		/// </summary>
		private string CreateGuid()
		{
			DateTime dNow = DateTime.Now;
			string guid = "";

			LastGuidNumber++;

			guid = LastGuidNumber.ToString() + "-";
			guid += dNow.Year.ToString();
			guid += dNow.Month.ToString();
			guid += dNow.Day.ToString();
			guid += dNow.Hour.ToString();
			guid += dNow.Minute.ToString();
			guid += dNow.Second.ToString();
			guid += dNow.Millisecond.ToString();

			return guid;
		}

		#region Métodos Internos

		internal void SetGuid(string guid) => this.guid = guid;

		/// <summary>
		/// Loading ID 40 while the counter is 5 makes the next new ID 41; lower IDs leave the
		/// counter alone.
		/// </summary>
		internal void SetID(int id)
		{
			this.id = id;
			if (id > LastIDNumber)
				LastIDNumber = id;
		}
		internal bool Save(BinaryWriter writer)
		{
			try
			{
				writer.Write(assinatura);
				// Version byte written after the signature; from version 1 the two part IDs follow
				// the other fields.
				writer.Write((byte)1);

				writer.Write(id);
				writer.Write(guid);
				writer.Write(teklaID);

				// Load turns "" back into null, so an empty tsID returns as null.
				if (tsID == null)
					writer.Write("");
				else
					writer.Write(tsID);

				writer.Write(tsMod);
				writer.Write(PartMainID);
				writer.Write(PartSecID);

				return true;
			}
			catch
			{
				// Bytes written before the exception stay in the stream.
				return false;
			}
		}
		internal static TkIdentificador Load(BinaryReader reader)
        {
			try
			{
				if (reader.ReadString() != assinatura)
					return null;

				byte version = reader.ReadByte();

				int id = reader.ReadInt32();
				string guid = reader.ReadString();
				int teklaID = reader.ReadInt32();
				string tsID = reader.ReadString();

				if (tsID == "")
					tsID = null;

				TkIdentificador novo = new TkIdentificador(id, teklaID, guid)
				{
					tsID = tsID,
					tsMod = reader.ReadInt32()
				};
				// Version 0 records end after tsMod, so both part IDs stay 0.
				if (version >= 1)
				{
					novo.PartMainID = reader.ReadInt32();
					novo.PartSecID = reader.ReadInt32();
				}

				return novo;
			}
			catch
			{
				return null;
			}
		}
		#endregion
	}
}
