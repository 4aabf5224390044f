/*
 * Filters model objects by text criteria and keeps named filters for reuse. TkFiltro2 holds an
 * ordered list of TkFiltroItem criteria that an object must all pass, plus a static list of saved
 * filters looked up by name. It can select the passing objects in a viewport or return them as a
 * list. Each TkFiltroItem reads one property of the object as a string and compares it with tokens
 * parsed from its dados text. Both classes write and read themselves with a type id and a version
 * byte, and the filter writes its items in order after a count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using devDept.Eyeshot;

namespace TkClasses
{
    /// <summary>
    /// Ordered set of criteria combined with AND, plus the name used when the filter is kept in the
    /// saved list.
    /// </summary>
    public class TkFiltro2 : DorviNia.ITsLoadSave_R1
    {
        public List<TkFiltroItem> Filtros;
        public string nome;
        /// <summary>
        /// Saved filters shared by the whole program and looked up by nome. The list stays null
        /// until the first SaveInListFiltros call.
        /// </summary>
        public static List<TkFiltro2> listFiltrosSalvos { get; set; }=null;

        public TkFiltro2()
        {
            Filtros = new List<TkFiltroItem>();
            nome = "";

        }
        /// <summary>
        /// Copies each item through TkFiltroItem.GetCopy; the copy starts with an empty name.
        /// </summary>
        public TkFiltro2 GetCopy()
        {
            TkFiltro2 newFiltro = new TkFiltro2();
            foreach (TkFiltroItem filtroItem in Filtros)
                newFiltro.Filtros.Add(filtroItem.GetCopy());
            return newFiltro;
        }

        /// <summary>
        /// Opens the filter form without blocking, passing the viewport's own view filter rather
        /// than this instance.
        /// </summary>
        public void ShowFiltro(TkViewPort vp)
        {

            FrmTkFiltro2 frm = new FrmTkFiltro2(vp, vp.View.Filtro, true);
            frm.Show();
        }

        /// <summary>
        /// Linear search by exact name that returns the first match. It returns null when there is
        /// no match, including when nothing has been saved yet.
        /// </summary>
        public TkFiltro2 FindFiltro(string nomeFiltro)
        {
            if (listFiltrosSalvos == null)
                return null;
            foreach (TkFiltro2 fil in listFiltrosSalvos)
            {
                if (fil.nome == nomeFiltro)
                    return fil;
            }

            return null;
        }
        /// <summary>
        /// Replaces any saved filter with the same name by a snapshot of the current items. Items
        /// are rebuilt through the constructor, so later edits to this filter do not change the
        /// saved one, and the tokens are parsed again from dados.
        /// </summary>
        public void SaveInListFiltros(string nomeFiltro)
        {
            TkFiltro2 oldFil = FindFiltro(nomeFiltro);
            if (oldFil != null)
                listFiltrosSalvos.Remove(oldFil);
            if (listFiltrosSalvos == null)
                listFiltrosSalvos = new List<TkFiltro2>();
            TkFiltro2 newFil = new TkFiltro2();
            newFil.nome = nomeFiltro;
            foreach (TkFiltroItem fil in Filtros)
            {
                TkFiltroItem newfilItem = new TkFiltroItem(fil.check, fil.tipo, fil.criterio, fil.dados);
                newFil.Filtros.Add(newfilItem);
            }
            listFiltrosSalvos.Add(newFil);
        }

        /// <summary>
        /// Replaces the current items with copies of the saved filter's items; an unknown name
        /// leaves them untouched.
        /// </summary>
        public void LoadInListFiltros(string nomeFiltro)
        {
            TkFiltro2 selFil = FindFiltro(nomeFiltro);
            if (selFil != null)
            {
                Filtros.Clear();
                foreach (TkFiltroItem fil in selFil.Filtros)
                {
                    TkFiltroItem newfilItem = new TkFiltroItem(fil.check, fil.tipo, fil.criterio, fil.dados);
                    Filtros.Add(newfilItem);
                }
            }
        }

        /// <summary>
        /// Grids always pass. Other objects are tested against the items in order, and the loop
        /// stops at the first item that fails. An empty item list passes everything.
        /// </summary>
        public bool Show(TkObject tk)
        {
            if ( tk is TkGrid)
                return true;
            bool nao_filtrado=true;
            int i = 0;
            while(i<Filtros.Count & nao_filtrado)
            {
                nao_filtrado = Filtros[i].IsOK(tk);
                i++;
            }
            return nao_filtrado;
        }
        /// <summary>
        /// Clears the selection, then selects every passing object except grids, which Show lets
        /// through but which are never selected. A progress bar is started only for more than 2000
        /// objects.
        /// </summary>
        public void SelecionaFiltrados(List<TkObject> list , TkViewPort vp)
        {
            if (list.Count > 2000)
                DorviNia.TkProgressBar.Start(TkLanguages.cLanguage.GetString("FiltroSelecting",95,@"C:\Users\dev\Source\TkClasses12\TkClasses12\TkFiltro2.cs"), false);
            vp.Entities.ClearSelection();
            foreach (TkObject tkObj in list)
            {
                if (Show(tkObj))
                {
                   
                    bool bl = (tkObj is TkGrid);
                    if(!bl)
                      vp.SelectTkObject(tkObj, true);
                }
            }
            DorviNia.TkProgressBar.Close();
            vp.Invalidate();
        }
        /// <summary>
        /// Returns the passing objects in input order; grids are included because Show always
        /// accepts them.
        /// </summary>
        public List<TkObject> GetListFiltrados(List<TkObject> list)
        {
            if (list.Count > 2000)
                DorviNia.TkProgressBar.Start(TkLanguages.cLanguage.GetString("Filtrando",112,@"C:\Users\dev\Source\TkClasses12\TkClasses12\TkFiltro2.cs"), false);
            List<TkObject> listFil = new List<TkObject>();
            foreach (TkObject tkObj in list)
            {
                if (Show(tkObj))
                {
                    listFil.Add(tkObj);
                }
            }
            DorviNia.TkProgressBar.Close();
            return listFil;
        }
        #region writeEread

        /// <summary>
        /// Type id 29; SaveToFile writes it first and ReadFromFile checks it.
        /// </summary>
        public int GetLoadSaveID()
        {
            return 29;
        }
        /// <summary>
        /// Layout: id 29, version byte 0, nome, item count, then each item. Returns false as soon
        /// as one item fails to save.
        /// </summary>
        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(this.GetLoadSaveID());
                writer.Write((byte)0);
                writer.Write(nome);
                writer.Write(Filtros.Count);
                foreach (TkFiltroItem filtroItem in Filtros)
                {
                    if(!filtroItem.SaveToFile(writer))
                        return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the fields in the same order as SaveToFile, and the version byte is read to keep
        /// the stream position in step. Filtros is replaced by a new list. If an item fails to
        /// read, the method returns false and keeps the items read so far.
        /// </summary>
        public bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                int id = reader.ReadInt32();
                if (id != GetLoadSaveID())
                    return false;
                int versao = reader.ReadByte();
                nome = reader.ReadString();
                int num = reader.ReadInt32();
                Filtros = new List<TkFiltroItem>();
                for (int i = 0; i < num; i++)
                {
                    TkFiltroItem filtroItem = new TkFiltroItem();
                    if (filtroItem.ReadFromFile(reader) == false)
                        return false;
                    Filtros.Add(filtroItem);
                   
                }
                return true;

            }
            catch
            {
                return false;
            }
        }
        #endregion

    }
    /// <summary>
    /// One criterion: which property to read (tipo), how to compare it (criterio), the values to
    /// compare with (dados, split into listDados) and whether the criterion is active (check).
    /// </summary>
    public class TkFiltroItem : DorviNia.ITsLoadSave_R1
    {
        public enum eTipoCriterio 
        {
            igual,
            nao_igual, 
            contem ,
            nao_contem , 
            inicia_com,
            nao_inicia_com
        };
        public enum eTipoItem 
        {
            nome , 
            material , 
            bitola, 
            classe , 
            fase , 
            modulo, 
            id , 
            prefixo ,
            teklaId , 
            marcaPeca,
            marcaConjunto,
        };
        /// <summary>
        /// Parses dados into listDados at once, so IsOK can use the tokens straight away.
        /// </summary>
        public TkFiltroItem(bool check,eTipoItem tipo, eTipoCriterio criterio, string dados)
        {
            this.tipo = tipo;
            this.criterio = criterio;
            this.dados = dados;
            this.check = check;
            listDados = GetListaDados(dados);
        }
        public TkFiltroItem()
        {
        }
        /// <summary>
        /// listDados gets its own new list, so changing one item's tokens does not affect the other
        /// item.
        /// </summary>
        public TkFiltroItem GetCopy()
        {
            TkFiltroItem newFiltro = new TkFiltroItem();
            newFiltro.tipo = this.tipo;
            newFiltro.criterio = this.criterio;
            newFiltro.dados = this.dados ;
            newFiltro.check = this.check;
            newFiltro.listDados = new List<string>();
            foreach (string dado in listDados)
                newFiltro.listDados.Add(dado);
            return newFiltro;
        }
        /// <summary>
        /// Splits the text into the tokens used by the comparisons. After LimpaInicio trims the
        /// front, a token starting with a double quote is read with GetTokenAspas and any other
        /// token with GetToken. This repeats while ExisteToken finds more.
        /// </summary>
        public static List<string> GetListaDados(string dadosStr)
        {

            string dadosString = dadosStr;
            List<string> listStr = new List<string>();
            while (DorviNia.StringUtil.ExisteToken(dadosString))
            {
                dadosString = DorviNia.StringUtil.LimpaInicio(dadosString);
                if (dadosString[0] == '"')
                    listStr.Add(DorviNia.StringUtil.GetTokenAspas(ref dadosString));
                else
                    listStr.Add(DorviNia.StringUtil.GetToken(ref dadosString));
            }
            return listStr;
        }

        /// <summary>
        /// Reads the property chosen by tipoFiltro as text, or returns null when the object lacks
        /// it. Bitola exists only for bars, contour plates (letras plus thickness) and bolt groups
        /// (diameter). Part marks exist only for TkPeca, and assembly marks for a TkPeca with an
        /// assembly or for a TkAssembly. The prefix comes from PartNumber for parts and from
        /// Prefixo otherwise.
        /// </summary>
        public static string StringFiltro(TkObject tk,TkFiltroItem.eTipoItem tipoFiltro)
        {
            string ret = null;
            switch (tipoFiltro)
            {
                case TkFiltroItem.eTipoItem.bitola:
                    if (tk is TkBarra)
                    {
                        TkBarra tkBarra = tk as TkBarra;
                        ret = tkBarra.Bitola;
                    }
                    else if (tk is TkContourPlate)
                    {
                        TkContourPlate tkChapa = tk as TkContourPlate;
                        ret = tkChapa.Bitola;
                    }
                    else if (tk is TkBoltGroup)
                    {
                        TkBoltGroup tkParafuso = tk as TkBoltGroup;
                        ret = tkParafuso.Diam.ToString();
                    }
                    break;
                case TkFiltroItem.eTipoItem.classe:
                    ret = tk.Classe.ToString();
                    break;
                case TkFiltroItem.eTipoItem.fase:
                     ret = tk.Fase.ToString();
                    break;
                case TkFiltroItem.eTipoItem.material:
                    ret = tk.Material.MaterialName;
                    break;
                case TkFiltroItem.eTipoItem.nome:
                    ret = tk.Nome;
                    break;
                case TkFiltroItem.eTipoItem.modulo:
                    ret = tk.Identificador.TsMod.ToString();
                    break;
                case TkFiltroItem.eTipoItem.id:
                    ret = tk.Identificador.ID.ToString();
                    break;
                case TkFiltroItem.eTipoItem.prefixo:
                    if (tk is TkPeca)
                    {
                        TkPeca tkPeca = tk as TkPeca;
                        ret = tkPeca.PartNumber.Prefix;
                    }
                    else
                        ret = tk.Prefixo;
                    break;
                case TkFiltroItem.eTipoItem.teklaId:
                    ret = tk.Identificador.TeklaID.ToString();
                    break;
                case TkFiltroItem.eTipoItem.marcaPeca :
                    if (tk is TkPeca)
                    {
                        TkPeca tk2 = tk as TkPeca;
                        ret = tk2.Mark;
                    }
                    break;
                case TkFiltroItem.eTipoItem.marcaConjunto:
                    if (tk is TkPeca)
                    {
                        TkPeca tk2 = tk as TkPeca;
                        TkAssembly tkAssembly = tk2.Assembly.GetAssembly();
                        if (tkAssembly != null)
                            ret = tkAssembly.Mark;
                    }
                    else if( tk is TkAssembly )
                    {
                        TkAssembly tkAssembly = tk as TkAssembly;
                        if (tkAssembly != null)
                            ret = tkAssembly.Mark;
                    }
                    break;
                    
            }
            return ret;

        }
        /// <summary>
        /// An unchecked item passes everything, and a null property string fails every criterion,
        /// including the negated ones. Otherwise the positive criteria pass when any token matches,
        /// and the negated ones pass only when none does. With no tokens, positive criteria fail
        /// and negated ones pass. Example: with tokens PL10 and PL12 and a plate whose Bitola is
        /// PL12, igual passes and nao_igual fails; with the token PL, inicia_com passes.
        /// </summary>
        public bool IsOK(TkObject tkObj)
        {
            if (check == false)
                return true;
            string stri = StringFiltro(tkObj, tipo);
            if (stri != null)
            {
                switch (criterio)
                {
                    case TkFiltroItem.eTipoCriterio.igual :
                        foreach (string st in listDados)
                        {
                            if (st == stri)
                                return true;
                        }
                        return false;
                    case TkFiltroItem.eTipoCriterio.nao_igual:
                        foreach (string st in listDados)
                        {
                            if (st == stri)
                                return false;
                        }
                        return true;
                    case TkFiltroItem.eTipoCriterio.contem:
                        foreach (string st in listDados)
                        {
                            if (stri.Contains(st))
                                return true;
                        }
                        return false;
                    case TkFiltroItem.eTipoCriterio.nao_contem:
                        foreach (string st in listDados)
                        {
                            if (stri.Contains(st))
                                return false;
                        }
                        return true;
                    case TkFiltroItem.eTipoCriterio.inicia_com :
                        foreach (string st in listDados)
                        {
                            // IndexOf returning 0 means the token is a prefix of the value.
                            if (stri.IndexOf(st) == 0)
                                return true;
                        }
                        return false;
                    case TkFiltroItem.eTipoCriterio.nao_inicia_com :
                        foreach (string st in listDados)
                        {
                            if(stri.IndexOf(st) == 0)
                                return false;
                        }
                        return true;
                    default:
                        break;
                }
            }
            return false;
        }

        #region writeEread
        /// <summary>
        /// listDados is derived from dados and is rebuilt only by the constructor and ReadFromFile,
        /// so assigning dados directly leaves the old tokens in use.
        /// </summary>
        public eTipoItem tipo;
        public eTipoCriterio criterio;
        public string dados;
        protected List<string> listDados;
        public bool check;

        public int GetLoadSaveID()
        {
            return 30;
        }
        /// <summary>
        /// Layout: id 30, version byte 0, tipo and criterio as bytes, dados, then check. listDados
        /// is not stored and is rebuilt on read.
        /// </summary>
        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(this.GetLoadSaveID());
                writer.Write((byte)0);
                writer.Write((byte)this.tipo);
                writer.Write((byte)this.criterio);
                writer.Write(dados);
                writer.Write(check);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the fields in the same order as SaveToFile and parses dados into listDados again
        /// before reading check.
        /// </summary>
        public bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                int id = reader.ReadInt32();
                if (id != GetLoadSaveID())
                    return false;
                int versao = reader.ReadByte();
                tipo = (eTipoItem)reader.ReadByte();
                criterio = (eTipoCriterio)reader.ReadByte();
                dados = reader.ReadString();
                listDados = GetListaDados(dados);
                check = reader.ReadBoolean();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

    }

}
