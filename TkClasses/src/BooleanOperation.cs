using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TkClasses
{
    public class BooleanOperation
    {

        #region enumerador

        public enum BooleanErrorEnum
        {
            NoError,
            ErrorConvertToSolid,
            ErrorMultipleSolids,
            ErrorResultNull,
            ErrorCreatingMesh,
            ErrorNaoRecorta,
            ErrorRecorteNaoAceito
        }

        #endregion

        #region Campos

        private TkPeca peca;
        private List<int> listBooleanProblems;
        private List<BooleanErrorEnum> listBooleanErrors;
        public BooleanErrorEnum BooleanError = BooleanErrorEnum.NoError;

        #endregion
               
        #region Construtor

        public BooleanOperation(TkPeca peca)
        {
            this.peca = peca;
            this.listBooleanProblems = new List<int>();
            this.listBooleanErrors = new List<BooleanErrorEnum>();
        }

        #endregion

        #region Métodos

        public bool DoBooleanOperation(ref Mesh myMesh, ref int[] booleanCutProblems)
        {
            List<TkObject> boolList = peca.ListBooleans;
            // This is cleared first, so the copy made later from it never holds earlier values,
            // and the returned array holds only this call's failures.
            booleanCutProblems = null;
            if ((!peca.Status.IsBooleanPart) &&
              (boolList != null) && (boolList.Count > 0) &&
                TkObject.DoBooleanOperations)
            {
                //mantém a cor antiga para o caso de operações boolean falhar, desenha com a original.
                System.Drawing.Color oldColor = myMesh.Color;

                //inicia a operação boolean sobre a peça
                Solid mySolid = myMesh.ConvertToSolid();
                
                if (mySolid != null && mySolid.IsValid() )
                {
                    bool modified = false;
                    //subtrai todas as peças para essa peça...

                    foreach (TkObject obj in boolList)
                    {
                        Mesh booleanMesh = obj.GetMesh(true,
                                                       obj.Status.RegenNecessario);
                        // A failed subtraction restores the previous solid; if the solid is null,
                        // every later object is reported as ErrorResultNull.
                        if (mySolid != null) // tem que testar novamente, pois pode ter deixado de ser solido
                        {
                            if (booleanMesh != null && booleanMesh.IsValid())
                            {
                                BooleanErrorEnum subtrResult = SubtractTkPeca(ref mySolid,
                                                  ref modified,
                                                  booleanMesh);
                                if (subtrResult != BooleanErrorEnum.NoError)
                                {
                                    if (mySolid != null)
                                    {
                                        Mesh meshSolidResult;
                                        // On the retry, the cutter is rebuilt against the current
                                        // result mesh before subtracting again. Only a second
                                        // failure is recorded.
                                        ModifyBooleanMesh modMesh = new ModifyBooleanMesh(
                                            meshSolidResult = mySolid.ConvertToMesh(true),
                                            booleanMesh);
                                        booleanMesh = modMesh.NewBooleanMesh(0.1, 0.1);
                                        //tenta mais uma vez utilizando mesh modificado.
                                        subtrResult = SubtractTkPeca(ref mySolid,
                                                  ref modified,
                                                  booleanMesh);
                                        if (subtrResult != BooleanErrorEnum.NoError)
                                        {
                                            listBooleanProblems.Add(obj.Identificador.ID);
                                            listBooleanErrors.Add(subtrResult);
                                        }
                                    }
                                    else
                                    {
                                        listBooleanProblems.Add(obj.Identificador.ID);
                                        listBooleanErrors.Add(BooleanOperation.BooleanErrorEnum.ErrorNaoRecorta);
                                    }
                                }
                            }
                            else
                            {
                                listBooleanProblems.Add(obj.Identificador.ID);
                                listBooleanErrors.Add(BooleanErrorEnum.ErrorCreatingMesh);
                            }
                        }
                        else
                        {
                            listBooleanProblems.Add(obj.Identificador.ID);
                            listBooleanErrors.Add(BooleanErrorEnum.ErrorResultNull);
                        }

                    } //foreach (TkObject obj in boolList)

                    // The mesh is replaced only after at least one accepted cut. A failed cut
                    // restores or keeps the previous solid.
                    if (modified && mySolid != null && mySolid.IsValid())
                    {
                        myMesh = mySolid.ConvertToMesh(true);
                        myMesh.Color = oldColor;
                        myMesh.ColorMethod = colorMethodType.byEntity;
                        // The rebuilt mesh takes the part as its EntityData, so picking it still
                        // leads back to the part.
                        myMesh.EntityData = peca;
                    }

                    if (listBooleanProblems.Count > 0)
                    { 
                        myMesh.Color = Preferencias.FailBooleanColor;
                        List<int> ListBooleanCutProblems = new List<int>();
                        if (booleanCutProblems!=null)
                            ListBooleanCutProblems=booleanCutProblems.ToList();
                        ListBooleanCutProblems.AddRange(this.listBooleanProblems);

                        // Only this instance's problem list is returned. The problem list grows on
                        // each call of this instance, so a second call on the same object reports
                        // earlier failures as well.
                        booleanCutProblems = this.listBooleanProblems.ToArray();
                        return false; // houve erros na operação de corte
                    }
                    else 
                        return true; //sem problemas
                }
                else
                {
                    // mySolid == null
                    BooleanError = BooleanErrorEnum.ErrorConvertToSolid;
                    myMesh.Color = Preferencias.FailBooleanColor;
                    return false;
                }
            }
            else
            {
                return true;
            }
        } //DoBooleanOperation

        /// <summary>
        /// Entre os sólidos resultantes de uma operação boolean faz a seleção do maior...
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private Solid ChooseSolid(Solid[] result)
        {
            if (result == null || result.Length==0) return null;
            if (result.Length == 1)  return result[0];

            double volume = 0;
            int imax = -1;
            for (int i = 0; i < result.Length; i++)
            {
                double tmpVol;
                if (CalcVolume(result[i],out tmpVol))
                {
                    if (tmpVol > volume)
                    { 
                        volume = tmpVol;
                        imax = i;
                    }
                }
            }
            if (imax > -1 && imax < result.Length)
                return result[imax];
            else
                return null;
        }

        /// <summary>
        /// Volume comes from the triangulated solid. Any exception during conversion or the
        /// calculation counts as a failure with zero volume.
        /// </summary>
        private bool CalcVolume(Solid sol,out double volume)
        {
            try
            {
                Mesh msol = sol.ConvertToMesh(true);
                VolumeProperties props = new VolumeProperties(msol.Vertices, msol.Triangles);
                volume = props.Volume;
                return true;
            }
            catch
            {                
                volume = 0;
                return false;
            }
        }

        /// <summary>
        /// Faz a subtração dos sólidos e atualiza o estado do sólido e da propriedade modified.
        /// </summary>
        /// <param name="sol">Sólido original</param>
        /// <param name="modified">Verifica se foi modificado...</param>
        /// <param name="boolMesh">Mesh que será subtraído ao sólido original (sol)</param>
        /// <returns></returns>
        private BooleanErrorEnum SubtractTkPeca(ref Solid sol, ref bool modified, Mesh boolMesh)
        {
            //converte o mesh em sólido para poder fazer a intersecção
            Solid solBoolean = boolMesh.ConvertToSolid();
            if ((solBoolean != null) && (solBoolean.IsValid()))
            {
                //faz a operação boolean sobre o sólido
                Solid[] result = null;
                // An exception from the difference is handled the same way as no result.
                try { result = Solid.Difference<Solid>(sol, solBoolean, 0); }
                catch { result = null; }

                if (result == null)
                {
                    return BooleanErrorEnum.ErrorNaoRecorta; //a operação boolean não retornou resultado
                }
                else
                {
                    //faz uma cópia de segurança do sólido original.
                    Solid newSol = (Solid)sol.Clone();
                    //troca pelo sólido resultante da operação boolean;
                    sol = ChooseSolid(result);   
                    if (sol!=null)
                    {
                        if (ReducaoVolumeIsOk(newSol,sol))
                        {
                            modified = true;
                            return BooleanErrorEnum.NoError;
                        }
                        else
                        {
                            //restaura o sólido original
                            sol = newSol;
                            return BooleanErrorEnum.ErrorRecorteNaoAceito;
                        }
                                              
                    }
                    else
                    {
                        //restaura o sólido original
                        sol = newSol;
                        return BooleanErrorEnum.ErrorResultNull; // resultado de boolean vazio.
                    }
                }
            }
            //sólido da peça boolean é nulo então não faz nada
            return BooleanErrorEnum.ErrorConvertToSolid; 
        } //SubtractTkPeca

        /// <summary>
        /// A cut is accepted only when more than half the volume remains. For example, with an
        /// original volume of 1000, a result of 500 is refused and 501 is kept. Any volume that
        /// cannot be computed rejects the cut.
        /// </summary>
        private bool ReducaoVolumeIsOk(Solid original,Solid modificado)
        {
            double volOri, volMod;
            if (CalcVolume(original, out volOri) && CalcVolume(modificado, out volMod))
            {
                return volMod > 0.5 * volOri;
            }
            else
                return false;
        }

        #endregion

    } //classBooleanOperation
}//nmClasses
