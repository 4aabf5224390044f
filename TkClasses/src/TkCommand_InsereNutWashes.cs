/*
 * Inserts stacks of washers and nuts as short bars along a direction picked by the user. A left
 * click takes the default nut and washer profiles and counts, then asks for a line. A right click
 * opens a settings form instead. The line's first point is where the stack starts, and its
 * direction is the stacking direction. Washers come first, then nuts, each piece starting where
 * the previous one ended. The command repeats until cancelled, and the bars from all repeats are
 * kept in listVigas for undo.
 */
using System.Collections.Generic;
using WeldeTia;
using TsDraft;

using Eyeshot = devDept.Eyeshot;
using Geom = devDept.Geometry;

using TkWelds;
using TkLanguages;

namespace TkClasses
{
    public class TkCommand_InsereNutWashes : TkCommand, DorviNia.cCommand
    {
        TkBitolaPorca porca = null;
        TkBitolaArruela arr = null;
        int quantPorca = 0;
        int quantArr = 0;
        List<TkBarraViga> listVigas = new List<TkBarraViga>();
        bool UndoRegistered = false;

        TkCommand_InsereNutWashes(TkViewPort vp) : base(vp) {}

        static public void Do(bool rightButton, TkViewPort vp)
        {
            TkBitolaPorca bitPorca;
            int quantBitPorca;
            
            TkBitolaArruela bitArr;
            int quantBitArr;

            if (rightButton)
            {
                FrmNutsWashes fmr = new FrmNutsWashes(vp);
                fmr.Show();
            }
            else
            {
                if (Define(out bitPorca, out quantBitPorca, out bitArr, out quantBitArr))
                {
                    TkCommand_InsereNutWashes c = new TkCommand_InsereNutWashes(vp)
                    {
                        porca = bitPorca,
                        arr = bitArr,
                        quantPorca = quantBitPorca,
                        quantArr = quantBitArr,
                    };
                    c.DoWork();
                }
            }         
        }

        /// <summary>
        /// Always returns true. It copies the profiles and quantities from the current
        /// DefaultNutWasher entries.
        /// </summary>
        static bool Define(out TkBitolaPorca bitPorca, out int quantBitPorca, out TkBitolaArruela bitArr, out int quantBitArr)
        {
            bitPorca = (TkBitolaPorca)DefaultNutWasher.DefaultNut.Profile;

            bitArr = (TkBitolaArruela)DefaultNutWasher.DefaultWasher.Profile;

            quantBitPorca = DefaultNutWasher.DefaultNut.Quant;
            quantBitArr = DefaultNutWasher.DefaultWasher.Quant;

            return true;
        }

        void DoWork()
        {
            AskForLine("Define insert point and direction...");
        }

        protected override void LineDefined(Geom.Point3D p1, Geom.Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;

            TkViewPort vp = (TkViewPort)this.vp;
            p1 = vp.AjustaPonto(p1);
            p2 = vp.AjustaPonto(p2);
            
            // The adjusted view points are turned into model coordinates before the length check
            // and the stacking.
            Geom.Point3D startPt = vp.ViewTo3D(p1);
            Geom.Point3D endPt = vp.ViewTo3D(p2);
            double dist = 1;
            Geom.Vector3D v = new Geom.Vector3D(startPt, endPt);

            // Lines shorter than 1 are rejected because they give no reliable direction. The
            // line's length is otherwise unused: only its start and direction matter.
            if (startPt.DistanceTo(endPt) < dist)
            {
                DorviNia.TsShowDialog.Message("Start and end point are too closed");
                ClearCommands = true;
            }
            else
            {
                TkMaterial material = vp.Model.Tabelas.FindMaterial(TkBarraViga.default_viga.NomeMaterial);
                if (arr != null && quantArr > 0)
                {
                    // Each piece is as long as its own thickness. For example, 2 washers with
                    // EspArr 3 and 1 nut with EspPorca 10 give spans 0–3, 3–6 and 6–16 along v.
                    for (int i = 0; i < quantArr; i++)
                    {
                        endPt = TsGeometry.MovePoint(startPt, v, arr.EspArr);
                        DefaultNutWasher dnw = DefaultNutWasher.DefaultWasher;
                        TkBarraViga bar = new TkBarraViga(dnw.Nome, startPt, endPt, arr, dnw.Material, dnw.Class);
                        bar.InsertAndDraw();
                        startPt = endPt;
                        listVigas.Add(bar);
                    }
                }

                // Nuts start at the point where the last washer ended, or at the line start when
                // there are no washers. A null profile or a zero count skips that kind of piece.
                if (porca != null && quantPorca > 0)
                {
                    for (int i = 0; i < quantPorca; i++)
                    {
                        endPt = TsGeometry.MovePoint(startPt, v, porca.EspPorca);
                        DefaultNutWasher dnw = DefaultNutWasher.DefaultNut;
                        TkBarraViga bar = new TkBarraViga(dnw.Nome, startPt, endPt, porca, dnw.Material, dnw.Class);
                        bar.InsertAndDraw();
                        startPt = endPt;
                        listVigas.Add(bar);
                    }
                }

                // Registered once, with the first stack; listVigas grows across repeats, so undo
                // removes every stack this instance placed.
                if (!UndoRegistered)
                {
                    UndoRegistered = true;
                    DorviNia.UndoManager.AddUndoComm(this);
                }
                vp.ListDoWork.Add(new DelegateDoWork(DoWork));
            }
            
        }

        public void Undo()
        {
            foreach (TkBarraViga bar in listVigas)
                bar.RemoveAndErase();
            vp.Invalidate();
        }

        public void ReDo()
        {
            foreach (TkBarraViga bar in listVigas)
                bar.InsertAndDraw();
            vp.Invalidate();
        }
    }
}
