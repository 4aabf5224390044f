/*
 * Holds the catalogs the model looks things up in (profiles, materials and bolts) and keeps track
 * of the viewports and the named views the user has saved. TkModelTabelas fills its three tables
 * with defaults in the constructor. Each Load method builds an empty table, loads it from a file
 * and swaps it in only if the load succeeds; otherwise it adds a warning and returns false.
 * TkModelViewPorts forwards messages, selection and redraw calls to every viewport. It also acts
 * as its own enumerator, so every foreach over it shares one position counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeldeTia;
namespace TkClasses
{
	/// <summary>
	/// Base data for materials
	/// </summary>
	public class TkModelTabelas
	{
		public TabelaBitolas TabelaPerfis;
		public TabelaMateriais TabelaMateriais;
		public TkBolts.TkBoltCatalog BoltCatalogo = null;

		public TkModelTabelas()
		{
			TabelaPerfis = new WeldeTia.TabelaBitolas(true,false);
			TabelaMateriais = new TabelaMateriais(true);
			BoltCatalogo = new TkBolts.TkBoltCatalog(true);
		}

		public TkMaterial FindMaterial(string material)
		{
			return TabelaMateriais.FindMaterial(material);
		}

		public TkBitola FindBitola(string bitola)
		{
			if(bitola == null)
				return null;

			return TabelaPerfis.FindBitola(bitola);
		}

		public TkBitola FindBitola(string bitola, out bool parametrico)
		{
			return TabelaPerfis.FindBitola(bitola,out parametrico);
		}

		public bool PertenceCatalogo(string bitola)
		{
			return TabelaPerfis.PertenceCatalogo(bitola);
		}

		public bool BitolaValida(string bitola)
		{
            // A profile is valid if it is in the catalog of TkModel.Current's tables, not this
            // instance's. If it is not, it is converted to millimetres and accepted when
            // cTipoBitola can build a parametric profile from it.
            if (TkModel.Current.Tabelas.PertenceCatalogo(bitola)) 
				return true;
            else
            {
				bitola = BitolaParametrica.ConverteParaMilimetros(bitola);

                TkBitola tbitola = cTipoBitola.GetBitolaParametrica(bitola);
                if (tbitola != null)
                    return true;
                else
                    return false;
            }
		}

		/// <summary>
		/// A null file name opens a file prompt. If the user cancels, the method returns false
		/// without adding a warning. The new table replaces TabelaPerfis only after Load succeeds,
		/// so a failed load keeps the previous table.
		/// </summary>
		public bool LoadTabelaPerfis(string tabelaFileName = null)
		{
			if(tabelaFileName == null)
				tabelaFileName= DorviNia.LoadSaveUtil.AskLoadFileName("Load Profiles Catalog","tab");

            if(tabelaFileName == null)
				return false;

			bool err = false;
			TabelaBitolas Tbl = new TabelaBitolas(false,false);
			if(DorviNia.LoadSave.Load(Tbl,tabelaFileName))
				TabelaPerfis = Tbl;
			else
				err = true;

			if(err)
			{
				DorviNia.cWarnings.Add(new DorviNia.cWarning(new string[] { TkLanguages.cLanguage.GetString("WarnTabRead"),
					TkLanguages.cLanguage.GetString("TabPerfisNotFound") }));
					return false;
			}
			return true;
		}

		/// <summary>
		/// Works like LoadTabelaPerfis, but on success it replaces BoltCatalogo.
		/// </summary>
		public bool LoadTabelaParafusos(string tabelaFileName = null)
		{
			if(tabelaFileName == null)
				tabelaFileName = DorviNia.LoadSaveUtil.AskLoadFileName("Load Profiles Catalog","tab");

            if(tabelaFileName == null)
				return false;

			bool err = false;
			TkBolts.TkBoltCatalog Tbl = new TkBolts.TkBoltCatalog(false);
			if(DorviNia.LoadSave.Load(Tbl,tabelaFileName))
				BoltCatalogo = Tbl;
			else
				err = true;

			if(err)
			{
				DorviNia.cWarnings.Add(new DorviNia.cWarning(new string[] { TkLanguages.cLanguage.GetString("WarnTabRead"),
					TkLanguages.cLanguage.GetString("TabBoltNotFound") }));
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Works like LoadTabelaPerfis, but on success it replaces TabelaMateriais.
		/// </summary>
		public bool LoadTabelaMateriais(string tabelaFileName = null)
		{
			if(tabelaFileName == null)
				tabelaFileName = DorviNia.LoadSaveUtil.AskLoadFileName("Load Profiles Catalog","tab");

            if(tabelaFileName == null)
				return false;

			bool err = false;
			TabelaMateriais Tbl = new TabelaMateriais(false);
			if(DorviNia.LoadSave.Load(Tbl,tabelaFileName))
				TabelaMateriais = Tbl;
			else
				err = true;

			if(err)
			{
				DorviNia.cWarnings.Add(new DorviNia.cWarning(new string[] { TkLanguages.cLanguage.GetString("WarnTabRead"),
					TkLanguages.cLanguage.GetString("TabMatNotFound") }));
					return false;
			}
			return true;
		}
		
	}	// fm TkModelTabelas

	/// <summary>
	/// GetEnumerator returns this object, so two enumerations running at the same time share the
	/// single position field.
	/// </summary>
	public class TkModelViewPorts : System.Collections.IEnumerator, System.Collections.IEnumerable
	{
		private List<TkViewPort> listViewPorts;
		private List<TkView>	listSavedViews;
		private int position = -1;

		public TkModelViewPorts()
		{
            listViewPorts = new List<TkViewPort>();
            listSavedViews = new List<TkView>();
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return (System.Collections.IEnumerator)this;
		}


		/// <summary>
		/// Reaching the end sets position back to -1, so the next foreach restarts without calling
		/// Reset. With two viewports, positions 0 and 1 return true, and position 2 returns false
		/// and resets to -1.
		/// </summary>
		public bool MoveNext()
		{
			position++;
			if (position < listViewPorts.Count)
				return true;
			else
			{
				position = -1;
				return false;
			}
		}

		public void Reset()
		{
			position = -1;
		}

		public object Current
		{
			get
			{
				// Outside a MoveNext pass this returns null instead of throwing.
				if (position > -1 && position < listViewPorts.Count)
					return listViewPorts[position];
				else
					return null;
			}
		}

		public void Invalidate()
		{
			foreach (TkViewPort vp in listViewPorts)
				vp.Invalidate();
		}

		internal void AddView(TkViewPortBase view)
		{
			// Views that are not a TkViewPort are silently ignored and never receive broadcasts.
			if (view is TkViewPort) listViewPorts.Add((TkViewPort)view);
		}

		public void AddMessage(string msg)
		{
			foreach(TkViewPort vp in listViewPorts)
				vp.HelpToUser = msg;
		}

		public void SelectTkObject(TkObject tkObj, bool selecionar=true)
		{
			foreach(TkViewPort vp in listViewPorts)
				vp.SelectTkObject(tkObj,selecionar);
		}

		public void ClearSelecao()
		{
			foreach(TkViewPort vp in listViewPorts)
			{
				// Clears the selection in every viewport and then invalidates each one, so the
				// cleared selection is redrawn.
				vp.Entities.ClearSelection();
				vp.Invalidate();
			}
		}

		internal void LimpaSpecialPoints()
		{
			foreach(TkViewPort vp in listViewPorts)
				vp.LimpaSpecialPoints();
		}

        internal List<TkView> GetListSavedViews
        {
            get { return listSavedViews; }
        }

		/// <summary>
		/// The first viewport that was added counts as the main one. Picker uses it when no
		/// viewport is given. Returns null when no viewports exist.
		/// </summary>
		internal TkViewPort GetMainTkViewPort()
		{
			if (listViewPorts.Count>0)
				return listViewPorts[0];
			else
				return null;
		}

		public void AddSavedView(TkViewPort vp, string nome)
		{

			// Records the viewport's view type, plane, work plane and the result of its filter's
			// GetCopy under the given name.
			TkView cv = new TkView(nome, vp.View.TipoView, vp.Plano,vp.View.PlanoTrabalho,vp.View.Filtro.GetCopy());
			AddSavedView(cv);
		}

		public string[] GetSavedViewNames()
		{
			string [] nomes = new string[listSavedViews.Count];
			for (int i=0; i<listSavedViews.Count; i++)
			{
				nomes[i] = listSavedViews[i].Nome;
			}
			return nomes;
		}

		public void AddSavedView(TkView cv)
		{
            if (listSavedViews == null)
                listSavedViews = new List<TkView>();
            listSavedViews.Add(cv);
		}

		internal void DelView(TkViewPort view)
		{
			listViewPorts.Remove(view);
		}

		/// <summary>
		/// AddSavedView does not check names, so duplicate names are allowed. This removes only the
		/// first view with a matching name.
		/// </summary>
		public void DelSavedView(string nome)
		{
			TkView cv = FindSavedView(nome);
			if (cv !=null)
				listSavedViews.Remove(cv);
		}

		internal TkView FindSavedView(string nome)
		{
            if (listSavedViews == null)
                return null;
			foreach (TkView c in listSavedViews)
			{
				if (c.Nome == nome)
					return c;
			}
			return null;
		}

		/// <summary>
		/// An index outside 0..Count-1 returns null.
		/// </summary>
		public TkView GetSavedView(int index)
		{
			if (index > -1 && index < listSavedViews.Count)
				return listSavedViews[index];
			else
				return null;
		}

		/// <summary>
		/// Returns the first saved view whose name matches, or null if none does.
		/// </summary>
		public TkView GetSavedView(string nome)
		{
			foreach (TkView c in listSavedViews)
			{
				if (c.Nome == nome)
					return c;
			}
			return null;
		}

	}	// Class TkModelViewPorts

}
