/*
 * Keeps a catalog of structural profiles and fasteners keyed by name, along with a cache of
 * parametric profiles that are built from a name when it is first looked up. Every key goes
 * through one rule: it is upper-cased unless the table was built case sensitive. Because
 * additions, lookups and removals all use that rule, they agree on which entry a name means. The
 * constructor can fill the catalog by parsing a built-in text table, where each row's type token
 * picks which TkBitola subtype is built. FindBitola looks in the catalog first and tries
 * parametric generation second. Only the catalog goes to and from a binary stream through the
 * load/save interface, and SalvaTabela asks for a file name and hands the table to LoadSave.Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorviNia;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using TkLanguages;

namespace WeldeTia
{
    /////////////////////////////////////////////////////////////////////////////// Begin Class TabelaBitolas
    public class TabelaBitolas : ITsLoadSave_R1
    {
        // Enum
        public enum TipoAddEnum { BitolaNova, BitolaAlterada, Erro };

        // Dictionary keeps bitolas
		private Dictionary<string, TkBitola> dicPerfis;

        // Dictionary for parameterized profiles
		private Dictionary<string, TkBitola> dicPerfisParametricos;

		/// <summary>
		/// Fixed at construction. Changing it after entries are added would make the stored keys
		/// disagree with how lookups build keys, since existing keys are not rebuilt.
		/// </summary>
		private bool CaseSensitive = false;

        // Constructor
        public TabelaBitolas(bool CriaPerfisPadrao, bool caseSensitive = false)
        {
			// Assigned before anything else so that the default rows added by CriaTabela below are
			// keyed with the chosen rule. With the default false, every key stored from here on is
			// upper-cased.
			CaseSensitive = caseSensitive;
			// Both dictionaries use the default string comparer, which compares ordinally and with
			// case, so any case folding comes only from the ToUpper calls around each key. Both
			// must exist before CriaTabela runs, because it writes through Add.
			dicPerfis = new Dictionary<string, TkBitola>();
			// The parametric cache always starts empty and only fills as FindBitola resolves names
			// that are not in the catalog.
			dicPerfisParametricos = new Dictionary<string, TkBitola>();

            // With false, the catalog stays empty until the ListaPerfis setter, Add or
            // ReadFromFile fills it. With true, every built-in row is parsed here, and any later
            // Add with the same normalized name replaces that default entry.
            if (CriaPerfisPadrao)
                CriaTabela(TabelaPadraoTXT());
        }

		/// <summary>
		/// Clears both the catalog and the parametric cache, so earlier lookups will give new
		/// parametric instances afterwards.
		/// </summary>
		public void ClearAll()
		{
			// Removes every catalog entry, including the defaults loaded at construction, and
			// nothing reloads them. Afterwards the table holds only what is added later.
			// CaseSensitive is left as it was, so new entries keep the same key rule.
			dicPerfis.Clear();
			// Parameterized profiles
			dicPerfisParametricos.Clear();
		}

        /// <summary>
        /// With no name given the user is asked for one; cancelling leaves fname null and nothing
        /// is saved, and no message is shown. A message is shown only when a save was tried and
        /// LoadSave.Save returned false.
        /// </summary>
        public void SalvaTabela(string fname = null)
        {
            bool Aborta = false;
            // Any non-null name skips the dialog and is passed to LoadSave.Save exactly as given,
            // so the caller then chooses the path and extension. The dialog itself is opened with
            // the tab extension and the catalog title shown here.
            if (fname == null)
                fname = LoadSaveUtil.AskSaveFileName
                    ("Save Profiles Catalog", "tab", null);
            // The bool result of the call is inverted into Aborta. An exception thrown from
            // LoadSave.Save is not caught in this method and goes on to the caller without any
            // message.
            if (fname != null)
                Aborta = !LoadSave.Save(this, fname);
			if (Aborta)
				MessageBox.Show(cLanguage.GetString("TabNotSaved"));
        }

        // Return list of Bitolas
        public List<TkBitola> ListaPerfis
        {
            // Returns a new list on each call, so adding to or removing from it does not change
            // the catalog; call Add or Remove instead.
            get
            {
                // The snapshot is built by copying each value in the dictionary's enumeration
                // order, which is not sorted by name. The list holds the same TkBitola objects as
                // the catalog, so changing a profile's fields through it changes the catalog entry
                // too. Changing its Bitola name leaves the object stored under its old key, where
                // lookups by the new name no longer find it.
                List<TkBitola> lista = new List<TkBitola>();
                foreach(KeyValuePair<string, TkBitola> pair in dicPerfis)
                    lista.Add(pair.Value);
                return lista;

            }
            // Replaces the catalog contents with the given list. Parametric profiles are kept.
            // Names that collide once normalized leave only the last one in the list.
            set
            {
                // Clearing first makes this a replace rather than a merge. A null list throws in
                // the foreach after the catalog has already been emptied. Null items are skipped,
                // because Add returns Erro for them without storing anything. Each item is keyed
                // by its own name through Add.
                dicPerfis.Clear();
                foreach(TkBitola b in value)
                    Add(b);
            }
        }

        // Return the list of parameterized profiles
		public List<TkBitola> ListPerfisParametricos
		{
            get
            {
                // Works the same way as the ListaPerfis getter: a new list on each call, holding
                // the cached instances themselves, in enumeration order. There is no setter, so
                // the cache is filled only by FindBitola and emptied only by
                // ExcluiBitolaParametrica or ClearAll.
                List<TkBitola> list = new List<TkBitola>();
				foreach(var pair in dicPerfisParametricos)
					list.Add(pair.Value);

                return list;
            }
        }

        // Flag that determines whether belongs to Perfis
        public Boolean PertenceCatalogo(String bitola)
        {
            // Keys are upper-cased unless the table is case sensitive, so with the default
            // "w150x13" finds "W150X13". Every lookup, add and remove must normalize the same way,
            // or entries become unreachable.
            string bitolakey = CaseSensitive? bitola : bitola.ToUpper();

            TkBitola valor;
            // Only the catalog is searched, so a name that FindBitola would resolve as parametric
            // still gives false here. A null name throws in either mode. ToUpper fails when the
            // table is not case sensitive, and TryGetValue rejects a null key when it is.
            if(dicPerfis.TryGetValue(bitolakey, out valor))
                return true;
            // The found value itself is discarded; only whether the key exists decides the result.
            return false;
        }

        // Find Bitola in the list
        public TkBitola FindBitola(string bitola)
        {
			// An out argument must be bound to a variable, so this local only receives the flag
			// and is then dropped.
			bool x;
            // Delegates to the two-argument overload and has the same side effect. A parametric
            // name is added to the cache on first lookup even though the caller here never learns
            // that it was parametric.
            return FindBitola(bitola, out x);
        }

        /// <summary>
        /// Looks a name up first in the fixed catalog, then as a parametric profile generated from
        /// the name. A catalog hit always wins, even when the name could also be parsed as
        /// parametric. A parametric profile is cached under its key on first use, so later calls
        /// return the same instance rather than a new one. Returns null when the name is neither
        /// listed nor parseable. A null name throws when CaseSensitive is false, because ToUpper is
        /// called on it.
        /// </summary>
        public TkBitola FindBitola(string bitola, out bool isParametrico)
        {
            // With CaseSensitive true the name reaches TryGetValue unchanged, and a null key makes
            // the dictionary throw ArgumentNullException. So a null name fails in both modes, not
            // only the default one.
            string bitolakey = CaseSensitive ? bitola : bitola.ToUpper();

            // Set before the first return so the out parameter is assigned on every path. Only the
            // parametric branch below changes it to true.
            isParametrico = false;

            // Exists do dictionary
			TkBitola valor;
            // Example with the default table: FindBitola("w150x13") normalizes the name to
            // "W150X13", matches the default W row and returns that object with isParametrico
            // false. Catalog objects are returned directly and are never copied into the
            // parametric cache.
            if(dicPerfis.TryGetValue(bitolakey, out valor))
                return valor;

            // Se não existe é parametrico?
            var bit = cTipoBitola.GetBitolaParametrica(bitola);
            // The parser receives the name as the caller wrote it, not the normalized key, while
            // the cache below is keyed by the normalized form. If two spellings of a parametric
            // name differ only in case, then with the default setting they share one cache slot.
            // Whichever spelling is resolved first supplies the instance that both then return.
            if (bit != null)
            {
                // The flag is true whether the instance comes from the cache or was just parsed,
                // so callers cannot tell a first resolution from a repeat.
                isParametrico = true;
                // The name is parsed again on every call before the cache is checked, so an
                // already cached name still pays the parsing cost; only the returned object comes
                // from the cache.
                if (dicPerfisParametricos.TryGetValue(bitolakey, out var bitAux))
                    return bitAux;

                // Reached only when the key is not cached, so Add cannot throw for a duplicate key
                // here.
                dicPerfisParametricos.Add(bitolakey, bit);
                // The caller and the cache receive the same object. Changes the caller makes to it
                // appear in every later lookup of that name, until ExcluiBitolaParametrica or
                // ClearAll drops the cached entry.
                return bit;
            }

            // Reached when the name is neither in the catalog nor accepted by
            // GetBitolaParametrica. isParametrico is still false, and nothing is added to either
            // dictionary.
            return null;
        }

        /// <summary>
        /// Only checks the parametric cache; unlike FindBitola it never parses or adds, so a name
        /// that has not been looked up before returns null.
        /// </summary>
        public TkBitola FindBitolaParametrica(string bitola)
        {
			// Uses the same key rule as FindBitola. With the default setting, a name cached under
			// one case spelling is found again from any other spelling. A null name throws here as
			// in the other lookups.
			string bitolakey = CaseSensitive ? bitola : bitola.ToUpper();

            // Catalog entries are never returned here even when a name matches one, because only
            // dicPerfisParametricos is searched.
            if (dicPerfisParametricos.TryGetValue(bitolakey, out var valor))
                return valor;

            // Has no fallback to the catalog or to parsing. A catalog-only name and a parametric
            // name never looked up before both give null.
            return null;
        }

		/// <summary>
		/// Drops a cached parametric profile; the next FindBitola for that name generates a new
		/// instance.
		/// </summary>
		public void ExcluiBitolaParametrica(string bitola)
		{
			// A name not in the cache changes nothing; Remove reports that by returning false, and
			// the result is ignored. Catalog entries with the same key are not touched, so a name
			// present in both stays findable through FindBitola.
			string bitolakey = CaseSensitive ? bitola : bitola.ToUpper();

			dicPerfisParametricos.Remove(bitolakey);
		}

        // Add a profile
        public TipoAddEnum Add(TkBitola newBit)
        {
            // Erro is returned only for a null argument. A non-null profile whose Bitola is null
            // does not get Erro: it throws instead, from ToUpper or from the dictionary's null-key
            // check.
            if (newBit == null)
                return (TipoAddEnum.Erro);

			// The key comes from the profile's own Bitola at the moment it is added. Example with
			// the default setting: adding a profile named "w150x13" while "W150X13" is present
			// maps both to "W150X13", so the new object takes that slot and BitolaAlterada is
			// returned. In a case-sensitive table the two would be stored side by side.
			string bitolakey = CaseSensitive ? newBit.Bitola : newBit.Bitola.ToUpper();
			// Remove followed by Add is the same as assigning through the indexer; either way the
			// old object is dropped from the catalog.
			if (dicPerfis.ContainsKey(bitolakey))
			{
				dicPerfis.Remove(bitolakey);
				dicPerfis.Add(bitolakey, newBit);
				// Tells callers the name was already known. The replaced object is not returned,
				// so a caller that needs it must look it up before adding.
				return (TipoAddEnum.BitolaAlterada);
			}

			// A new key is stored and reported as BitolaNova. The parametric cache is not checked.
			// A parametric instance cached under the same key stays there, but FindBitola returns
			// this catalog entry first from now on.
			dicPerfis.Add(bitolakey, newBit);
			return (TipoAddEnum.BitolaNova);
        }

        // Remove a profile
        public void Remove(TkBitola oldBit)
        {
            // A null profile is ignored without any signal, whereas Add reports Erro for the same
            // case. This method returns nothing it could report with.
            if (oldBit == null)
                return;

			// Removal goes by name, not by object identity. Any catalog entry whose key equals
			// this profile's normalized name is dropped, even if it is a different instance. A
			// name not in the catalog changes nothing, and the parametric cache is never touched.
			string bitolakey = CaseSensitive ? oldBit.Bitola : oldBit.Bitola.ToUpper();
			if (oldBit != null)
				dicPerfis.Remove(bitolakey);
        }

        // File Name
        public String FileName
        {
            // Built on every read from the user's documents folder (SpecialFolder.Personal) and a
            // fixed file name, joined by a literal backslash. SalvaTabela does not default to this
            // path, so a caller that wants it must pass it as fname.
            get { return Environment.GetFolderPath
                    (Environment.SpecialFolder.Personal) + @"\Galmeren.tab"; }
        }

        // Cria lista de Perfis
        public void CriaTabela(List<string> list)
        {
            int nError = 0;
            // Rows are handled in list order, and each valid row goes through Add straight away. A
            // later row whose normalized name equals an earlier one therefore replaces it. A null
            // list throws at the foreach, before any row is read.
            foreach (String s in list)
            {
                // Copied to a local because GetToken and GetNumber take it by ref and may replace
                // it; working on a copy leaves the list element unchanged. A null element throws
                // at the Length check on the next line.
                String line = s;
                // Tab-indented lines such as the CS and VS rows are not comments because the check
                // looks only at the first character; they depend on GetToken skipping the leading
                // tabs.
                if (line.Length == 0 || line[0] == '*') continue;

                // Declared inside the loop, so they reset on each row. A row that reads fewer
                // fields, such as a round bar, never picks up values from the row before.
                double A = 0; double B = 0; double H = 0; double tw = 0; double tf = 0; double Ag = 0; double t = 0;
                // Stays null when the type token is not one of the handled ones. Such rows are
                // then skipped rather than added.
                TkBitola b = null;

                String Nome;
                String Tipo;

                // The first token is the profile name and the second is its type. The type is
                // compared exactly and with case, so "w" or "l" would fall to the unknown-type
                // branch. Names may contain dots, quotes and commas, as in U3''X6.1 or I4''x11,45,
                // and this method passes them to the constructors without further change.
                Nome = StringUtil.GetToken(ref line);
                Tipo = StringUtil.GetToken(ref line);

                // Distingue Tipo e lê Dados

                if (Tipo == "L") // Angulo
                {
                    // Example: the row "L2X1/8 L 50,80 3,18 3,12" gives A = 50.80, B = 3.18 and Ag
                    // = 3.12, so the call is TkBitolaL("L2X1/8", 50.80, 50.80, 3.18, 3.12,
                    // Laminado). The table writes numbers with a comma as the decimal mark, so
                    // these values rely on GetNumber reading that form.
                    A = StringUtil.GetNumber(ref line);
                    B = StringUtil.GetNumber(ref line);
                    // The third number is the column the header calls Ag, after ABA and ESP, and
                    // it is passed as the last size before the kind.
                    Ag = StringUtil.GetNumber(ref line);
                    // The single leg value A is passed twice, so every angle built from text has
                    // equal legs.
                    b = new TkBitolaL(Nome, A, A, B, Ag, TkBitola.eTipoBitola.Laminado);
                }
                else if (Tipo == "W") // Perfil W
                {
                    // Text columns for W are H, BF, TF, TW. The locals tw and tf take the third and
                    // fourth columns, and the constructor takes them as tf and tw, in that order.
                    H = StringUtil.GetNumber(ref line);
                    // Example: the row "W150X13 W 148 100 4,9 4,3 16,6" yields H = 148, B = 100,
                    // tw = 4.9, tf = 4.3 and Ag = 16.6. The call is then TkBitolaIW("W150X13",
                    // 148, 100, 4.9, 4.3, 0, 16.6).
                    B = StringUtil.GetNumber(ref line);
                    tw = StringUtil.GetNumber(ref line);
                    tf = StringUtil.GetNumber(ref line);
                    // Ag is the fifth number and the last one read. Anything after it on the row
                    // is never read by this branch, so extra trailing text is ignored.
                    Ag = StringUtil.GetNumber(ref line);
                    // W and IL rows build the same class from the same five columns. The only
                    // difference is the sixth argument: 0 here, .1 for IL. The HP, CS, CVS and VS
                    // rows in the default table are typed W, so they also come through this
                    // branch.
                    b = new TkBitolaIW(Nome, H, B, tw, tf, 0, Ag);
                }
                else if (Tipo == "IL") // Perfil I
                {
                    // IL rows list H, Bf, Tf, tw, Ag, the same column order as W rows, and are
                    // read the same way. Example: "I4''x11,45 IL 102 67,6 5 4,83 14,5" gives H =
                    // 102, B = 67.6, tw = 5, tf = 4.83 and Ag = 14.5.
                    H = StringUtil.GetNumber(ref line);
                    B = StringUtil.GetNumber(ref line);
                    tw = StringUtil.GetNumber(ref line);
                    tf = StringUtil.GetNumber(ref line);
                    Ag = StringUtil.GetNumber(ref line);
                    b = new TkBitolaIW(Nome, H, B, tw, tf, .1, Ag);
                }
                else if (Tipo == "U") // Perfil U
                {
                    // For U the header lists tw before tf, matching the read order here.
                    H = StringUtil.GetNumber(ref line);
                    // Example: "U3''X6.1 U 76,2 35,8 5,32 6,9 7,78" gives H = 76.2, B = 35.8, tw =
                    // 5.32, tf = 6.9 and Ag = 7.78.
                    B = StringUtil.GetNumber(ref line);
                    tw = StringUtil.GetNumber(ref line);
                    tf = StringUtil.GetNumber(ref line);
                    Ag = StringUtil.GetNumber(ref line);
                    // Unlike the W and IL branches, the U constructor also takes an explicit
                    // Laminado kind, as the L branch does. Its sixth argument is .1, as for IL.
                    b = new TkBitolaU(Nome, H, B, tw, tf, .1, Ag, TkBitola.eTipoBitola.Laminado);
                }
                else if (Tipo == "O") // Perfil O - Barra Redonda
                {
                    // These rows carry one number, the diameter, which is read into t. The second
                    // constructor argument is fixed at 0 for every text row. Example: "BR1/2'' O
                    // 12,7" builds TkBitolaBarraRedonda("BR1/2''", 12.7, 0).
                    t = StringUtil.GetNumber(ref line);
                    b = new TkBitolaBarraRedonda(Nome, t, 0);
                }
                else if (Tipo == "TB") // Tubo Redondo
                {
                    // Tube rows give diameter and then wall thickness, as the section header
                    // states. Example: "TB.RED.12.7_DIN2440 TB 21,30 2,65" gives t = 21.30 and A =
                    // 2.65, so the call is TkBitolaTuboRedondo(name, 21.30, 2.65, 0).
                    t = StringUtil.GetNumber(ref line);
                    A = StringUtil.GetNumber(ref line);
                    // The last argument is fixed at 0 for all tube rows, as it is for round bars.
                    b = new TkBitolaTuboRedondo(Nome, t, A, 0);
                }
                else if (Tipo == "NUT") // Porca
                {
                    // Fastener columns are outer diameter, thickness, inner diameter, but the
                    // constructors take inner diameter before thickness, so the order changes
                    // between reading and the call.
                    double diamExterno = StringUtil.GetNumber(ref line);
                    // Example: "PORCA-1/2'' NUT 22,23 11,11 12,70" reads 22.23, 11.11 and 12.70 in
                    // that order. It then calls TkBitolaPorca(name, 22.23, 12.70, 11.11).
                    double espessura = StringUtil.GetNumber(ref line);
                    double diamInterno = StringUtil.GetNumber(ref line);
                    b = new TkBitolaPorca(Nome, diamExterno, diamInterno, espessura);
                }
                
                else if (Tipo == "WASHER") // Arruela
                {
                    // Uses the same three columns and the same reordering as nuts. Example:
                    // "ARRUELA-1/2'' WASHER 25,04 4,76 12,70" calls TkBitolaArruela(name, 25.04,
                    // 12.70, 4.76).
                    double diamExterno = StringUtil.GetNumber(ref line);
                    double espessura = StringUtil.GetNumber(ref line);
                    double diamInterno = StringUtil.GetNumber(ref line);
                    b = new TkBitolaArruela(Nome, diamExterno, diamInterno, espessura);
                }
                else if (Tipo == "WASHER_Q") // Arruela Quadrada
                {
                    // Square washers read the same three columns in the same order. Example:
                    // "ARRQUAD-5/8'' WASHER_Q 50,0 6,32 16,00" calls TkBitolaArruelaQuadrada(name,
                    // 50.0, 16.00, 6.32).
                    double diamExterno = StringUtil.GetNumber(ref line);
                    double espessura = StringUtil.GetNumber(ref line);
                    double diamInterno = StringUtil.GetNumber(ref line);
                    b = new TkBitolaArruelaQuadrada(Nome, diamExterno, diamInterno, espessura);
                }
				else
					nError++;

                // Adiciona se achou
                if (b != null)
                {
                    // The returned TipoAddEnum is ignored. A row that replaces an earlier one with
                    // the same normalized name does so silently, and the load gives no sign of how
                    // many rows were new.
                    Add(b);
                }
            }
        }

        // Returns Table with Bitolas in Text
        public List<string> TabelaPadraoTXT()
        {

            List<string> lista = new List<String>
                                   {
                                        "*Bitola     Tipo    ABA   ESP     Ag",
                                        "L1.1/2X1/8   L    38,10  3,18   2,32",
                                        "L1.1/2X3/16  L    38,10  4,75   3,40",
                                        "L1.3/4X1/8   L    44,45  3,18   2,72",
                                        "L1.3/4X3/16  L    44,45  4,75   4,01",
                                        "L2X1/8       L    50,80  3,18   3,12",
                                        "L2X3/16      L    50,80  4,75   4,61",
                                        "L2.1/2X3/16  L    63,50  4,75   5,82",
                                        "L2.1/2X1/4   L    63,50  6,35   7,68",
                                        "L3X3/16      L    76,20  4,75   7,03",
                                        "L3X1/4       L    76,20  6,35   9,29",
                                        "L3X5/16      L    76,20  7,94  11,48",
                                        "L3.1/2X1/4   L    88,90  6,35  10,90",
                                        "L3.1/2X5/16  L    88,90  7,94  13,50",
                                        "L4X1/4       L   101,60  6,35  12,52",
                                        "L4X5/16      L   101,60  7,94  15,48",
                                        "L4X3/8       L   101,60  9,50  18,45",
                                        "L4X1/2       L   101,60 12,70  24,19",
                                        "L5X3/8       L   127,00  9,50  23,29",
                                        "L5X1/2       L   127,00 12,70  30,65",

                                        "*",

                                        "* Bitola Tipo   H   BF  TF   TW     Ag",
                                        "W150X13     W   148 100  4,9  4,3   16,6",
                                        "W150X18     W   153 102  7,1  5,8   23,4",
                                        "W200X15     W   200 100  5,2  4,3   19,4",
                                        "W200X19.3   W   203 102  6,5  5,8   25,1",
                                        "W200X22.5   W   206 102  8,0  6,2   29,0",
                                        "W200X26.6   W   207 133  8,4  5,8   34,2",
                                        "W200X31.3   W   210 134 10,2  6,4   40,3",
                                        "W250X17.9   W   251 101  5,3  4,8   23,1",
                                        "W250X22.3   W   254 102  6,9  5,8   28,9",
                                        "W250X25.3   W   257 102  8,4  6,1   32,6",
                                        "W250X28.4   W   260 102 10,0  6,4   36,6",
                                        "W250X32.7   W   258 146  9,1  6,1   42,1",
                                        "W250X38.5   W   262 147 11,2  6,6   49,6",
                                        "W250X44.8   W   266 148 13,0  7,6   57,6",
                                        "W310X21     W   303 101  5,7  5,1   27,2",
                                        "W310X23.8   W   305 101  6,7  5,6   30,7",
                                        "W310X28.3   W   309 102  8,9  6,0   36,5",
                                        "W310X32.7   W   313 102 10,8  6,6   42,1",
                                        "W310X38.7   W   310 165  9,7  5,8   49,7",
                                        "W310X44.5   W   313 166 11,2  6,6   57,2",
                                        "W310X52     W   317 167 13,2  7,6   67,0",
                                        "W360X32.9   W   349 127  8,5  5,8   42,1",
                                        "W360X39     W   353 128 10,7  6,5   50,2",
                                        "W360X44     W   352 171  9,8  6,9   57,7",
                                        "W360X51     W   355 171 11,6  7,2   64,8",
                                        "W360X57.8   W   358 172 13,1  7,9   72,5",
                                        "W360X64     W   347 203 13,5  7,7   81,7",
                                        "W360X72     W   350 204 15,1  8,6   91,3",
                                        "W360X79     W   354 205 16,8  9,4  101,2",
                                        "W410X38.8   W   399 140  8,8  6,4   50,3",
                                        "W410X46.1   W   403 140 11,2  7,0   59,2",
                                        "W410X53     W   403 177 10,9  7,5   68,4",
                                        "W410X60     W   407 178 12,8  7,7   76,2",
                                        "W410X67     W   410 179 14,4  8,8   86,3",
                                        "W410X75     W   413 180 16,0  9,7   95,8",                                               
                                        "W460X52     W   450 152 10,8  7,6   66,6",     
                                        "W460X60     W   455 153 13,3  8,0   76,2",     
                                        "W460X68     W   459 154 15,4  9,1   87,6",     
                                        "W460X74     W   457 190 14,5  9,0   94,9",     
                                        "W460X82     W   460 191 16,0  9,9  104,7",     
                                        "W460X89     W   463 192 17,7 10,5  114,1",
                                        "W530X66     W   525 165 11,4  8,9   83,6",     
                                        "W530X72     W   524 207 10,9  9,0   91,6",     
                                        "W530X74     W   529 166 13,6  9,7   95,1",     
                                        "W530X82     W   528 209 13,3  9,5  104,5",     
                                        "W530X85     W   535 166 16,5 10,3  107,7",     
                                        "W530X92     W   533 209 15,6 10,2  117,6",
                                        "W610X101    W   603 228 14,9 10,5  130,3",     
                                        "W610X113    W   608 228 17,3 11,2  145,3",     
                                        "W610X155    W   611 324 19,0 12,7  198,1",     
                                        "W610X174    W   616 325 21,6 14,0  222,8",     

                                        "*",
                                        "* Bitola   Tipo   H   BF  TF   TW     Ag",
                                        "W150X22.5   W   152  152  6,6  5,8   29,0",
                                        "W150X29.8   W   157  153  9,3  6,6   38,5",
                                        "W150X37.1   W   162  154 11,6  8,1   47,8",
                                        "W200X35.9   W   201  165 10,2  6,2   45,7",
                                        "W200X46.1   W   203  203 11,0  7,2   58,6",
                                        "HP200X53    W   204  207 11,3 11,3   68,1",      
                                        "HP250X62    W   246  256 10,7 10,5   79,6",      

                                        "W250X73     W   253  254 14,2  8,6   92,7",      
                                        "W250X80     W   256  255 15,6  9,4  101,9",        
                                        "HP250X85    W   254  260 14,4 14,4  108,5",        
                                        "W250X89     W   260  256 17,3 10,7  113,9",        

                                        "HP310X79    W   299  306 11,0 11,0  100,0",      
                                        "HP310X93    W   303  308 13,1 13,1  119,2",        
                                        "W310X97     W   308  305 15,4  9,9  123,6",        
                                        "W310X107    W   311  306 17,0 10,9  136,4",              
                                        "HP310X110   W   308  310 15,5 15,4  141,0",              
                                        "W310X117    W   314  307 18,7 11,9  149,9",        
                                        "HP310X125   W   312  312 17,4 17,4  159,0",       

                                        "W360X110    W   360  256 19,9 11,4  140,6",              
                                        "W360X122    W   363  257 21,7 13,0  155,3",              

                                        "*",
                                        "* Bitola      Tipo       H       BF       tw    tf    Area",
                                        "U3''X6.1        U      76,2    35,8      5,32   6,9     7,78",
                                        "U3''X7.4        U      76,2    38,0      6,55   6,9     9,48",
                                        "U4''X8.0        U     101,6    40,1      4,57   7,5    10,10",
                                        "U4''X9.3        U     101,6    41,8      6,27   7,5    11,90",
                                        "U6''X12.2       U     152,4    48,8      5,08   8,7    15,50",
                                        "U6''X15.6       U     152,4    51,7      7,98   8,7    19,90",
                                        "U8''X17.1       U     203,2    59,5      7,70   9,9    21,80",
                                        "U8''X20.5       U     203,2    40,1      4,57   7,5    26,10",
                                        "U10''X22.7      U     254,0    66,0      6,10  11,1    29,00",
                                        "U10''X29.8      U     254,0    69,6      9,63  11,1    37,90",
                                        "U12''X30.7      U     304,8    74,7      7,11  12,7    39,10",
                                        "U12''X37.2      U     304,8    74,7      9,83  12,7    47,40",

                                        "*",

                                        "* Bitola      Tipo      Diam",
                                        "BR3/8''        O        9,5",
                                        "BR1/2''        O       12,7",
                                        "BR5/8''        O       16,0",
                                        "BR3/4''        O       19,0",
                                        "BR7/8''        O       22,4",
                                        "BR1''          O       25,4",
                                        "BR1.1/4''      O       31,5",
                                        "BR1.1/2''      O       37,5",
                                        "BR1.3/4''      O       44,5",
                                        "BR2''          O       50,8",
                                        "BR2.1/2''      O       63,0",
                                        "BR3''          O       75,0",

                                        "*",

                                        "* Bitola                Tipo      Diam     Esp",
                                        "TB.RED.12.7_DIN2440      TB        21,30   2,65",
                                        "TB.RED.19_DIN2440        TB        26,90   2,65",
                                        "TB.RED.25.4_DIN2440      TB        33,70   3,25",
                                        "TB.RED.32_DIN2440        TB        42,40   3,25",
                                        "TB.RED.38_DIN2440        TB        48,30   3,25",
                                        "TB.RED.51_DIN2440        TB        60,30   3,65",
                                        "TB.RED.64_DIN2440        TB        76,10   3,65",
                                        "TB.RED.76_DIN2440        TB        88,90   4,05",
                                        "TB.RED.102_DIN2440       TB       114,30   4,50",
                                        "TB.RED.127_DIN2440       TB       139,70   4,83",
                                        "TB.RED.152_DIN2440       TB       165,10   4,85",
                                        "TB.RED.203_DIN2440       TB       219,00   6,30",

                                        "*",

                                        "* Bitola                Tipo      Diam     Esp",
                                        "TB.RED.12.7_SCH40        TB        21,30   2,77",
                                        "TB.RED.19_SCH40          TB        26,70   2,87",
                                        "TB.RED.25.4_SCH40        TB        33,40   3,38",
                                        "TB.RED.32_SCH40          TB        42,20   3,56",
                                        "TB.RED.38_SCH40          TB        48,30   3,68",
                                        "TB.RED.51_SCH40          TB        60,30   3,91",
                                        "TB.RED.64_SCH40          TB        73,00   5,16",
                                        "TB.RED.76_SCH40          TB        88,90   5,49",
                                        "TB.RED.102_SCH40         TB       114,30   6,02",
                                        "TB.RED.127_SCH40         TB       141,30   6,55",
                                        "TB.RED.152_SCH40         TB       168,30   7,11",
                                        "TB.RED.203_SCH40         TB       219,10   8,18",
                                        "TB.RED.254_SCH40         TB       273,00   9,27",

                                        "*",
                                    
                                        "* Bitola   Tipo   H     Bf    Tf   tw     Ag",  
                                        "I4''x11,45  IL   102   67,6    5   4,83   14,5",      
                                        "I5''x14,9   IL   127   76,2    8   5,33   18,8",     
                                        "I6''x18,5   IL   152   84,6   10   5,80   23,6",      
                                        "I8''x27,3   IL   203  101,6   11   6,90   34,8",     
                                        "I10''x37,7  IL   254  118,4   13   7,90   48,1",     
                                        "I12''x60,6  IL   305  136,0   17  14,40   77,3",
                                        
                                        "*",
             
                                        "* Bitola   Tipo   H   Bf  Tf  tw   Ag",
                                        "	CS150	    W	150	150	8	6,3	32,4	",
                                        "	CS150X29	W	150	150	9,5	6,3	36,8	",
                                        "	CS150X31	W	150	150	9,5	8	39,0	",
                                        "	CS150X37	W	150	150	12,5	8	47,5	",
                                        "	CS150X45	W	150	150	16	8	57,4	",
    
                                        "	CS200X29	W	200	200	6,3	6,3	37,0	",
                                        "	CS200X34	W	200	200	8	6,3	43,6	",
                                        "	CS200X39	W	200	200	9,5	6,3	49,4	",
                                        "	CS200X41	W	200	200	9,5	8	52,5	",
                                        "	CS200X50	W	200	200	12,5	8	64,0	",
                                        "	CS200X61	W	200	200	16	8	77,4	",
    
                                        "	CS250X43	W	250	250	8	6,3	54,7	",
                                        "	CS250X49	W	250	250	9,5	6,3	62,1	",
                                        "	CS250X52	W	250	250	9,5	8	66,0	",
                                        "	CS250X63	W	250	250	12,5	8	80,5	",
                                        "	CS250X66	W	250	250	12,5	9,5	83,9	",
                                        "	CS250X76	W	250	250	16	8	97,4	",
                                        "	CS250X79	W	250	250	16	9,5	100,7	",
                                        "	CS250X84	W	250	250	16	12,5	107,3	",
                                        "	CS250X90	W	250	250	19	9,5	115,1	",
                                        "	CS250X95	W	250	250	19	12,5	121,5	",
                                        "	CS250X108	W	250	250	22,4	12,5	137,7	",
    
                                        "	CS300X62	W	300	300	9,5	8	79,5	",
                                        "	CS300X76	W	300	300	12,5	8	97,0	",
                                        "	CS300X92	W	300	300	16	8	117,4	",
                                        "	CS300X95	W	300	300	16	9,5	121,5	",
                                        "	CS300X102	W	300	300	16	12,5	129,5	",
                                        "	CS300X109	W	300	300	19	9,5	138,9	",
                                        "	CS300X115	W	300	300	19	12,5	146,8	",
                                        "	CS300X122	W	300	300	19	16	155,9	",
                                        "	CS300X131	W	300	300	22,4	12,5	166,3	",
                                        "	CS300X138	W	300	300	22,4	16	175,2	",
                                        "	CS300X149	W	300	300	25	16	190,0	",
    
                                        "	CS350X89	W	350	350	12,5	8	113,5	",
                                        "	CS350X93	W	350	350	12,5	9,5	118,4	",
                                        "	CS350X108	W	350	350	16	8	137,4	",
                                        "	CS350X112	W	350	350	16	9,5	142,2	",
                                        "	CS350X119	W	350	350	16	12,5	151,8	",
                                        "	CS350X128	W	350	350	19	9,5	162,6	",
                                        "	CS350X135	W	350	350	19	12,5	172,0	",
                                        "	CS350X144	W	350	350	19	16	182,9	",
                                        "	CS350X153	W	350	350	22,4	12,5	195,0	",
                                        "	CS350X161	W	350	350	22,4	16	205,6	",
                                        "	CS350X175	W	350	350	25	16	223,0	",
                                        "	CS350X182	W	350	350	25	19	232,0	",
                                        "	CS350X216	W	350	350	31,5	19	275,0	",
    
                                        "	CS400X106	W	400	400	12,5	9,5	135,6	",
                                        "	CS400X128	W	400	400	16	9,5	163,0	",
                                        "	CS400X137	W	400	400	16	12,5	174,0	",
                                        "	CS400X146	W	400	400	19	9,5	186,4	",
                                        "	CS400X155	W	400	400	19	12,5	197,3	",
                                        "	CS400X165	W	400	400	19	16	209,9	",
                                        "	CS400X176	W	400	400	22,4	12,5	223,6	",
                                        "	CS400X185	W	400	400	22,4	16	236,0	",
                                        "	CS400X201	W	400	400	25	16	256,0	",
                                        "	CS400X209	W	400	400	25	19	266,5	",
                                        "	CS400X248	W	400	400	31,5	19	316,0	",
    
                                        "	CS450X144	W	450	450	16	9,5	183,7	",
                                        "	CS450X154	W	450	450	16	12,5	196,3	",
                                        "	CS450X165	W	450	450	19	9,5	210,1	",
                                        "	CS450X175	W	450	450	19	12,5	222,5	",
                                        "	CS450X188	W	450	450	22,4	9,5	240,1	",
                                        "	CS450X198	W	450	450	22,4	12,5	252,3	",
                                        "	CS450X209	W	450	450	22,4	16	266,4	",
                                        "	CS450X216	W	450	450	25	12,5	275,0	",
                                        "	CS450X227	W	450	450	25	16	289,0	",
                                        "	CS450X236	W	450	450	25	19	301,0	",
                                        "	CS450X280	W	450	450	31,5	19	357,0	",
                                        "	CS450X291	W	450	450	31,5	22,4	370,2	",
                                        "	CS450X321	W	450	450	37,5	19	408,8	",
                                        "	CS450X331	W	450	450	37,5	22,4	421,5	",
    
                                        "	CS500X172	W	500	500	16	12,5	218,5	",
                                        "	CS500X195	W	500	500	19	12,5	247,8	",
                                        "	CS500X207	W	500	500	19	16	263,9	",
                                        "	CS500X221	W	500	500	22,4	12,5	280,9	",
                                        "	CS500X233	W	500	500	22,4	16	296,8	",
                                        "	CS500X253	W	500	500	25	16	322,0	",
                                        "	CS500X263	W	500	500	25	19	335,5	",
                                        "	CS500X312	W	500	500	31,5	19	398,0	",
                                        "	CS500X324	W	500	500	31,5	22,4	412,9	",
                                        "	CS500X333	W	500	500	31,5	25	424,3	",
                                        "	CS500X369	W	500	500	37,5	22,4	470,2	",
                                        "	CS500X378	W	500	500	37,5	25	481,3	",
    
                                        "	CS550X228	W	550	550	19	16	290,9	",
                                        "	CS550X257	W	550	550	22,4	16	327,2	",
                                        "	CS550X269	W	550	550	22,4	19	342,4	",
                                        "	CS550X279	W	550	550	25	16	355,0	",
                                        "	CS550X290	W	550	550	25	19	370,0	",
                                        "	CS550X345	W	550	550	31,5	19	439,0	",
                                        "	CS550X358	W	550	550	31,5	22,4	455,6	",
                                        "	CS550X368	W	550	550	31,5	25	468,3	",
                                        "	CS550X395	W	550	550	37,5	19	502,8	",
                                        "	CS550X407	W	550	550	37,5	22,4	518,9	",
                                        "	CS550X417	W	550	550	37,5	25	531,3	",
                                        "	CS550X441	W	550	550	37,5	31,5	562,1	",
                                        "	CS550X498	W	550	550	44,5	31,5	634,7	",
    
                                        "	CS600X250	W	600	600	19	16	317,9	",
                                        "	CS600X281	W	600	600	22,4	16	357,6	",
                                        "	CS600X294	W	600	600	22,4	19	374,3	",
                                        "	CS600X305	W	600	600	25	16	388,0	",
                                        "	CS600X318	W	600	600	25	19	404,5	",
                                        "	CS600X332	W	600	600	25	22,4	423,2	",
                                        "	CS600X377	W	600	600	31,5	19	480,0	",
                                        "	CS600X391	W	600	600	31,5	22,4	498,3	",
                                        "	CS600X402	W	600	600	31,5	25	512,3	",
                                        "	CS600X432	W	600	600	37,5	19	549,8	",
                                        "	CS600X446	W	600	600	37,5	22,4	567,6	",
                                        "	CS600X456	W	600	600	37,5	25	581,3	",
                                        "	CS600X483	W	600	600	37,5	31,5	615,4	",
                                        "	CS600X546	W	600	600	44,5	31,5	695,0	",
    
                                        "	CS650X305	W	650	650	22,4	16	388,0	",
                                        "	CS650X319	W	650	650	22,4	19	406,2	",
                                        "	CS650X330	W	650	650	25	16	421,0	",
                                        "	CS650X345	W	650	650	25	19	439,0	",
                                        "	CS650X361	W	650	650	25	22,4	459,4	",
                                        "	CS650X395	W	650	650	31,5	16	503,4	",
                                        "	CS650X409	W	650	650	31,5	19	521,0	",
                                        "	CS650X425	W	650	650	31,5	22,4	541,0	",
                                        "	CS650X437	W	650	650	31,5	25	556,3	",
                                        "	CS650X468	W	650	650	37,5	19	596,8	",
                                        "	CS650X484	W	650	650	37,5	22,4	616,3	",
                                        "	CS650X496	W	650	650	37,5	25	631,3	",
                                        "	CS650X525	W	650	650	37,5	31,5	668,6	",
                                        "	CS650X593	W	650	650	44,5	31,5	755,2	",
    
                                        "	CS700X389	W	700	700	25	22,4	495,6	",
                                        "	CS700X426	W	700	700	31,5	16	542,9	",
                                        "	CS700X441	W	700	700	31,5	19	562,0	",
                                        "	CS700X458	W	700	700	31,5	22,4	583,7	",
                                        "	CS700X471	W	700	700	31,5	25	600,3	",
                                        "	CS700X505	W	700	700	37,5	19	643,8	",
                                        "	CS700X522	W	700	700	37,5	22,4	665,0	",
                                        "	CS700X535	W	700	700	37,5	25	681,3	",
                                        "	CS700X567	W	700	700	37,5	31,5	721,9	",
                                        "	CS700X640	W	700	700	44,5	31,5	815,5	",
    
                                        "	CS750X417	W	750	750	25	22,4	531,8	",
                                        "	CS750X457	W	750	750	31,5	16	582,4	",
                                        "	CS750X473	W	750	750	31,5	19	603,0	",
                                        "	CS750X492	W	750	750	31,5	22,4	626,4	",
                                        "	CS750X506	W	750	750	31,5	25	644,3	",
                                        "	CS750X542	W	750	750	37,5	19	690,8	",
                                        "	CS750X560	W	750	750	37,5	22,4	713,7	",
                                        "	CS750X574	W	750	750	37,5	25	731,3	",
                                        "	CS750X608	W	750	750	37,5	31,5	775,1	",
                                        "	CS750X687	W	750	750	44,5	31,5	875,7	",
    
                                        "	CVS150X15	W	150	100	6,3	4,75	19,1	",
                                        "	CVS150X18	W	150	100	8	4,75	22,4	",
                                        "	CVS150X20	W	150	100	9,5	4,75	25,2	",
                                        "	CVS150X22	W	150	120	8	6,3	27,6	",
                                        "	CVS150X24	W	150	120	9,5	6,3	31,1	",
    
                                        "	CVS200X21	W	200	140	6,3	4,75	26,5	",
                                        "	CVS200X24	W	200	140	8	4,75	31,1	",
                                        "	CVS200X28	W	200	140	9,5	4,75	35,2	",
                                        "	CVS200X27	W	200	140	8	6,3	34,0	",
                                        "	CVS200X30	W	200	140	9,5	6,3	38,0	",
                                        "	CVS200X36	W	200	140	12,5	6,3	46,0	",
                                        "	CVS200X38	W	200	140	12,5	8	49,0	",
                                        "	CVS200X46	W	200	140	16	8	58,2	",
    
                                        "	CVS250X30	W	250	170	8	4,75	38,3	",
                                        "	CVS250X33	W	250	170	8	6,3	41,9	",
                                        "	CVS250X40	W	250	170	9,5	8	50,8	",
                                        "	CVS250X47	W	250	170	12,5	8	60,5	",
                                        "	CVS250X56	W	250	170	16	8	71,8	",
                                        "	CVS250X64	W	250	170	16	12,5	81,7	",
                                        "	CVS250X72	W	250	170	19	12,5	91,1	",
    
                                        "	CVS300X47	W	300	200	9,5	8	60,5	",
                                        "	CVS300X57	W	300	200	12,5	8	72,0	",
                                        "	CVS300X67	W	300	200	16	8	85,4	",
                                        "	CVS300X70	W	300	200	16	9,5	89,5	",
                                        "	CVS300X79	W	300	200	19	9,5	100,9	",
                                        "	CVS300X85	W	300	200	19	12,5	108,8	",
                                        "	CVS300X95	W	300	200	22,4	12,5	121,5	",
    
                                        "	CVS300X55	W	300	250	9,5	8	70,0	",
                                        "	CVS300X66	W	300	250	12,5	8	84,5	",
                                        "	CVS300X80	W	300	250	16	8	101,4	",
                                        "	CVS300X83	W	300	250	16	9,5	105,5	",
                                        "	CVS300X94	W	300	250	19	9,5	119,9	",
                                        "	CVS300X100	W	300	250	19	12,5	127,8	",
                                        "	CVS300X113	W	300	250	22,4	12,5	143,9	",
    
                                        "	CVS350X73	W	350	250	12,5	9,5	93,4	",
                                        "	CVS350X87	W	350	250	16	9,5	110,2	",
                                        "	CVS350X98	W	350	250	19	9,5	124,6	",
                                        "	CVS350X105	W	350	250	19	12,5	134,0	",
                                        "	CVS350X118	W	350	250	22,4	12,5	150,2	",
                                        "	CVS350X128	W	350	250	25	12,5	162,5	",
                                        "	CVS350X136	W	350	250	25	16	173,0	",
    
                                        "	CVS400X82	W	400	300	12,5	8	105,0	",
                                        "	CVS400X87	W	400	300	12,5	9,5	110,6	",
                                        "	CVS400X103	W	400	300	16	9,5	131,0	",
                                        "	CVS400X116	W	400	300	19	9,5	148,4	",
                                        "	CVS400X125	W	400	300	19	12,5	159,3	",
                                        "	CVS400X140	W	400	300	22,4	12,5	178,8	",
                                        "	CVS400X152	W	400	300	25	12,5	193,8	",
                                        "	CVS400X162	W	400	300	25	16	206,0	",
    
                                        "	CVS450X116	W	450	300	16	12,5	148,3	",
                                        "	CVS450X130	W	450	300	19	12,5	165,5	",
                                        "	CVS450X141	W	450	300	19	16	179,9	",
                                        "	CVS450X156	W	450	300	22,4	16	199,2	",
                                        "	CVS450X168	W	450	300	25	16	214,0	",
                                        "	CVS450X177	W	450	300	25	19	226,0	",
                                        "	CVS450X188	W	450	300	25	22,4	239,6	",
                                        "	CVS450X206	W	450	300	31,5	19	262,5	",
                                        "	CVS450X216	W	450	300	31,5	22,4	275,7	",
    
                                        "	CVS500X123	W	500	350	16	9,5	156,5	",
                                        "	CVS500X134	W	500	350	16	12,5	170,5	",
                                        "	CVS500X150	W	500	350	19	12,5	190,8	",
                                        "	CVS500X162	W	500	350	19	16	206,9	",
                                        "	CVS500X180	W	500	350	22,4	16	229,6	",
                                        "	CVS500X194	W	500	350	25	16	247,0	",
                                        "	CVS500X204	W	500	350	25	19	260,5	",
                                        "	CVS500X217	W	500	350	25	22,4	275,8	",
                                        "	CVS500X238	W	500	350	31,5	19	303,5	",
                                        "	CVS500X250	W	500	350	31,5	22,4	318,4	",
                                        "	CVS500X259	W	500	350	31,5	25	329,8	",
                                        "	CVS500X281	W	500	350	37,5	22,4	357,7	",
                                        "	CVS500X317	W	500	350	44,5	22,4	403,6	",
    
                                        "	CVS550X184	W	550	400	19	16	233,9	",
                                        "	CVS550X204	W	550	400	22,4	16	260,0	",
                                        "	CVS550X220	W	550	400	25	16	280,0	",
                                        "	CVS550X232	W	550	400	25	19	295,0	",
                                        "	CVS550X245	W	550	400	25	22,4	312,0	",
                                        "	CVS550X270	W	550	400	31,5	19	344,5	",
                                        "	CVS550X283	W	550	400	31,5	22,4	361,1	",
                                        "	CVS550X293	W	550	400	31,5	25	373,8	",
                                        "	CVS550X319	W	550	400	37,5	22,4	406,4	",
                                        "	CVS550X329	W	550	400	37,5	25	418,8	",
                                        "	CVS550X361	W	550	400	44,5	22,4	459,3	",
                                        "	CVS550X370	W	550	400	44,5	25	471,3	",
    
                                        "	CVS600X156	W	600	400	16	12,5	199,0	",
                                        "	CVS600X190	W	600	400	19	16	241,9	",
                                        "	CVS600X210	W	600	400	22,4	16	268,0	",
                                        "	CVS600X226	W	600	400	25	16	288,0	",
                                        "	CVS600X239	W	600	400	25	19	304,5	",
                                        "	CVS600X278	W	600	400	31,5	19	354,0	",
                                        "	CVS600X292	W	600	400	31,5	22,4	372,3	",
                                        "	CVS600X328	W	600	400	37,5	22,4	417,6	",
                                        "	CVS600X339	W	600	400	37,5	25	431,3	",
                                        "	CVS600X369	W	600	400	44,5	22,4	470,5	",
    
                                        "	CVS650X211	W	650	450	19	16	268,9	",
                                        "	CVS650X234	W	650	450	22,4	16	298,4	",
                                        "	CVS650X252	W	650	450	25	16	321,0	",
                                        "	CVS650X266	W	650	450	25	19	339,0	",
                                        "	CVS650X282	W	650	450	25	22,4	359,4	",
                                        "	CVS650X310	W	650	450	31,5	19	395,0	",
                                        "	CVS650X326	W	650	450	31,5	22,4	415,0	",
                                        "	CVS650X351	W	650	450	37,5	19	446,8	",
                                        "	CVS650X366	W	650	450	37,5	22,4	466,3	",
                                        "	CVS650X413	W	650	450	44,5	22,4	526,2	",
                                        "	CVS650X461	W	650	450	50	25	587,5	",
    
                                        "	CVS700X214	W	700	500	19	12,5	272,8	",
                                        "	CVS700X232	W	700	500	19	16	295,9	",
                                        "	CVS700X278	W	700	500	25	16	354,0	",
                                        "	CVS700X293	W	700	500	25	19	373,5	",
                                        "	CVS700X327	W	700	500	31,5	16	416,9	",
                                        "	CVS700X342	W	700	500	31,5	19	436,0	",
    
                                        "	CVS750X284	W	750	500	25	16	362,0	",
                                        "	CVS750X301	W	750	500	25	19	383,0	",
                                        "	CVS750X334	W	750	500	31,5	16	424,9	",
                                        "	CVS750X350	W	750	500	31,5	19	445,5	",
    
                                        "	CVS800X288	W	800	550	22,4	16	367,2	",
                                        "	CVS800X310	W	800	550	25	16	395,0	",
                                        "	CVS800X328	W	800	550	25	19	417,5	",
                                        "	CVS800X365	W	800	550	31,5	16	464,4	",
                                        "	CVS800X382	W	800	550	31,5	19	486,5	",
    
                                        "	CVS850X336	W	850	600	25	16	428,0	",
                                        "	CVS850X355	W	850	600	25	19	452,0	",
                                        "	CVS850X396	W	850	600	31,5	16	503,9	",
                                        "	CVS850X414	W	850	600	31,5	19	527,5	",
    
                                        "	CVS900X342	W	900	600	25	16	436,0	",
                                        "	CVS900X362	W	900	600	25	19	461,5	",
                                        "	CVS900X402	W	900	600	31,5	16	511,9	",
                                        "	CVS900X422	W	900	600	31,5	19	537,0	",
    
                                        "	CVS950X368	W	950	650	25	16	469,0	",
                                        "	CVS950X389	W	950	650	25	19	496,0	",
                                        "	CVS950X433	W	950	650	31,5	16	551,4	",
                                        "	CVS950X454	W	950	650	31,5	19	578,0	",
    
                                        "	CVS1000X394	W	1000	700	25	16	502,0	",
                                        "	CVS1000X416	W	1000	700	25	19	530,5	",
                                        "	CVS1000X464	W	1000	700	31,5	16	590,9	",
                                        "	CVS1000X486	W	1000	700	31,5	19	619,0	",
    
                                        "	VS150X15	W	150	100	6,3	4,75	19,1	",
                                        "	VS150X18	W	150	100	8	4,75	22,4	",
                                        "	VS150X20	W	150	100	9,5	4,75	25,2	",
                                        "	VS150X19	W	150	100	8	6,3	24,4	",
                                        "	VS150X21	W	150	100	9,5	6,3	27,3	",
    
                                        "	VS200X19	W	200	120	6,3	4,75	24,0	",
                                        "	VS200X22	W	200	120	8	4,75	27,9	",
                                        "	VS200X25	W	200	120	9,5	4,75	31,4	",
                                        "	VS200X20	W	200	130	6,3	4,75	25,3	",
                                        "	VS200X23	W	200	130	8	4,75	29,5	",
                                        "	VS200X26	W	200	130	9,5	4,75	33,3	",
    
                                        "	VS250X21	W	250	120	6,3	4,75	26,4	",
                                        "	VS250X24	W	250	120	8	4,75	30,3	",
                                        "	VS250X27	W	250	120	9,5	4,75	33,8	",
                                        "	VS250X23	W	250	140	6,3	4,75	28,9	",
                                        "	VS250X26	W	250	140	8	4,75	33,5	",
                                        "	VS250X30	W	250	140	9,5	4,75	37,6	",
                                        "	VS250X25	W	250	160	6,3	4,75	31,4	",
                                        "	VS250X29	W	250	160	8	4,75	36,7	",
                                        "	VS250X32	W	250	160	9,5	4,75	41,4	",
    
                                        "	VS300X23	W	300	120	6,3	4,75	28,8	",
                                        "	VS300X26	W	300	120	8	4,75	32,7	",
                                        "	VS300X25	W	300	140	6,3	4,75	31,3	",
                                        "	VS300X27	W	300	160	6,3	4,75	33,8	",
                                        "	VS300X28	W	300	140	8	4,75	35,9	",
                                        "	VS300X28A	W	300	120	9,5	4,75	36,1	",
                                        "	VS300X31	W	300	160	8	4,75	39,1	",
                                        "	VS300X31A	W	300	140	9,5	4,75	39,9	",
                                        "	VS300X34	W	300	160	9,5	4,75	43,7	",
                                        "	VS300X33	W	300	180	8	4,75	42,3	",
                                        "	VS300X37	W	300	180	9,5	4,75	47,5	",
                                        "	VS300X46	W	300	180	12,5	4,75	58,1	",
    
                                        "	VS350X26	W	350	140	6,3	4,75	33,7	",
                                        "	VS350X30	W	350	140	8	4,75	38,3	",
                                        "	VS350X33A	W	350	140	9,5	4,75	42,3	",
                                        "	VS350X33	W	350	160	8	4,75	41,5	",
                                        "	VS350X28	W	350	160	6,3	4,75	36,2	",
                                        "	VS350X36	W	350	160	9,5	4,75	46,1	",
                                        "	VS350X30A	W	350	180	6,3	4,75	38,7	",
                                        "	VS350X35	W	350	180	8	4,75	44,7	",
                                        "	VS350X39	W	350	180	9,5	4,75	49,9	",
                                        "	VS350X38	W	350	200	8	4,75	47,9	",
                                        "	VS350X42	W	350	200	9,5	4,75	53,7	",
                                        "	VS350X51	W	350	200	12,5	4,75	65,4	",
    
                                        "	VS400X28	W	400	140	6,3	4,75	36,0	",
                                        "	VS400X32	W	400	140	8	4,75	40,6	",
                                        "	VS400X35	W	400	140	9,5	4,75	44,7	",
                                        "	VS400X30	W	400	160	6,3	4,75	38,6	",
                                        "	VS400X34	W	400	160	8	4,75	43,8	",
                                        "	VS400X38	W	400	160	9,5	4,75	48,5	",
                                        "	VS400X32A	W	400	180	6,3	4,75	41,1	",
                                        "	VS400X37	W	400	180	8	4,75	47,0	",
                                        "	VS400X41	W	400	180	9,5	4,75	52,3	",
                                        "	VS400X39	W	400	200	8	4,75	50,2	",
                                        "	VS400X44	W	400	200	9,5	4,75	56,1	",
                                        "	VS400X53	W	400	200	12,5	4,75	67,8	",
    
                                        "	VS450X51	W	400	200	9,5	6,3	62,0	",
                                        "	VS450X60	W	450	200	12,5	6,3	76,8	",
                                        "	VS450X71	W	450	200	16	6,3	90,3	",
                                        "	VS450X80	W	450	200	19	6,3	102,0	",
                                        "	VS450X59	W	450	250	9,5	6,3	74,7	",
                                        "	VS450X70	W	450	250	12,5	6,3	89,3	",
                                        "	VS450X83	W	450	250	16	6,3	106,3	",
                                        "	VS450X95	W	450	250	19	6,3	121,0	",
    
                                        "	VS500X61	W	500	250	9,5	6,3	77,8	",
                                        "	VS500X73	W	500	250	12,5	6,3	92,4	",
                                        "	VS500X86	W	500	250	16	6,3	109,5	",
                                        "	VS500X97	W	500	250	19	6,3	124,1	",
    
                                        "	VS550X64	W	550	250	9,5	6,3	81,0	",
                                        "	VS550X75	W	550	250	12,5	6,3	95,6	",
                                        "	VS550X88	W	550	250	16	6,3	112,6	",
                                        "	VS550X100	W	550	250	19	6,3	127,3	",
    
                                        "	VS600X81	W	600	300	9,5	8	103,5	",
                                        "	VS600X95	W	600	300	12,5	8	121,0	",
                                        "	VS600X111	W	600	300	16	8	141,4	",
                                        "	VS600X125	W	600	300	19	8	159,0	",
                                        "	VS600X140	W	600	300	22,4	8	178,8	",
                                        "	VS600X152	W	600	300	25	8	194,0	",
    
                                        "	VS650X84	W	650	300	9,5	8	107,5	",
                                        "	VS650X98	W	650	300	12,5	8	125,0	",
                                        "	VS650X114	W	650	300	16	8	145,4	",
                                        "	VS650X128	W	650	300	19	8	163,0	",
                                        "	VS650X143	W	650	300	22,4	8	182,8	",
                                        "	VS650X155	W	650	300	25	8	198,0	",
    
                                        "	VS700X105	W	700	320	12,5	8	134,0	",
                                        "	VS700X122	W	700	320	16	8	155,8	",
                                        "	VS700X137	W	700	320	19	8	174,6	",
                                        "	VS700X154	W	700	320	22,4	8	195,8	",
                                        "	VS700X166	W	700	320	25	8	212,0	",
    
                                        "	VS750X108	W	750	320	12,5	8	138,0	",
                                        "	VS750X125	W	750	320	16	8	159,8	",
                                        "	VS750X140	W	750	320	19	8	178,6	",
                                        "	VS750X157	W	750	320	22,4	8	199,8	",
                                        "	VS750X170	W	750	320	25	8	216,0	",
    
                                        "	VS800X111	W	800	320	12,5	8	142,0	",
                                        "	VS800X129	W	800	320	16	8	163,8	",
                                        "	VS800X143	W	800	320	19	8	182,6	",
                                        "	VS800X160	W	800	320	22,4	8	203,8	",
                                        "	VS800X173	W	800	320	25	8	220,0	",
    
                                        "	VS850X120	W	850	350	12,5	8	153,5	",
                                        "	VS850X139	W	850	350	16	8	177,4	",
                                        "	VS850X155	W	850	350	19	8	198,0	",
                                        "	VS850X174	W	850	350	22,4	8	221,2	",
                                        "	VS850X188	W	850	350	25	8	239,0	",
    
                                        "	VS900X124	W	900	350	12,5	8	157,5	",
                                        "	VS900X142	W	900	350	6	8	113,0	",
                                        "	VS900X159	W	900	350	19	8	202,0	",
                                        "	VS900X177	W	900	350	22,4	8	225,2	",
                                        "	VS900X191	W	900	350	25	8	243,0	",
    
                                        "	VS950X127	W	950	350	12,5	8	161,5	",
                                        "	VS950X146	W	950	350	16	8	185,4	",
                                        "	VS950X162	W	950	350	19	8	206,0	",
                                        "	VS950X180	W	950	350	22,4	8	229,2	",
                                        "	VS950X194	W	950	350	25	8	247,0	",
    
                                        "	VS1000X140	W	1000	400	12,5	8	178,0	",
                                        "	VS1000X161	W	1000	400	16	8	205,4	",
                                        "	VS1000X180	W	1000	400	19	8	229,0	",
                                        "	VS1000X201	W	1000	400	22,4	8	255,6	",
                                        "	VS1000X217	W	1000	400	25	8	276,0	",
    
                                        "	VS1100X159	W	1100	400	12,5	9,5	202,1	",
                                        "	VS1100X180	W	1100	400	16	9,5	229,5	",
                                        "	VS1100X199	W	1100	400	19	9,5	252,9	",
                                        "	VS1100X219	W	1100	400	22,4	9,5	279,4	",
                                        "	VS1100X235	W	1100	400	25	9,5	299,8	",
    
                                        "	VS1200X200	W	1200	450	16	9,5	255,0	",
                                        "	VS1200X221	W	1200	450	19	9,5	281,4	",
                                        "	VS1200X244	W	1200	450	22,4	9,5	311,3	",
                                        "	VS1200X262	W	1200	450	25	9,5	334,3	",
                                        "	VS1200X307	W	1200	450	31,5	9,5	391,5	",
    
                                        "	VS1300X237	W	1300	450	16	12,5	302,5	",
                                        "	VS1300X258	W	1300	450	19	12,5	328,8	",
                                        "	VS1300X281	W	1300	450	22,4	12,5	358,5	",
                                        "	VS1300X299	W	1300	450	25	12,5	381,3	",
                                        "	VS1300X344	W	1300	450	31,5	12,5	438,1	",
    
                                        "	VS1400X260	W	1400	500	16	12,5	331,0	",
                                        "	VS1400X283	W	1400	500	19	12,5	360,3	",
                                        "	VS1400X309	W	1400	500	22,4	12,5	393,4	",
                                        "	VS1400X329	W	1400	500	25	12,5	418,8	",
                                        "	VS1400X378	W	1400	500	31,5	12,5	482,1	",
                                        "	VS1400X424	W	1400	500	37,5	12,5	540,6	",
                                        "	VS1400X478	W	1400	500	44,5	12,5	608,9	",
    
                                        "	VS1500X270	W	1500	500	16	12,5	343,5	",
                                        "	VS1500X293	W	1500	500	19	12,5	372,8	",
                                        "	VS1500X319	W	1500	500	22,4	12,5	405,9	",
                                        "	VS1500X339	W	1500	500	25	12,5	431,3	",
                                        "	VS1500X388	W	1500	500	31,5	12,5	494,6	",
                                        "	VS1500X434	W	1500	500	37,5	12,5	553,1	",
                                        "	VS1500X488	W	1500	500	44,5	12,5	621,4	",
    
                                        "	VS1600X328	W	1600	500	22,4	12,5	418,4	",
                                        "	VS1600X348	W	1600	500	25	12,5	443,8	",
                                        "	VS1600X398	W	1600	500	31,5	12,5	507,1	",
                                        "	VS1600X444	W	1600	500	37,5	12,5	565,6	",
                                        "	VS1600X498	W	1600	500	44,5	12,5	633,9	",
    
                                        "	VS1700X338	W	1700	500	22,4	12,5	430,9	",
                                        "	VS1700X358	W	1700	500	25	12,5	456,3	",
                                        "	VS1700X408	W	1700	500	31,5	12,5	519,6	",
                                        "	VS1700X454	W	1700	500	37,5	12,5	578,1	",
                                        "	VS1700X507	W	1700	500	44,5	12,5	646,4	",
    
                                        "	VS1800X348	W	1800	500	22,4	12,5	443,4	",
                                        "	VS1800X368	W	1800	500	25	12,5	468,8	",
                                        "	VS1800X418	W	1800	500	31,5	12,5	532,1	",
                                        "	VS1800X464	W	1800	500	37,5	12,5	590,6	",
                                        "	VS1800X517	W	1800	500	44,5	12,5	658,9	",
                                        "	VS1800X465	W	1800	500	31,5	16	592,9	",
                                        "	VS1800X511	W	1800	500	37,5	16	651,0	",
                                        "	VS1800X564	W	1800	500	44,5	16	718,8	",
    
                                        "	VS1900X429	W	1900	500	25	16	546,0	",
                                        "	VS1900X478	W	1900	500	31,5	16	608,9	",
                                        "	VS1900X524	W	1900	500	37,5	16	667,0	",
                                        "	VS1900X577	W	1900	500	44,5	16	734,8	",
    
                                        "	VS2000X461	W	2000	550	25	16	587,0	",
                                        "	VS2000X515	W	2000	550	31,5	16	656,4	",
                                        "	VS2000X566	W	2000	550	37,5	16	720,5	",
                                        "	VS2000X624	W	2000	550	44,5	16	795,3	",

                                        "*",

                                        "*Porca             Diam,ext      Espessura      Diam,Int",                    
                                        "PORCA-3/8''   NUT   15,88          09,52         9,50",
                                        "PORCA-1/2''   NUT   22,23          11,11        12,70",
                                        "PORCA-5/8''   NUT   26,99          14,29        16,00",
                                        "PORCA-3/4''   NUT   33,34          15,08        19,00",
                                        "PORCA-7/8''   NUT   38,10          19,05        22,00",
                                        "PORCA-1''     NUT   44,45          22,23        25,40",
                                        "PORCA-1.1/8'' NUT   49,21          25,40        28,60",
                                        "PORCA-1.1/4'' NUT   55,56          26,99        32,00",
                                        "PORCA-1.3/8'' NUT   60,33          30,16        35,00",
                                        "PORCA-1.1/2'' NUT   66,68          33,34        38,00",

                                        "*",

                                        "*Arruela                Diam,ext   Espessura   Diam,int",
                                        "ARRUELA-3/8''   WASHER   16,03     4,76         9,50",
                                        "ARRUELA-1/2''   WASHER   25,04     4,76        12,70",
                                        "ARRUELA-5/8''   WASHER   26,90     4,76        16,00",
                                        "ARRUELA-3/4''   WASHER   33,34     4,76        19,00",
                                        "ARRUELA-7/8''   WASHER   38,10     4,76        22,00",
                                        "ARRUELA-1''     WASHER   44,45     4,76        25,40",
                                        "ARRUELA-1.1/8'' WASHER   49,21     4,76        28,60",
                                        "ARRUELA-1.1/4'' WASHER   55,56     4,76        32,00",
                                        "ARRUELA-1.3/8'' WASHER   60,33     4,76        35,00",
                                        "ARRUELA-1.1/2'' WASHER   66,68     4,76        38,00",

                                        "*Arruela Quadrada       Diam,ext   Espessura   Diam,int",                    
                                        "ARRQUAD-3/8''   WASHER_Q   30,0     4,76          9,50",
                                        "ARRQUAD-1/2''   WASHER_Q   40,0     4,76         12,70",
                                        "ARRQUAD-5/8''   WASHER_Q   50,0     6,32         16,00",
                                        "ARRQUAD-3/4''   WASHER_Q   60,0     6,32         19,00",
                                        "ARRQUAD-7/8''   WASHER_Q   65,0     6,32         22,00",
                                        "ARRQUAD-1''     WASHER_Q   75,0     8,00         25,40",
                                        "ARRQUAD-1.1/8'' WASHER_Q   85,0     8,00         28,60",
                                        "ARRQUAD-1.1/4'' WASHER_Q   100,0    9,50         32,00",
                                        "ARRQUAD-1.3/8'' WASHER_Q   105,0    9,50         35,00",
                                        "ARRQUAD-1.1/2'' WASHER_Q   115,0    9,50         38,00"};
            // The caller owns the returned list, and the table keeps no reference to it.
            return lista;
        }

        // LoadSave
        public int GetLoadSaveID()        { return 33; }

        /// <summary>
        /// Writes the table id 33, a single zero byte, the number of entries and then, for each
        /// entry, its own load/save id followed by its data. ReadFromFile depends on this exact
        /// order. Only dicPerfis is written; parametric profiles built on lookup are not saved and
        /// are rebuilt from their names when looked up again.
        /// </summary>
        public bool SaveToFile(System.IO.BinaryWriter writer)
        {
            // Everything is inside one try, so a failure from any write, including one inside an
            // entry's own SaveToFile, ends as a false return.
            try
            {
                // Must match GetLoadSaveID and the check in ReadFromFile; changing one without the
                // others makes saved files unreadable.
                writer.Write(33);
                // BinaryWriter writes 33 as a four-byte little-endian Int32 and this value as a
                // single byte. With the count that follows, the header is 4 + 1 + 4 = 9 bytes.
                // Example: an empty catalog produces exactly those 9 bytes and nothing else.
                writer.Write((byte)0);
                // The count comes from the dictionary's Count and is written before any entry. If
                // an entry fails later, the stream holds fewer complete entries than this count
                // states.
                writer.Write(dicPerfis.Count);
				// Entries go out in the dictionary's enumeration order, and the dictionary keys
				// are not written. Only each profile's id and data are saved, so the reader
				// rebuilds keys from the loaded names.
				foreach (KeyValuePair<string, TkBitola> pair in dicPerfis)
				{
					TkBitola b = pair.Value;
					// The per-entry id comes from each profile's own GetLoadSaveID. That lets one
					// stream hold angles, W shapes, tubes and fasteners side by side.
					writer.Write(b.GetLoadSaveID());
					// Stops on the first entry that fails, so the file may be left partly written;
					// the caller only gets false.
					if (!b.SaveToFile(writer))
						return false;
				}

                // Reached only after every entry has reported success. The writer is not flushed
                // or closed here; that is left to whoever owns it.
                return true;
            }
            catch
            {
                // Any write exception, such as a closed stream or a full disk, is reported as
                // false instead of being thrown.
                return false;
            }
        }

        /// <summary>
        /// Reads the layout SaveToFile writes: the id 33, one byte, the entry count, then each
        /// entry as its own id followed by its own data. Entries are merged through Add and the
        /// dictionary is not cleared first, so a name already present is replaced by the file's
        /// entry and any other existing entries stay. Returns false on a wrong header, an unknown
        /// entry id, a failed entry read or any exception; entries added before the failure stay in
        /// the table.
        /// </summary>
        public bool ReadFromFile(System.IO.BinaryReader reader)
        {
            try
            {
                // Read as Int32 to match the writer's Write(int). Data with a different id is
                // rejected after only these first four bytes.
                int id = reader.ReadInt32();
                if (id != 33)
                    return false;
                // The byte written after the id is read here but no branch depends on it; it must
                // still be consumed so the count that follows is read from the right position.
                int version = reader.ReadByte();
                // Read as a signed Int32. A count of zero or below skips the loop and returns true
                // without changing the table. A count larger than the stream holds ends in an
                // end-of-stream exception, which is caught below and returned as false.
                int nbit = reader.ReadInt32();
                for (int i = 0; i < nbit; i++)
                {
                    // Each entry carries its own id so the right TkBitola subtype can be created
                    // before its data is read. A null from the factory means an id this reader
                    // cannot build, and the rest of the stream cannot be located, so reading
                    // stops.
                    int idBit = reader.ReadInt32();
                    // The factory call and the entry's ReadFromFile must agree with what that
                    // type's GetLoadSaveID and SaveToFile wrote. A mismatch shifts every later
                    // read in the stream.
                    TkBitola b = LoadSaveWeldeTia.CreateTkBitola(idBit);
                    if (b == null)
                        return false;
                    // A false from the entry stops the load at once. Entries read before it stay
                    // in the table, and so does everything that was there before the load.
                    if (!b.ReadFromFile(reader))
                        return false;
                    // Add recomputes the key from the loaded name with the current CaseSensitive
                    // setting, so keys are never taken from the file.
                    Add(b);
                }
                // Returned once nbit entries have been read. Any bytes after them are left unread
                // in the stream for the caller.
                return true;
            }
            catch
            {
                // Covers end of stream, I/O errors and any exception thrown from an entry's
                // ReadFromFile or from Add, such as a loaded profile with a null name. The partial
                // merge is not undone.
                return false;
            }
        }
    }   // End Class
}	// End Namespace
