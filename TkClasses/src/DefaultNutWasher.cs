/*
 * Holds default name, profile, material, class and quantity for making a nut or a washer, with one
 * shared static instance per kind. Link stores the dialog controls and fills the profile combo
 * with only the nut or only the washer profiles of the current model. ShowValues then copies the
 * fields into those controls and UpdateValues reads them back, so Link must come first. The
 * Profile and Material getters resolve the stored names against the current model's tables and
 * fall back when a name does not match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeldeTia;
using DorviNia;

namespace TkClasses
{
    public class DefaultNutWasher //default para fazer nut e washer em bolt
    {
        /// <summary>
        /// These static instances are mutable, so values written through UpdateValues stay for
        /// later users in the same process.
        /// </summary>
        public static DefaultNutWasher DefaultNut = new DefaultNutWasher() { tipo = TipoEnum.Nut, Nome = "Nut" };
        public static DefaultNutWasher DefaultWasher = new DefaultNutWasher() { tipo = TipoEnum.Washer, Nome = "Washer" };
        /// <summary>
        /// tipo is set only by the initializers above. A plain new DefaultNutWasher() keeps the
        /// default enum value, Nut.
        /// </summary>
        enum TipoEnum { Nut, Washer };
        TipoEnum tipo;
        public string Nome = "Nut&Washer";
        public string ProfileName = null;
        public string MaterialName = "A36";
        public string Class = "99";
        public int Quant = 1;

        TextBox tbNome;
        ComboBox cbProfile;
        TextBoxMaterial tbMaterial;
        TextBoxClasse tbClasse;
        TextBox tbQuant;

        /// <summary>
        /// Only the control references are stored; the combo is filled here, but its selection is
        /// set later in ShowValues.
        /// </summary>
        public void Link(ref TextBox tbNome, ref ComboBox cbProfile, ref TextBoxMaterial tbMaterial, ref TextBoxClasse tbClasse, ref TextBox tbQuant)
        {
            this.tbNome = tbNome;
            this.cbProfile = cbProfile;
            this.tbMaterial = tbMaterial;
            this.tbClasse = tbClasse;
            this.tbQuant = tbQuant;

            FindListNutsWashers(out TkBitolaPorca[] listPorcas, out TkBitolaArruela[] listArruelas);

            if (tipo == TipoEnum.Nut)
            {
                TkBitola[] t = listPorcas;
                SetComboProfile(t);
            }
            else
            {
                TkBitola[] t = listArruelas;
                SetComboProfile(t);
            }
        }

        /// <summary>
        /// One pass over the whole profile list, split by runtime type. Profiles that are neither
        /// TkBitolaPorca nor TkBitolaArruela are ignored.
        /// </summary>
        void FindListNutsWashers(out TkBitolaPorca[] listPorcas, out TkBitolaArruela[] listArruelas)
        {
            List<TkBitolaPorca> lPorcas = new List<TkBitolaPorca>();
            List<TkBitolaArruela> lArruelas = new List<TkBitolaArruela>();

            List<TkBitola> lPerfis = TkModel.Current.Tabelas.TabelaPerfis.ListaPerfis;
            foreach (TkBitola tkb in lPerfis)
            {
                if (tkb is TkBitolaPorca porca) lPorcas.Add(porca);
                else
                {
                    if (tkb is TkBitolaArruela arruela) lArruelas.Add(arruela);
                }
            }
            listPorcas = lPorcas.ToArray();
            listArruelas = lArruelas.ToArray();
        }

        public TkBitola Profile
        {
            get
            {
                // The named profile is used only if it has the right subtype for this instance.
                // Otherwise the first nut (or washer) in the table is returned, or, if the table
                // has none, a default is created and added to it. ProfileName is never updated
                // here, so with an unmatched name each get repeats the scan.
                TkBitola perfil = TkModel.Current.Tabelas.FindBitola(ProfileName);
                if (tipo == TipoEnum.Nut)
                {
                    if (perfil is TkBitolaPorca) return perfil;
                    else
                    {
                        FindListNutsWashers(out TkBitolaPorca[] listPorcas, out TkBitolaArruela[] listArruelas);
                        if (listPorcas.Length > 0) return listPorcas[0];
                        else //upss...Na tem porca na tabela de bitolas!
                        {
                            // Added to the model's profile table, so the next get finds it in the
                            // list scan instead of creating another.
                            TkBitolaPorca porcaDef = new TkBitolaPorca("NUT-1/2''", 22.23, 12.7, 11.11);
                            TkModel.Current.Tabelas.TabelaPerfis.Add(porcaDef);
                            return porcaDef;
                        }
                    }
                }
                else
                {
                    if (perfil is TkBitolaArruela) return perfil;
                    else
                    {
                        FindListNutsWashers(out TkBitolaPorca[] listPorcas, out TkBitolaArruela[] listArruelas);
                        if (listArruelas.Length > 0) return listArruelas[0];
                        else //upss...Na tem arruela na tabela de bitolas!
                        {
                            TkBitolaArruela arruelaDef = new TkBitolaArruela("Washer-1/2''", 25.04, 12.7, 4.76);
                            TkModel.Current.Tabelas.TabelaPerfis.Add(arruelaDef);
                            return arruelaDef;
                        }
                    }
                }
            }

            set
            {
                // Stores only the name; the getter resolves it again each time.
                ProfileName = value.Bitola;
            }
        }

        public TkMaterial Material
        {
            get
            {
                // An unknown name yields TkMaterial.MatDefault(), while MaterialName itself stays
                // unchanged.
                TkMaterial mat = TkModel.Current.Tabelas.TabelaMateriais.FindMaterial(MaterialName);
                if (mat != null) return mat;
                else return TkMaterial.MatDefault();
            }

            set
            {
                MaterialName = value.Material;
            }
        }

        void SetComboProfile(TkBitola[] listBitolas)
        {
            // Lists profile names only; the item strings are later matched against ProfileName.
            cbProfile.Items.Clear();
            foreach (TkBitola tkb in listBitolas) cbProfile.Items.Add(tkb.Bitola);
        }

        /// <summary>
        /// The match is made against the ProfileName field; with no match the first item is chosen,
        /// if the combo has any.
        /// </summary>
        void SetComboProfile(string profileName)
        {
            for (int i = 0; i < cbProfile.Items.Count; i++)
            {
                // Exact string comparison on the displayed names, so case or spacing differences
                // fall through to index 0.
                if (cbProfile.Items[i].ToString() == ProfileName)
                {
                    cbProfile.SelectedIndex = i;
                    return;
                }
            }
            if (cbProfile.Items.Count > 0) cbProfile.SelectedIndex = 0;
        }

        /// <summary>
        /// All five control fields must have been set by Link, or these assignments dereference
        /// null.
        /// </summary>
        public void ShowValues()
        {
            tbNome.Text = Nome;
            SetComboProfile(ProfileName);
            tbMaterial.Text = MaterialName;
            tbClasse.Text = Class;
            TsDlg.SetTextBox(ref tbQuant, Quant);
        }

        public void UpdateValues()
        {
            Nome = tbNome.Text;
            // Takes whatever the combo displays, so the stored name always matches an item shown
            // by the last SetComboProfile.
            ProfileName = cbProfile.Text;
            MaterialName = tbMaterial.Text;
            Class = tbClasse.Text;
            Quant = TsDlg.GetTextBox(tbQuant, 1);

        }
    }
}
