/*
 * Copies a boolean part or a cut/fit plane onto other parts, moved by a displacement the user
 * draws. The command runs as a chain of prompts queued on the viewport's ListDoWork. DoWork asks
 * for the source, AskForP1P2 asks for a line whose end minus start becomes dx, dy, dz, and
 * AskFotFather asks for the target part. Selecting the target places a moved copy and loops back
 * for another displacement. The source and the last displacement are kept in instance fields
 * between these steps, so one source can be copied many times.
 */
using TsDraft;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;

namespace TkClasses
{
    class TkCommand_CopyBooleanAndFitCutPlanes:TkCommand
    {
        private TkCommand_CopyBooleanAndFitCutPlanes(TkViewPort vp)
            : base(vp)
        {
        }

        internal static void Do(TkViewPort vp)
        {
            TkCommand_CopyBooleanAndFitCutPlanes tkc = new TkCommand_CopyBooleanAndFitCutPlanes(vp);
            tkc.DoWork();
        }


        #region Variáveis locais

        /// <summary>
        /// Displacement from the last line, set in LineDefined and used by TkCopy when a target
        /// part is picked.
        /// </summary>
        private double dx, dy, dz;

        private TkPeca booleanPart = null;
        private Entity boolPartEntity = null;

        /// <summary>
        /// Once booleanPart or planoCorte is set, the next TkPeca selection is treated as the
        /// target instead of the source.
        /// </summary>
        private TkPlanoCorte planoCorte = null;

        /// <summary>
        /// Start of the previous displacement line as it was picked, reused by AskForP1P2 as the
        /// start of the next line.
        /// </summary>
        Point3D firstPoint = null;

        #endregion

        #region Métodos de Comandos

        private void DoWork()
        {
            booleanPart = null;
            boolPartEntity = null;

            this.AskForEntitySelection("Select a boolean part or a Fit/Cut Plane to be copied.");
        }
        
        private void AskFotFather()
        {
            AskForEntitySelection("Pick the part to be cut");
        }
        
        private void AskForP1P2()
        {
            AskForLine("Select start and end point.");

            //Define um ponto inicial para a linha (caso seja dado entrada no prompt)
            if (firstPoint != null)
                vp.SetFirstPoint(firstPoint);

        }

        #endregion

        #region Overrides
        protected override void EntitySelected(devDept.Eyeshot.Entities.Entity ent)
        {
            //Caso o entity possuir TkPeca como entityData
            if (ent.EntityData is TkPeca)
            {
                TkPeca tkPiece = ent.EntityData as TkPeca;
                
                //Caso não possua nenhum booleano ou plano de corte selecionado
                if (booleanPart == null && planoCorte == null)
                {
                    // Only parts flagged as boolean parts are accepted as a source; any other part
                    // just shows a message.
                    if (tkPiece.Status.IsBooleanPart)
                    {
                        booleanPart = tkPiece;
                        boolPartEntity = ent;
                        this.vp.ListDoWork.Add(new DelegateDoWork(AskForP1P2));
                        return;
                    }
                    else
                    {
                        TsShowDialog.Message("Part selected is not a boolean part");
                    }
                    
                }
                //Caso já tenha selecionado algum objeto a ser copiado
                else
                {
                    //Gera uma copia da peça original para processar 
                    TkCopy cp = new TkCopy(1, dx, dy, dz);

                    //Caso seja booleana, adiciona como objeto booleano
                    if (this.booleanPart != null)
                    {
                        // The copy, moved by the stored displacement, is attached to the picked
                        // part as a boolean object.
                        TkObject NewBool = cp.GetCopy(this.booleanPart);
                        tkPiece.AddBoolean(NewBool);
                        tkPiece.Redraw();
                    }
                    else if(this.planoCorte != null)
                    {
                        TkPlanoCorte NewPlanoCorte = (TkPlanoCorte)cp.GetCopy(this.planoCorte);
                        // A copied cut plane can cut any TkPeca, while other plane types are
                        // applied only to a TkBarraViga through CutFitPlanes.
                        if (NewPlanoCorte.Tipo == TkPlanoCorte.eTkTipoPlanoCorte.cutPlane)
                        {
                            tkPiece.CutByPlane(NewPlanoCorte);
                            tkPiece.Redraw();
                        }
                        else
                        {
                            if (tkPiece is TkBarraViga)
                            {
                                TkBarraViga bViga = tkPiece as TkBarraViga;
                                bViga.CutFitPlanes.FitByPlane(NewPlanoCorte);
                                bViga.Redraw(); 
                            }
                            else
                            {
                                TsShowDialog.Message("Fit plane can't be copied to this kind of part");
                            }
                        }
                    }

                    //Pede para escolhar uma linha  
                    vp.ListDoWork.Add(new DelegateDoWork(AskForP1P2));

                    return;
                }
            }
            else if (ent.EntityData is TkPlanoCorte)
            {
                // A plane can be picked at any step and replaces the stored one. If booleanPart is
                // also set, the boolean branch above is still the one that runs.
                planoCorte = ent.EntityData as TkPlanoCorte;
                ent.Selected = true;
                vp.ListDoWork.Add(new DelegateDoWork(AskForP1P2));
                return;
            }
            else
                TsShowDialog.Message("Invalid selection");


        }

        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;

            TkViewPort vp3D = (TkViewPort)vp;

            //Seta as distancias
            firstPoint = p1;
            // In a 3D view both points go through ViewTo3D so the displacement is in model
            // coordinates. For example, (0,0,0) to (100,50,20) gives dx 100, dy 50, dz 20. In
            // other views dz is 0.
            if (vp.Is3D)
            {
                p1 = vp3D.ViewTo3D(p1);
                p2 = vp3D.ViewTo3D(p2);

                dx = p2.X - p1.X;
                dy = p2.Y - p1.Y;
                dz = p2.Z - p1.Z;


            }
            else
            {
                dx = p2.X - p1.X;
                dy = p2.Y - p1.Y;
                dz = 0;

            }
            
            // Queues the prompt for the part that receives the copy.
            this.vp.ListDoWork.Add(new DelegateDoWork(AskFotFather));
        }
        #endregion
    }
}
