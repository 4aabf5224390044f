using System;
using System.Collections.Generic;
using System.Text;

namespace TkClasses
{
	/// <summary>
	/// Guarda as informações sobre as fases no TkModel
	/// </summary>
	public class Phase
	{
		/// <summary>
		/// Número da Fase, sempre começa em 1.
		/// </summary>
		protected int numPhase;
		/// <summary>
		/// Nome da fase
		/// </summary>
		protected string nomePhase;

		public Phase(string nomePhase)
		{
			// -1 marks a phase not yet numbered; PhaseManager assigns the number.
			numPhase = -1;
			this.nomePhase = nomePhase;
		}

		public Phase()
		{
			//for Load
		}

		public int PhaseNum
		{
			get { return numPhase; }
			set { numPhase = value; }
		}

		public string Nome
		{
			get{return nomePhase;}
			set{nomePhase = value;}
		}

	}

	/// <summary>
	/// Classe para controle das Fases no TkModel
	/// </summary>
	public class PhaseManager
	{
		protected List<Phase> fases;
		protected int atual;
		protected TkModel model;

		/// <summary>
		/// A new model always starts with "Phase 1" as the current phase.
		/// </summary>
		public PhaseManager(TkModel model)
		{
			this.model =model;
			fases = new List<Phase>();
			AddPhase("Phase 1");
			atual = 1;
		}

		/// <summary>
		/// Used for loading; leaves model unset and the list empty, so Model must be set before
		/// DelPhase.
		/// </summary>
		public PhaseManager()
		{
			fases = new List<Phase>();
		}

		public List<TkClasses.Phase> ListPhases
		{
			get {return fases;}
		}

		public int Atual
		{
			get {return atual;}
			set {atual = value;}
		}

		/// <summary>
		/// Modelo que o Manager Pertence
		/// </summary>
		public TkModel Model
		{
			set {model = value;}
		}

		/// <summary>
		/// Returns the lowest free number from 1, filling gaps: with phases 1, 2 and 4 it gives 3.
		/// </summary>
		private int proxNumeroPhase()
		{
			int i = 1;
			bool cont = true;
			while (cont)
			{
				cont = (FindPhase(i) != null); 		// cont em true apenas se encontrou outra fase com o mesmo número
				if (cont)
					i++;
			}
			return i;
		}

		public void AddPhase(string nomePhase)
		{
			Phase novaPhase = new Phase(nomePhase);
			novaPhase.PhaseNum = proxNumeroPhase();
			fases.Add(novaPhase);
			SortPhases();
		}

		/// <summary>
		/// Rebuilds the list ordered by number; it relies on numbers being unique, since FindPhase
		/// returns the first match.
		/// </summary>
		private void SortPhases()
		{
			List<int> lnum;
			lnum = new List<int>();
			foreach(Phase f in fases)
				lnum.Add(f.PhaseNum);
			lnum.Sort();
			List<Phase> sortedfases = new List<Phase>();
			foreach(int pnum in lnum)
				sortedfases.Add(FindPhase(pnum));
			fases = sortedfases;
		}

		/// <summary>
		/// Renames an existing phase or adds one with that exact number; the list is not re-sorted
		/// here.
		/// </summary>
		public void AddPhase(int num, string nome)
		{
			Phase f = FindPhase(num);
			if (f != null)
				f.Nome = nome;
			else
			{
				f = new Phase(nome);
				f.PhaseNum = num;
				fases.Add(f);
			}
		}

		public void ChangeName(int numFase, string descr)
		{
			Phase f = FindPhase(numFase);
			if (f != null)
			{
				f.Nome = descr;
			}
		}
		public void AddPhase()
		{
			int num = proxNumeroPhase();
			AddPhase(num, "Phase " + num.ToString());
			SortPhases();
		}

		public Phase FindPhase(int numPhase)
		{
			foreach (Phase f in fases)
			{
				if (f.PhaseNum == numPhase)
					return f;
			}
			return null;
		}

		/// <summary>
		/// A phase holding objects, or the last remaining one, is kept and the user is told why.
		/// </summary>
		public void DelPhase(int numPhase)
		{
			Phase f = FindPhase(numPhase);
			if (f != null)
			{
				List <TkObject> lphase = model.TkObjects.ListObjectsPhase(numPhase);
				if (lphase.Count >0)
					DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("PhaseCantDel"));
				else
				{
					if (fases.Count > 1)
					{
						// passa para a primeira o valor de atual
						fases.Remove(f);
						// After a delete the current phase moves to the first in the list, even if
						// another was current.
						atual = fases[0].PhaseNum;
					}
					else	// não apaga a fase pois precisa de ao menos uma
						DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("PhaseCantDelLast"));
				}
			}
		}
	}
}
