using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TkBolts;
using DorviNia;

namespace TkClasses
{
    //classe que armazena dados do objeto relacionados a assembly
    public class TkObjectAssembly      
    {
        TkObject tkObj;
        int assembly = 0;
       
        public TkObjectAssembly(TkObject tkObj)
        {
            this.tkObj = tkObj;
        }       

        public int AssemblyID
        {
            get
            {
                return assembly;
            }

            set
            {
                this.assembly = value;
            }
        }

        //retorna o assembly ao qual a peça pertence
        public TkAssembly GetAssembly()
        {
            if ((tkObj.Model != null) && (assembly >0))
            {
                TkObject significado = tkObj.Model.TkObjects.FindID(assembly);
                if ((significado!=null) && (significado is TkAssembly))
                    return (TkAssembly)significado;
                else
                    return null;
            }
            else
                return null;
        }

        //retira a Tkpeca do TkAssembly
        public void ClearAssembly()
        {
            TkAssembly ass = GetAssembly();
            if (ass != null)
                ass.RemovePeca(tkObj);
            assembly = 0;
        }

        public void RemoveWeld(TkObject mainPart)
        {
            TkAssembly ass = GetAssembly();
            if (ass == null)
                return;

            ass.DelWeld(mainPart.Identificador.ID, tkObj.Identificador.ID);
        }

        //soldar esse objeto com o objeto passado para gerar um assembly
        public List<TkSolda> WeldTo(TkObject mainPart, bool AdicionarUndo = false, bool ShowWarnings = true)
        {
            if (mainPart == null)
                return new List<TkSolda>();

            if (mainPart == tkObj)
                return new List<TkSolda>();

            TkAssembly assemblyMainPart = mainPart.Assembly.GetAssembly();

            bool jaEstaJuntos = false;
            if (assemblyMainPart != null)
                jaEstaJuntos = assemblyMainPart.PartsCollection.ContainsPart(tkObj.Identificador.ID);

            // Parts already in the same assembly only receive new welds, so they are not
            // regrouped.
            if (!jaEstaJuntos) // Se as partes ja pertencem ao mesmo assembly não faz nada além de solda-las
            {                
                
                TkAssembly exAssembly = GetAssembly();

                if ((exAssembly != null) && (ShowWarnings))
                {
                    // When ShowWarnings is false, the old assembly is dissolved without asking.
                    DialogResult r = TsShowDialog.Message("You are about to explode and redefine the Assembly. Are you sure?", "Confirm", MessageBoxButtons.YesNo);
                    if (r != DialogResult.Yes)
                        return new List<TkSolda>();
                }

                TkObject[] pecasTemp;
                // The part list is taken before Explode, because the old assembly's membership is
                // gone after it.
                if (exAssembly != null)
                {
                    List<TkObject> listSecParts = exAssembly.PartsCollection.GetSecondaryParts();//necessário para gerar um novo array sem essa peça                                                 
                    listSecParts.Add(exAssembly.GetMainPart());
                    pecasTemp = listSecParts.ToArray();                    
                }
                else
                {
                    pecasTemp = new TkObject[1];
                    pecasTemp[0] = tkObj;
                }

                if (exAssembly != null)
                    exAssembly.Explode();//desfaz o assembly               

                // The undo entry is recorded before the change, holding the old assembly so it can
                // be rebuilt.
                if (assemblyMainPart == null)
                {
                    if (AdicionarUndo)
                        DorviNia.UndoManager.AddUndoComm(new UndoSoldaNovoAssembly(tkObj.Model, mainPart, tkObj, exAssembly));

                    //criar um assembly e inserir as duas peças na sequencia
                    assemblyMainPart = new TkAssembly(mainPart.Nome, mainPart, pecasTemp);
                    assemblyMainPart.InsertAndDraw();
                }
                else
                {
                    if (AdicionarUndo)
                        DorviNia.UndoManager.AddUndoComm(new UndoSoldaExistenteAssembly(tkObj.Model, mainPart, tkObj, exAssembly));
                    
                    assemblyMainPart.PartsCollection.AddPecas(pecasTemp);
                }
            }

            //gera a solda em poligonal
            List<TkSolda> listSolda = Welding.CreatePolygonalWelds((TkPeca)mainPart, (TkPeca)tkObj);
                       
            //remove as soldas que estão dentro da largura de sombreamento
            listSolda = WeldWithoutOverwrite(listSolda);

            if (listSolda.Count > 0)
                tkObj.Model.Welds.Add(listSolda);                
            else            
                DorviNia.TsShowDialog.Message("It was not possible to create a new weld between the two parts","Welding");
            
            return listSolda;

             
        }//fim WeldTo


        //remove as soldas que estão dentro da largura de sombreamento
        static internal List<TkSolda> WeldWithoutOverwrite(List<TkSolda> allWelds)
        {
            List<TkSolda> retorno = new List<TkSolda>();

            foreach (TkSolda solda in allWelds)
            {
                TkSolda taHachurado;
                if (!solda.OverwritesOtherWeld(out taHachurado))//devo adiciona-lo ?
                    retorno.Add(solda);
            }

            return retorno;
        }//fim WeldWithoutOverwrite
    }

    
}
