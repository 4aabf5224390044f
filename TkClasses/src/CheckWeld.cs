/*
 * Checks the welds of the selected parts against the settings for each weld type and shows the
 * welds that fail in an error form. CheckWeldsOfAllSelectedParts gets the welds and passes each
 * one to FindErros. FindErros builds a throwaway CheckWeld whose constructor finds the secondary
 * part by ID; Check then runs the same rules on the above and below sides and adds a thickness
 * test. Error codes are collected without duplicates, and DescrErro turns them into message text.
 * ContextMenuSoldas builds a weld context menu whose Edit item opens the weld form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using TkWelds;
using DorviNia;

namespace TkClasses
{
    public class CheckWeld
    {
        TkSolda solda;
        /// <summary>
        /// Error codes a weld check can produce; DescrErro gives the user-facing text for each.
        /// </summary>
        public enum ErrosEnum
        {
            FaltaAngulo,
            CheckAngulo,
            FaltaFileteNoPrefixo,
            FaltaPP_PT,
            RetirarPP_PT,
            FaltaTamanho,
            SizeMtoPequeno,
            SizeMtoGrande,
            TamanhoMenorEspessura
        };

        public static void CheckWeldsOfAllSelectedParts(devDept.Eyeshot.Model vp)
        {   // achar as soldas (as primárias)

            TkSolda[] prisAllWelds = Welding.GetSoldasOfSelectedParts(vp); // Soldas das peças selecionadas

            // With no welds found, the user is asked to select parts and nothing else runs.
            if (prisAllWelds.Length == 0)
            {
                TsShowDialog.Message("You have to select the parts to be checked before calling this command", "Attention");
                return;
            }
            
            List<TkSolda> lista = new List<TkSolda>();

            foreach (TkSolda tks in prisAllWelds)
            {// analiza os dados sobre cada solda

                // Only welds with at least one error are kept; the form receives the welds, not
                // their error codes.
                if (FindErros(tks, out CheckWeld.ErrosEnum[] erros)) // Encontra erros na solda tks
                    lista.Add(tks);
            }
            if (lista.Count > 0) 
            {   // Apresenta erros
                FrmWeldErrors frm = new FrmWeldErrors(lista.ToArray(), vp);
                frm.Show();
            } 
            else
                TsShowDialog.Message("Nenhum erro encontrado.", null);
            
        }

        /// <summary>
        /// Runs a full check on one weld through a new CheckWeld instance; returns true when any
        /// code was found, with Erros an empty array rather than null when none were.
        /// </summary>
        public static bool FindErros(TkSolda solda, out CheckWeld.ErrosEnum[] Erros)
        {
            CheckWeld checar = new CheckWeld(solda);
            checar.Check();
            Erros = checar.listErros.ToArray();
            return Erros.Length != 0; 
        }

      


        /// <summary>
        /// A value outside the declared codes falls through to the default text.
        /// </summary>
        public static string DescrErro(ErrosEnum erro)
        {
            switch (erro)
            {
                case ErrosEnum.FaltaAngulo:
                    return "The weld angle is missing";
                case ErrosEnum.CheckAngulo:
                    return "Confirm the angle value";
                case ErrosEnum.FaltaFileteNoPrefixo:
                    return "Prefix field hast to have a value";
                case ErrosEnum.FaltaPP_PT:
                    return "PP or PT text was expected at the reference text";
                case ErrosEnum.RetirarPP_PT:
                    return "Reference text contains 'PP' or 'PT'"; // Não tem este erro
                case ErrosEnum.FaltaTamanho:
                    return "The weld size is missing";
                case ErrosEnum.SizeMtoPequeno:
                    return "the weld size is smaler than the minimum value";
                case ErrosEnum.SizeMtoGrande:
                    return "The weld size is greater than the maximum value";
                case ErrosEnum.TamanhoMenorEspessura:
                    return "Fillet size is smaler than the plate thickness";
                default:
                    return "Erro desconhecido";
            }
        }
        /// <summary>
        /// Codes found for this weld, in detection order, each at most once (see AddErro).
        /// </summary>
        List<ErrosEnum> listErros = new List<ErrosEnum>();


        /// <summary>
        /// Stays null when the stored ID is not found or is not a TkPeca, which turns off the
        /// thickness rule in Check.
        /// </summary>
        TkPeca SecondaryPart = null;

        /// <summary>
        /// Only FindErros creates instances, and it calls Check right after construction.
        /// </summary>
        private CheckWeld(TkSolda solda)
        {
            this.solda = solda;
            FindSecondaryPart();
        }

        private void FindSecondaryPart()
        {   // executado no construtor
            if (TkModel.Current.TkObjects.FindID(solda.WeldSecnPart) is TkObject obj)
                if (obj is TkPeca peca)
                    SecondaryPart = peca;
        }

        private void Check()
        {
            // Index 0 is the above side and index 1 the below side; the four arrays are read in
            // parallel.
            WeldTypes.WeldTypeEnum[] weldTypes = new WeldTypes.WeldTypeEnum[] { solda.Above.Type, solda.Below.Type };
            double[] angulos = new double[] { solda.Above.Angle, solda.Below.Angle };
            double[] tamanhos = new double[] { solda.Above.Size, solda.Below.Size };
            string[] prefixos = new string[] { solda.Above.PrefixLine, solda.Below.PrefixLine };
            // Both sides go through the same rules, and since AddErro drops repeats, an error
            // found on both sides is listed once, without its side.
            for (int junta = 0; junta < 2; junta++)
            {
                VerificaErros(weldTypes[junta], angulos[junta], tamanhos[junta], prefixos[junta]);
            }

            // The combined size of both sides must reach the plate thickness minus 0.5; e.g.
            // thickness 8 with sizes 4 and 3 gives 7 < 7.5, so TamanhoMenorEspessura is added,
            // while 4 and 4 give 8 and pass.
            if (IsSecndPartPlate(out double espessura))
            {// garganta efetiva 0.92 * a + a1 - massuda = 0.5
                if (solda.Above.Size + solda.Below.Size < espessura - 0.5 ) AddErro(ErrosEnum.TamanhoMenorEspessura);
            }
        }

        /// <summary>
        /// True only when GetEsp yields a thickness and an edge of the secondary part's mesh has
        /// its midpoint within 0.1 of the first welded line's midpoint, meaning the weld lies on a
        /// plate edge.
        /// </summary>
        private bool IsSecndPartPlate(out double espessura)
        {
            if (SecondaryPart != null && GetEsp(out espessura ))
            {
                Mesh secMesh = SecondaryPart.GetMesh(true, false);
                LineCollection linhasDaSolda = WeldMesh.GetWeldedLines(solda);
                // An empty welded-line collection or a missing mesh skips the edge test and
                // returns false.
                if (secMesh != null && linhasDaSolda.Count > 0)
                {
                    MeshData md = new MeshData(secMesh);
                    LineCollection arestasSecunda = md.Edges;      
                    foreach (Line aresta in arestasSecunda)
                    {   // embora praticamente impossível, teríamos que verificar outras linhas de soldas
                        if (aresta.MidPoint.DistanceTo(linhasDaSolda[0].MidPoint) < 0.1 )
                            return true;
                    }
                }
            }
            // Also resets any thickness GetEsp set when no edge matched.
            espessura = 0;
            return false;
        }

        private void AddErro(ErrosEnum erro)
        {
            if (!listErros.Contains(erro)) listErros.Add(erro);
        }

        /// <summary>
        /// Checks one side against the setting for its weld type; a type with no entry in
        /// WeldTypeSettingList produces no errors.
        /// </summary>
        private void VerificaErros(WeldTypes.WeldTypeEnum tipo, double angle, double size,  string prefix)
        {
            WeldTypeSetting ws = FindWeldSetting(tipo);
            if (ws != null)
            {
                // A zero angle counts as missing only when MinAngle is positive; e.g. MinAngle 30
                // with angle 0 gives FaltaAngulo, range 0–60 with angle 0 passes, and angle 70
                // gives CheckAngulo.
                if (angle == 0 && ws.MinAngle > 0 )  AddErro(ErrosEnum.FaltaAngulo);                
                else if (angle < ws.MinAngle || angle > ws.MaxAngle) AddErro(ErrosEnum.CheckAngulo);

                // Both limits are inclusive: a size equal to MinSize or MaxSize passes.
                if(size < ws.MinSize)  AddErro(ErrosEnum.SizeMtoPequeno);
                if(size > ws.MaxSize) AddErro(ErrosEnum.SizeMtoGrande); 

                if (ws.MustHavePrefix && prefix == "")  AddErro(ErrosEnum.FaltaFileteNoPrefixo);

                // Tests the weld's single ReferenceText, so both sides check the same text.
                if (!VerifyRefText(ws)) AddErro(ErrosEnum.FaltaPP_PT);
            }
        }


        /// <summary>
        /// Linear search returning the first setting with a matching type, or null when none
        /// matches.
        /// </summary>
        internal static WeldTypeSetting FindWeldSetting(WeldTypes.WeldTypeEnum tp)
        {
            foreach (WeldTypeSetting setting in WeldTypeSetting.WeldTypeSettingList)
            {
                if (setting.WeldType == tp) return setting;
            }
            return null;
        }

        /// <summary>
        /// A null list means the type needs no reference text; otherwise any one listed substring
        /// present in ReferenceText passes, so an empty list fails.
        /// </summary>
        private bool VerifyRefText(WeldTypeSetting setting)
        {
            if (setting.RefTextContains == null) return true;

            foreach (string pp_or_pt in setting.RefTextContains)
            {
                if (solda.ReferenceText.Contains(pp_or_pt)) return true;
            }
            return false;
        }

      
        /// <summary>
        /// Contour plates use Espessura; bars count only with a flat-bar section, taking the
        /// smaller of Alt and Larg (Alt 50, Larg 6 gives 6); every other part returns false with 0.
        /// </summary>
        private bool GetEsp(out double  esp)
        {
            if (SecondaryPart is TkContourPlate)
            {
                esp = ((TkContourPlate)SecondaryPart).Espessura; 
                return true;
            }
            else if (SecondaryPart is TkBarraViga)
            {
                WeldeTia.TkBitola tkBitola = ((TkBarraViga)SecondaryPart).TkBitola;
                if (tkBitola != null && tkBitola is WeldeTia.TkBitolaBarraChata)
                {
                    esp = Math.Min(((WeldeTia.TkBitolaBarraChata)tkBitola).Alt, ((WeldeTia.TkBitolaBarraChata)tkBitola).Larg);
                    return true;
                }
               

            }
            esp = 0;
            return false;
        }
    }


    /// <summary>
    /// Each menu gets its own instance holding the weld and viewport that the Edit handler needs.
    /// </summary>
    internal class ContextMenuSoldas
    {
        TkSolda solda;
        TkViewPortBase vp;
        private ContextMenuSoldas(TkSolda solda, TkViewPortBase vp)
        {
            this.solda =solda; 
            this.vp = vp;
        }

        internal static System.Windows.Forms.ContextMenuStrip CriaMenu(TkSolda tks, TkViewPortBase vport)
        {
            ContextMenuSoldas cm = new ContextMenuSoldas(tks, vport);

            System.Windows.Forms.ContextMenuStrip ctxMenu = new System.Windows.Forms.ContextMenuStrip();

            System.Windows.Forms.ToolStripMenuItem mnuEdit = new System.Windows.Forms.ToolStripMenuItem("Edit");
            mnuEdit.Click += cm.MnuEdit_Click;
            ctxMenu.Items.Add(mnuEdit);


            return ctxMenu;
        }

        private void MnuEdit_Click(object sender, System.EventArgs e)
        {   // Entrar em solda

            FrmWeld frmWeld = new FrmWeld(vp ,solda);
            frmWeld.Show();
        }
    }
}
