using System.Collections.Generic;
using System.Linq;

using devDept.Geometry;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Ação para 'copiar' as entidades e salvar e inserir no modelo, beleza
    /// </summary>
    public class ActionCopyEntities : ActionBase, DorviNia.UndoManager.IUndoAction
    {
        /// <summary>
        /// Tipo da copia que deve ser feita com os objetos
        /// </summary>
        TkCopy tipoCopy;

        /// <summary>
        /// Variavel com todos os meshes do modelo (para verificar interferencias entre coisas)
        /// </summary>
        Mesh[] AllMeshes;

        /// <summary>
        /// Indica se as soldas soltas devem ser processadas
        /// </summary>
        readonly bool ProcessarSoldasSoltas = false;

        /// <summary>
        /// Variavel que guarda as partes que devem ser redesenhadas
        /// </summary>
        List<TkObject> PartsToBeRedrawn = new List<TkObject>();

        /// <summary>
        /// Variavel com todas as partes que devem ser inseridas no modelo
        /// </summary>
        List<TkObject> PartsToBeInserted = new List<TkObject>();

        /// <summary>
        /// Variavel com as pecas que serao processadas em busca de clash entre seus meshes
        /// </summary>
        List<TkObject> BooleansToBeProcessed = new List<TkObject>();

        /// <summary>
        /// Variavel com os parafusos (pra serem processados pos-coisas) são esses
        /// </summary>
        List<TkBoltGroup> BoltsToBeProcessed = new List<TkBoltGroup>();

        /// <summary>
        /// Variavel com as soldas que devem ser processadas, ou seja, verificar se elas deveriam estar num assembly
        /// </summary>
        List<TkSoldaToCopy> SoldasToBeProcessed = new List<TkSoldaToCopy>();

        /// <summary>
        /// Variavel com todas as soldas copiadas que serao inseridas
        /// </summary>
        List<TkSolda> SoldasToBeInserted = new List<TkSolda>();

        /// <summary>
        /// Lista de planos de corte que deveriam ser processados
        /// </summary>
        List<TkPlanoCorteToCopy> PlanosCorteToBeProcessed = new List<TkPlanoCorteToCopy>();

        /// <summary>
        /// Somente as macros que devem ser copiadas
        /// </summary>
        List<TkMacro> listMacrosToBeCopied=null;

        /// <summary>
        /// As copias das macros devem estar dentro desta lista para serem registradas no model caso nao tenha nenhum erro
        /// </summary>
        List<TkMacro> listMacrosToBeRegisterd = new List<TkMacro>();

        /// <summary>
        /// Planos de corte criados pela copia, usados no undo e redo
        /// </summary>
        List<TkPlanoCorte> UndoPlanosCorte = new List<TkPlanoCorte>();

        /// <summary>
        /// Classe com as informacoes das copias para pode junto das macros de templates copiar os blocos dentro das macros
        /// </summary>
        private CopyInfo copyRastreabilidade = new CopyInfo();

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        /// <param name="vp"></param>
        /// <param name="tipoCopy"></param>
        private ActionCopyEntities(devDept.Eyeshot.Model vp, TkCopy tipoCopy) : base(vp)
        {
            // The copy strategy is kept for the whole action; every GetCopy call and the copy
            // counter in DoWork go through this one instance.
            this.tipoCopy = tipoCopy;
        }

        /// <summary>
        /// Inicio mesmo
        /// </summary>
        /// <param name="vp">viewport onde estao os objetos</param>
        /// <param name="tipoCopy">tipo da copia que deve ser feita</param>
        public static void Do(devDept.Eyeshot.Model vp, TkCopy tipoCopy)
        {
            // Each call builds a fresh action, so the lists it fills are private to one copy
            // operation and are later reused as-is by Undo and ReDo.
            ActionCopyEntities ce = new ActionCopyEntities(vp,tipoCopy);

            if (ce.GetSelectedTkObjects())
            {
                // A lone boolean with no parts selected takes the interactive path, which never
                // registers an undo entry; any other selection goes through DoWork.
                if (ce.CopiarApenasUmBoleano())
                    ce.CopiaEspecialApenasUmBoolean();
                else
                    ce.DoWork();
            }
            else
                TsShowDialog.Message("There no valid objects selected");
        }

        /// <summary>
        /// Copia especial mesmo, se a pessoa estiver querendo copiar somente um boleano, deixa ele ter a escolha de inserir em qualquer pai que ele deseje, para que o boleano nao tenha 
        /// que ser feita duas vezes, uma pra cada lugar diferente e nao vai mudar mais nada na boleana, pq nao foi selecionada nenhuma outra parte, se foi selecionado mais peças, somente os boleanos da primeira vao ser inserido no mesmo lugar
        /// </summary>
        private void CopiaEspecialApenasUmBoolean()
        {
            //copia do boleano
            TkPeca boolCopy = (TkPeca)tipoCopy.GetCopy(listSelectedBooleanParts[0]);

            //peça que serao achados pais possiveis do boleano
            AllMeshes = FindAllMeshes();

            //encontra todos os pais possiveis do boleano copiado
            TkPeca[] fathers = FindPossibleFathers(boolCopy);

            // Stays null when no mesh touches the boolean copy or the picker is cancelled, and
            // then nothing is inserted.
            TkPeca newFather = null;

            //se so tiver um pai possivel, nao precisa de escolhe
            if (fathers.Length == 1)
                newFather = fathers[0];

            //mostra a tela de escolha de pai possivel para o boleano
            if (fathers.Length > 1)
            {
                // The picker only appears when two or more parts clash with the copy; with exactly
                // one the choice is made without asking.
                FrmPickPartToCopyBoolean frmPickPart = new FrmPickPartToCopyBoolean(fathers);
                if (frmPickPart.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    newFather = frmPickPart.GetSelected();
            }

            //insere o boleano na peça que foi escolhida
            if (newFather != null)
            {
                TkObject sbtr;
                // Only a positive result counts as an inserted boolean; zero or below leaves the
                // father untouched and not redrawn.
                int operation = newFather.AddBoolean(boolCopy, out sbtr);

                if (operation > 0)
                    newFather.Redraw();
            }
        }

        /// <summary>
        /// Retorna true se somente um booleano esta selecionado
        /// </summary>
        /// <returns></returns>
        private bool CopiarApenasUmBoleano()
        {
            // True only for exactly one boolean and no ordinary parts; two booleans, or one
            // boolean with a part, fall through to the normal copy.
            return listSelectedBooleanParts.Count == 1 && listSelectedPecas.Count == 0;
        }

        /// <summary>
        /// Pegando isso de dentro do Do(Eyeshot, TkCopy) pra agora ficar testando ctrl+z... mais facil de migrar agora
        /// </summary>
        private void DoWork()
        {
            //Inclui as peças e parafusos das macros dentro da lista
            //para que estas macros pudessem ser calculadas
            IncludeMacroPartsInLists();


            //Primeiro faz todas as cópias para poder verificar
            //todas as conexões entre elas
            for (int i = 0; i < tipoCopy.QuantasCopias; i++)
            {
                //numero da copia que sera feita, depois eh incrementado
                tipoCopy.SetNumeroDaCopia(i + 1);

                //faz a copia do rastreamento que vai ser usado para as copias das macros
                copyRastreabilidade.Reset(tipoCopy);

                // Order matters: parts must be copied and registered in copyRastreabilidade before
                // bolts, assemblies, welds, twins and macros look up their copies, so CopyTkPecas
                // has to run before those steps.
                VerificaPlanosDeCorte();
                VerificaBooleanParts();
                VerificaMacros();
                CopyTkGrids();
                CopyTkPecas();
                CopyOthers();
                CopyTkBolts();
                CopyAssemblies();
                CopySoldas();
                CopyTwinBarras();

                // Macros go last in each pass because GetCopy reads the part and bolt copies
                // registered earlier in the same pass.
                CopyMacros();
            }


            //Caso nao tenha dado nenhum problema,
            //Adicionaremos tudo na ordem certa e 
            //poderemos continuar o algoritmo

            //Adiciona todos os objetos novos no modelo e no desenho
            AddNewObjectsToTheModel();


            //Pega todas as Malhas de novo, porem agora que
            //tudo ja esta calculado e adicionado
            AllMeshes = FindAllMeshes();


            // These steps need the copies already in the model and AllMeshes rebuilt, since they
            // find targets by mesh clash and distance against the new geometry.
            FindPartsToCutPlanes();
            FindFatherPartsForNewBoolean();

            // Bolts whose parts were not all found by copy tracking are matched here by geometry;
            // bolts with no nearby parts are left out of the model.
            FindPartsToBeBolted();

            // Loose welds are only matched when ProcessarSoldasSoltas is true, which the field
            // initialiser sets to false; welds whose parts were copied are added regardless.
            FindPartsToBeWelded();
            AddSoldasToBeInserted();

            //registra todas as macros que foram copiadas dentro do model
            RegistraMacros();

            // Redraw runs once at the end so a father touched by several booleans or cut planes is
            // redrawn only once.
            RedrawNeededParts();


            // Registered last, after everything has been inserted, so Undo sees the final contents
            // of every list.
            UndoManager.AddUndoComm(this);
        }

        /// <summary>
        /// Parte das copias das macros
        /// Este metodo pega todas as peças\parafusos que estao em macros e que estao presente na lista de objetos selecionados
        /// e adiciona estas partes da macro na lista
        /// ex: estou copiando a Chapa do pilar e movendo ela em 200mm... as chapas das treliças da cobertura estao associadas na macro
        /// com a Viga do topo do pilar... esta viga nao foi selecionada, entao ela nao foi copiada para dentro desta lista, a cópia da Chapa
        /// queria achar a Cópia das chapas da treliça para poder associa-las com a Cópia da chapa do pilar...
        /// se nao estivesse na lista o calculo geometrico da solda da macro, der erro... e por fim era uma apenas qnd era feito a copia... agora nao pode falhar, pois para copiar uma solda, eh necessario que tenhao
        /// onde inserir a solda copiada.
        /// </summary>
        private void IncludeMacroPartsInLists()
        {
            // Macro parts are added to the selected lists so their copies exist in tracking when
            // macros look them up; this runs once, before the copy loop, so they are copied
            // together with the user's selection every time.
            foreach (TkObject tk in listPecasDeMacros)
            {
                switch (tk)
                {
                    // Only parts and bolts are pulled in; other macro members are ignored here.
                    case TkPeca peca:
                        listSelectedPecas.Add(peca);
                        break;
                    case TkBoltGroup bolt:
                        listSelectedBolts.Add(bolt);
                        break;
                }
            }
        }

        /// <summary>
        /// Se o usuario nao quiser mais, desfaz todas as copias feitas na memoria
        /// </summary>
        public void Undo()
        {
            // Undo works roughly in reverse of how the copies were attached: cut planes and
            // booleans are taken off fathers before the copied parts are deleted.
            UndoCopyPlanosCorte();

            // BooleansToBeProcessed holds the attached subtractions returned by AddBoolean, so
            // DelBoolean is given those IDs rather than the original copies.
            UndoCopyBooleans();

            // PartsToBeInserted holds grids, parts, others, bolts matched by tracking, assemblies
            // and twins alike.
            UndoCopyParts();

            // After FindPartsToBeBolted this list holds only the bolts that were inserted by
            // geometry.
            UndoCopyBolts();

            UndoCopyWelds();

            // Macros are unregistered from their parts before being removed, matching the order
            // used in ActionDeleteEntities.
            UndoMacros();

            RedrawNeededParts();
        }

        /// <summary>
        /// Se o usuario redesejar ele tambem tem como fazer isso
        /// </summary>
        public void ReDo()
        {
            // Booleans are re-added before the parts are reinserted, which rebuilds
            // BooleansToBeProcessed with the new subtraction objects so a later Undo removes the
            // right ones.
            RedoCopyPlanosCorte();

            RedoCopyBooleans();

            // Reuses the insertion from DoWork; PartsToBeInserted still holds the same objects the
            // last Undo deleted.
            AddNewObjectsToTheModel();

            RedoCopyBolts();

            AddSoldasToBeInserted();

            RedoMacros();

            RedrawNeededParts();
        }

        //obtendo todas as malhas no modelo agora, pq nessse momento eu sei que nao tem nada como soma no model. os boleanos
        //sao perfeitamente achaveis dentro de tkFather e tals... eh como se o boleano nao estivesse inserido no objeto, soh no tkFather...no final se der tudo certo eh anexado
        private Mesh[] FindAllMeshes()
        {
            // Every object in the model is scanned, so this is called again after insertion to
            // include the new copies.
            List<TkObject> tkObjects = TkModel.Current.TkObjects.GetListTkObject;
            List<Mesh> meshes = new List<Mesh>();

            //para cada objeto, pega uma malha melhor pra ele, se eh um boleano usa o boleano, por isso teve que modificar o getMesh
            foreach (TkObject obj in tkObjects)
            {
                // A null mesh (object with no geometry) is skipped rather than stored, so clash
                // tests never see nulls.
                Mesh mesh = obj.GetMesh(true, false);
                if (mesh != null)
                    meshes.Add(mesh);
            }

            // A snapshot: objects added after this call are not in the array until it is rebuilt.
            return meshes.ToArray();
        }


        /// <summary>
        /// Verifica se alguma peça apontada em listSelected contem algum plano de corte
        /// </summary>
        private void VerificaPlanosDeCorte()
        {
            // Runs once per copy number, so with QuantasCopias = 3 each plane gets three wrappers,
            // each bound to the tipoCopy state at that moment.
            foreach (TkPlanoCorte plano in listSelectedPlanosCorte)
                PlanosCorteToBeProcessed.Add(new TkPlanoCorteToCopy(plano,tipoCopy));
        }

        /// <summary>
        /// Verifica se todos os elementos em listSelectedBooleaParts estão fixos dentro da peça
        /// Se não estiverem, entao não precisa colocá-lo dentro de uma outra peça fixo, de repente o usuario pode querer dar
        /// um sbtract e como os objetos são duplicados, o calculo do AddBoolean vai ser feito 2x e como a 1a vez não precisávamos de bolean,
        /// a propria peça não tem 'BoleanManager', entao criamos somente... se o objeto a ser copiado nao possuir um bool manager, é porque
        /// ele não esta colocado dentro de nenhum objeto, logo é um objeto flutuante que só precisa ser movido dentro de objetos.
        /// O usuario deseja que ele seja copiado dentro de outros objetos na posição correta.
        /// </summary>
        private void VerificaBooleanParts()
        {
            // Booleans are only copied here; fathers are looked up after insertion, when the new
            // parts have meshes in AllMeshes.
            foreach (TkObject obj in listSelectedBooleanParts)
            {
                TkObject newObj = tipoCopy.GetCopy(obj);
                BooleansToBeProcessed.Add(newObj);
            }
        }

        /// <summary>
        /// Verifica quais macros deveriam ser copiadas nesse processamento
        /// </summary>
        private void VerificaMacros()
        {
            // Reassigned on every pass of the copy loop, so CopyMacros always sees the list
            // computed in the same pass.
            this.listMacrosToBeCopied = CopiaDeMacros.GetMacrosToBeCopied(this.listSelectedMacros, this.listPecasDeMacros);
        }

        /// <summary>
        /// Faz as copias somente dos grids aqui
        /// </summary>
        private void CopyTkGrids()
        {
            // Grids take no part in tracking; nothing later needs to find their copies.
            foreach (TkGrid grid in listSelectedTkGrids)
            {
                // The cast assumes GetCopy returns a TkGrid for a grid.
                TkGrid newGrid = (TkGrid)tipoCopy.GetCopy(grid);
                PartsToBeInserted.Add(newGrid);
            }
        }

        /// <summary>
        /// Faz a copia das pecas.. no caso será criado uma peça nova e uma cópia dela
        /// </summary>
        private void CopyTkPecas()
        {
            // Must run before the bolt, assembly, weld, twin and macro steps because they find
            // part copies through the tracking filled here.
            CriarCopiasDas(listSelectedPecas);
        }

        /// <summary>
        /// Faz cópia de outros elementos aqui. No caso sao os elementos que nao sao TkPeca ou TkGrid, mas vindo do listSelectedObjects
        /// </summary>
        private void CopyOthers()
        {
            // A null copy means the object type yields no copy and is silently dropped.
            foreach (TkObject obj in listSelectedOthers)
            {
                TkObject newObj = tipoCopy.GetCopy(obj);
                if (newObj != null)
                    PartsToBeInserted.Add(newObj);
            }
        }

        /// <summary>
        /// Faz a copia dos parafusos aqui. tbm registra essa copia pra poder no final ver as conexoes e verificar se o parafuso pode ser adicionado diretamente no assembly ou se deve-se colocar algo dentro do parafuso...
        /// como parafuso nao tem anexo... nao pode. entao se ele nao puder ser anexado no plano side ou y, ele ainda entra como um TkObject qquer, poderá ser alterado os Tk_OBJ_PARANSWERS posteriormente.
        /// </summary>
        private void CopyTkBolts()
        {
            // Copies are registered in tracking even when their parts are not found yet, so macros
            // can still find them.
            foreach (TkBoltGroup bolt in listSelectedBolts)
            {
                TkBoltGroup newBolt = (TkBoltGroup)tipoCopy.GetCopy(bolt);

                //armazena copia dos parafusos
                copyRastreabilidade.RegistraCopiaBolt(bolt, newBolt);

                // Filled with one copy per original part, in the same order, only when every
                // original part has a copy.
                TkPeca[] newParts;

                //se era o parafuso era pra achar novas pecas, coloca direto, pq os sbt e tals ja valem e vao achar o par dele
                if (FindCorrectBoltParts(bolt, out newParts))
                {
                    newBolt.Parts = newParts;
                    PartsToBeInserted.Add(newBolt);
                }
                else //por enquanto nao acho, mas lembra de colocar ele dentro do model
                    BoltsToBeProcessed.Add(newBolt);
            }
        }

        /// <summary>
        /// Vai copiar qualquer que seja o assembly aqui... tanto faz
        /// </summary>
        private void CopyAssemblies()
        {
            // An assembly whose main part or all secondary parts were not copied is skipped with
            // no copy.
            foreach (TkAssembly tkass in listSelectedAssemblies)
            {
                TkPeca newMainPart;
                TkPeca[] newSecParts;

                //Se consegue copiar, cria um assembly novo e coloca ela no model
                if (FindCopiedPartsForAssembly(tkass, out newMainPart, out newSecParts))
                {
                    // The new assembly keeps the original name.
                    TkAssembly newAssembly = new TkAssembly(tkass.Nome, newMainPart, newSecParts);
                    PartsToBeInserted.Add(newAssembly);
                }
            }
        }

        /// <summary>
        /// Copia das soldas...
        /// </summary>
        private void CopySoldas()
        {
            // Welds need both parts copied; a weld with only one copied part is handed to the
            // loose-weld path, which is off by default.
            foreach (TkSolda weld in listSelectedSoldas)
            {
                TkPeca newMainPart, newSecnPart;

                //verifica se eh possivel copiar as peças da solda aqui... eh em todos os casos? olha o proprio metodo lah o q eh
                //mesmo se tiver no assembly, ele ta copiando o assembly, entao vai estar la, as soldas que nao deveriam ser
                //copiadas sao as soltas tanto faz ser copias ou pecas originais
                if (FindCopiedPartsForWeld(weld, out newMainPart, out newSecnPart))
                {
                    // The weld copy is built from the two new part IDs.
                    TkSolda newWeld = tipoCopy.GetCopy(weld, newMainPart.Identificador.ID, newSecnPart.Identificador.ID);
                    SoldasToBeInserted.Add(newWeld);
                }
                else //se nao puder e for eh uma solda porque esta perdida no modelo(nem no assembly nem presa nas pecas)
                    SoldasToBeProcessed.Add(new TkSoldaToCopy(weld, tipoCopy));
            }
        }

        /// <summary>
        /// Copiando as macros aqui dentro
        /// </summary>
        private void CopyMacros()
        {
            //macro de priority 0 deve ser 1a a ser copiada, depois a de p1 e por ultimo a de p2 
            byte priority = 0;

            //se as copias das macros ocorrerem ok, terminam o laço
            bool allmacrosCopied = false;

            //enquanto todas as macros nao forem copiadas, continua ate o laço acabar de vez
            while (!allmacrosCopied)
            {
                // Assumed true for this priority level; any macro with a higher priority sets it
                // back to false so another pass follows.
                allmacrosCopied = true;

                //lista de copias das macros a serem criadas, pesquisar no Do por esta lista se nao fizer sentido aqui
                //o problema eh que ta todas misturadas... entao deve pesquisar item por item para pegar somente as macros
                //de prioridade adequada ao laço do while, se for maior vai fazer bobeira e copiar a macro de P1 antes da macro
                //de P0, se for menor nao vai copiar a macro
                foreach (TkMacro macro in this.listMacrosToBeCopied)
                {
                    //macro esta com prioridade menor que o laço atual, nao eh importante agora
                    if (macro.Priority > priority)
                        allmacrosCopied = false;
                    else if (macro.Priority == priority) //so eh copiada se a prioridade for essa mesmo
                    {
                        //registra a copia da macro e insere ela no model
                        TkMacro macroCopy = macro.GetCopy(copyRastreabilidade);
                        // A null copy is skipped and not registered; later macros looking it up in
                        // tracking will not find it.
                        if (macroCopy != null)
                        {

                            // Registered before Insert so a macro copied in a later pass can find
                            // this one through tracking.
                            this.copyRastreabilidade.RegistraCopiaMacro(macro, macroCopy);

                            //insere a Macro na TkModel
                            macroCopy.Insert();
                            // Parts are only registered on these macros in RegistraMacros, after
                            // the whole copy has been inserted.
                            this.listMacrosToBeRegisterd.Add(macroCopy);

                        }
                    }
                }
                priority++;
            }
        }

        /// <summary>
        /// Registra as partes de cada cópia de macro criada dentro das Peças
        /// </summary>
        private void RegistraMacros()
        {
            // Runs after all inserts so each macro links to parts that are already in the model.
            foreach (TkMacro macro in listMacrosToBeRegisterd)
                macro.RegistraParts();
        }

        /// <summary>
        /// Remove todas as macros copiadas dentro da TkModel
        /// </summary>
        private void UndoMacros()
        {
            // Parts are unregistered before the macro is removed from the model and the drawing.
            foreach (TkMacro macro in listMacrosToBeRegisterd)
            {
                // Order here mirrors DeleteMacros in ActionDeleteEntities.
                macro.UndoMacro();
                macro.RemoveAndErase();
            }
        }

        /// <summary>
        /// Insere novamente as macros de cópias na TkModel
        /// </summary>
        private void RedoMacros()
        {
            // The macro is redone and reinserted, the reverse of UndoMacros, as UndoDeleteMacros in
            // ActionDeleteEntities does.
            foreach (TkMacro macro in listMacrosToBeRegisterd)
            {
                macro.RedoMacro();
                macro.Insert();
            }
        }

        /// <summary>
        /// Copiar as barras twins (ate aqui somente as pecas destas twin foram copiadas)
        /// </summary>
        private void CopyTwinBarras()
        {
            //se for espelhamento e tem twins selecinoadas, zoa as twins que foram selecionadas, assim as twins que irao ficar 
            //nos espelhos eh as que vem da macro e tal.. deixar uma cantoneira espelhada pode dar erro, so TEs.. mas se o 
            //usuario quiser pode colocar esta diferenca aqui antes de mexer no espelho..
            if (tipoCopy.TipoCopia == TkCopy.eTipoCopia.Mirror)
            {
                // With a mirror copy, selected twins are dropped so mirrored twins only come from
                // macros; this also empties the list for later passes.
                listSelectedTwins.Clear();
            }

            // A twin is copied only when both of its bars have copies.
            foreach (TkBarraTwin bt in listSelectedTwins)
            {
                // New copies of bar 0 and bar 1 of the twin, in that order.
                TkPeca t1, t2;

                if (FindCopiedPartsForTwin(bt, out t1, out t2))
                {
                    // The copy keeps the original bar references until SetNewParts points it at
                    // the copied bars.
                    TkBarraTwin newTwin = (TkBarraTwin)tipoCopy.GetCopy(bt);

                    //guarda qual a nova copia da peça no twin
                    newTwin.CantCollection.SetNewParts(t1, t2);

                    //adiciona na lista pra ser inserido no model
                    PartsToBeInserted.Add(newTwin);
                }

                //nao importa se a twin eh explodida ou nao tem q ser copiado, sendo assim nao faz diferenca se nao achou as pecas, nao eh colocado no model
            }
        }

        /// <summary>
        /// Insere em TkModel e TkModelDrawing os objetos e pecas.. tava isso espalhado por todo lado.. falta generics no metodo inserir dentro de TkModel
        /// </summary>
        private void AddNewObjectsToTheModel()
        {
            // Adding to the model and drawing are separate calls; both are needed for the copies
            // to exist and to show.
            TkModel.Current.TkObjects.Add(PartsToBeInserted);
            TkModel.Current.TkObjects.Draw(PartsToBeInserted);
        }

        /// <summary>
        /// Ve se pega os planos de corte nas pecas corretas
        /// </summary>
        private void FindPartsToCutPlanes()
        {
            // A plane that cuts no part is dropped and is not touched by undo or redo.
            foreach (TkPlanoCorteToCopy ptc in PlanosCorteToBeProcessed)
            {
                TkPlanoCorte newCut;
                TkPeca part;

                // Only planes that were applied are kept in UndoPlanosCorte, together with the
                // part they cut, for redraw.
                if (ptc.TryToCutSomePart(AllMeshes, out newCut, out part))
                {
                    PartsToBeRedrawn.Add(part);
                    UndoPlanosCorte.Add(newCut);
                }
            }
        }

        /// <summary>
        /// Encontra todos os pais dos itens que estao em BooleansToBeProcessed
        /// </summary>
        private void FindFatherPartsForNewBoolean()
        {
            // Replaces BooleansToBeProcessed with the attached subtraction objects; undo needs
            // these, not the unattached copies.
            List<TkObject> NewBoolsToBeProcessed = new List<TkObject>();

            // One boolean copy may be attached to several fathers; each successful attach adds its
            // own subtraction object.
            foreach (TkPeca p in BooleansToBeProcessed)
            {
                // AllMeshes must already include the new parts here, or the copied parts cannot be
                // fathers.
                TkPeca[] fathers = FindPossibleFathers(p);

                foreach (TkPeca father in fathers)
                {
                    TkObject sbtr;
                    // Only a positive result counts; fathers where AddBoolean fails are neither
                    // recorded nor redrawn.
                    if (father.AddBoolean(p, out sbtr) > 0)
                    {
                        NewBoolsToBeProcessed.Add((TkPeca)sbtr);
                        PartsToBeRedrawn.Add(father);
                    }
                }
            }

            // Booleans that found no father disappear from the list and are never undone or
            // redone.
            BooleansToBeProcessed = NewBoolsToBeProcessed;
        }

        /// <summary>
        /// Retorna todos os pais possiveis para o boleano
        /// </summary>
        /// <param name="boolPart">boleano que esta querendo saber os pais</param>
        /// <returns>array de peças que atendem a parte ser PARTE do boleano</returns>
        private TkPeca[] FindPossibleFathers(TkPeca boolPart)
        {
            //mesh do boleano
            Mesh meshBool = boolPart.GetMesh(true, false);

            // A boolean with no mesh has no possible father.
            if (meshBool != null)
            {
                //todas as intersecoes possiveis que o boleano encostar
                Mesh[] clashes = TkWelds.MeshClash.MeshClashesWith(meshBool, AllMeshes, 0.1);

                if (clashes.Length != 0)
                {
                    List<TkPeca> fathers = new List<TkPeca>();

                    //foreach TkMesh... converte
                    foreach (Mesh mesh in clashes)
                    {
                        // Clashing meshes of objects that are not TkPeca (grids, bolts, etc.) are
                        // ignored.
                        TkPeca p = mesh.EntityData as TkPeca;

                        if (p != null)
                            fathers.Add(p);
                    }

                    return fathers.ToArray();
                }
            }

            // An empty array means no possible father; callers test Length.
            return new TkPeca[] { };
        }

        /// <summary>
        /// Vai encontrar novas peças no modelo que serão os filhos dos parafusos
        /// O tipo de copia faz diferença porque a gente copia as referencias que estao em cada um dos parafusos
        /// agora tem que descobrir qual é a peça nova :( triste.. blz
        /// </summary>
        private void FindPartsToBeBolted()
        {
            // Search distance passed to the bolt is half this, so 150 gives 75.
            double maxDistance = 150; //max distance possible between bolt and parts in millimiters

            //lista a ser incluida no modelo, mas somente se tiver com todas as peças achadas pro bolt,
            //se nao continua como TkBoltGroup mesmo, pode ser que a ponta de cima existe e os furos estao fora da peça
            //é isso aqui que eu tinha que fazer pra poder consertar o AddHolesToPartsOrWeld pra ele aceitar os furos errados 
            //eu adiciono agora na lista, se os furos estiverem certos, ele fica parafusado e se nao, ele fica somente dentro do
            //modelo na lista de tipo TkBoltGroup, a irma dele chapada nao vai aparecer, mas nao tem problema, se o usurio ligar os 
            //bolts ou deletar os bolts, a outra irma dele aparece e tudo continua funcionando perfeitamente bem.
            List<TkBoltGroup> listToBeInserted = new List<TkBoltGroup>();

            // Bolts without parts are dropped; they are then neither inserted nor undone.
            foreach (TkBoltGroup bolt in BoltsToBeProcessed)
            {
                // Parts found within maxDistance / 2 of the bolt; an empty result means none were
                // near.
                TkObject[] parts = bolt.ProcuraPecasParaParafusar(maxDistance / 2);

                if (parts.Length > 0)
                {
                    //parafusos estao certinhos no modelo e os furos também e sabemos pelo
                    //elemento "parts". se nao tem parts eh pq nao achou mesmo
                    bolt.Parts = parts;
                    listToBeInserted.Add(bolt);
                }
            }

            // Inserted here rather than through PartsToBeInserted because these bolts are only
            // matched after the copied parts are in the model.
            TkModel.Current.TkObjects.Add(listToBeInserted);
            TkModel.Current.TkObjects.Draw(listToBeInserted);

            // From now on this list holds only inserted bolts, which is what UndoCopyBolts and
            // RedoCopyBolts rely on.
            BoltsToBeProcessed = listToBeInserted;
        }

        /// <summary>
        /// Tries to attach welds whose parts were not both copied; skipped entirely while
        /// ProcessarSoldasSoltas stays false.
        /// </summary>
        private void FindPartsToBeWelded()
        {
            if (!ProcessarSoldasSoltas) return;

            foreach (TkSoldaToCopy stc in SoldasToBeProcessed)
            {
                TkSolda newWeld;
                if (stc.TryToCopy(out newWeld))
                    SoldasToBeInserted.Add(newWeld);
            }
        }

        /// <summary>
        /// Used both by DoWork and ReDo; SoldasToBeInserted holds tracked and, if enabled, loose
        /// weld copies.
        /// </summary>
        private void AddSoldasToBeInserted()
        {
            TkModel.Current.Welds.Add(SoldasToBeInserted);
        }

        /// <summary>
        /// Cleared after each redraw so Undo and ReDo do not redraw parts from an earlier step.
        /// </summary>
        private void RedrawNeededParts()
        {
            TkModel.Current.TkObjects.Redraw(PartsToBeRedrawn);
            PartsToBeRedrawn.Clear();
        }

        /// <summary>
        /// Removes each applied plane from the part it cut, by ID.
        /// </summary>
        private void UndoCopyPlanosCorte()
        {
            foreach (TkPlanoCorte plano in UndoPlanosCorte)
            {
                plano.peca.RemoveCutPlane(plano.Identificador.ID);
                PartsToBeRedrawn.Add(plano.peca);
            }
        }

        /// <summary>
        /// Uses the subtraction objects and their TkFather; an entry with no father is skipped.
        /// </summary>
        private void UndoCopyBooleans()
        {
            foreach (TkPeca p in BooleansToBeProcessed)
            {
                TkPeca boolPart = p.TkFather;

                if (boolPart != null)
                {
                    boolPart.DelBoolean(p.Identificador.ID);

                    PartsToBeRedrawn.Add(boolPart);
                }
            }
        }

        /// <summary>
        /// Removes the copies from the model and the drawing; both are required, mirroring
        /// AddNewObjectsToTheModel.
        /// </summary>
        private void UndoCopyParts()
        {
            TkModel.Current.TkObjects.Delete(PartsToBeInserted);
            TkModel.Current.TkObjects.Erase(PartsToBeInserted);
        }

        private void UndoCopyBolts()
        {
            TkModel.Current.TkObjects.Delete(BoltsToBeProcessed);
            TkModel.Current.TkObjects.Erase(BoltsToBeProcessed);
        }

        /// <summary>
        /// Welds are held in a separate collection from TkObjects, so they have their own remove
        /// and erase.
        /// </summary>
        private void UndoCopyWelds()
        {
            TkModel.Current.Welds.Remove(SoldasToBeInserted);
            TkModel.Current.Welds.Erase(SoldasToBeInserted);
        }

        /// <summary>
        /// Reapplies the same plane objects to the same parts recorded in DoWork.
        /// </summary>
        private void RedoCopyPlanosCorte()
        {
            foreach (TkPlanoCorte plano in UndoPlanosCorte)
            {
                plano.peca.CutByPlane(plano);
                PartsToBeRedrawn.Add(plano.peca);
            }
        }

        /// <summary>
        /// Pra mim eh incrivel o RedoCopyBoolean reconseguir fazer a mesma coisa, porque @#!$#$!@#@!#@
        /// esse boleano tem que ficar na lista novamente
        /// </summary>
        private void RedoCopyBooleans()
        {
            // The subtraction objects get rebuilt, so the list is replaced to keep it valid for
            // the next Undo.
            List<TkObject> NewBoolsToBeProcessed = new List<TkObject>();

            foreach (TkPeca p in BooleansToBeProcessed)
            {
                TkPeca boolPart = p.TkFather;

                if (boolPart != null)
                {
                    TkObject newSbtr;

                    // Unlike DoWork, the result is not checked; whatever comes back in newSbtr is
                    // kept.
                    boolPart.AddBoolean(p, out newSbtr);

                    NewBoolsToBeProcessed.Add(newSbtr);

                    PartsToBeRedrawn.Add(boolPart);
                }
            }

            BooleansToBeProcessed = NewBoolsToBeProcessed;
        }

        /// <summary>
        /// Reinserts exactly the bolts that FindPartsToBeBolted inserted.
        /// </summary>
        private void RedoCopyBolts()
        {
            TkModel.Current.TkObjects.Add(BoltsToBeProcessed);
            TkModel.Current.TkObjects.Draw(BoltsToBeProcessed);
        }

        /// <summary>
        /// Faz a copia da lista inserindo os elementos no modelo e registrando as copias pra rastreamento posterior
        /// </summary>
        /// <param name="list">Lista de peças a serem copiadas</param>
        private void CriarCopiasDas(List<TkPeca> list)
        {
            // Each part is registered in tracking right after copying; bolts, assemblies, welds,
            // twins and macros depend on this mapping.
            foreach (TkPeca peca in list)
            {
                //faz a copia da peça
                TkPeca newPart = (TkPeca)tipoCopy.GetCopy(peca);
                
                //adiciona na lista pra ser inserido no model
                PartsToBeInserted.Add(newPart);

                //guarda qual peça foi copiada pra qual copia realizada pra poder fazer algumas coisas depois que depende disso... nao tem como fugir ne.. paciencia
                copyRastreabilidade.RegistraCopiaPecas(peca, newPart);
            }
        }



        #region Metodos Auxiliares

        #region Find Copied Parts

        //ainda nao tem como saber com qual relacao achar main part e secondary part.. isso eh outra coisa, mas pensando õ~
        //por enquanto nao tem nenhuproblema

        //OBS: tem condição de ligar 1 parafuso no modelo copiado com o modelo original e manter as mesmas peças de original
        //isso so é util pra quem queria mais um parafuso copiado tal.. depois tkObjBase volta as referencias normais

        /// <summary>
        /// Encontra as novas peças que estarao no parafuso novo criado. só existe este metodo caso tenha acontecido
        /// o undo antes do parafuso ser processado, caso contrario o parafuso nem estaria nesta lista
        /// </summary>
        /// <param name="bolt">Bolt copiado que deveria ser inserido no model</param>
        /// <param name="newParts">novas peças encontradas para o parafuso</param>
        /// <returns>true caso todas as peças tenham sido encontradas</returns>
        private bool FindCorrectBoltParts(TkBoltGroup bolt, out TkPeca[] newParts)
        {
            //obtem as peças que deveriam ser do novo parafuso
            TkObject[] tObjs = bolt.Parts;
            // Same length and order as bolt.Parts so each new part sits at its original index.
            newParts = new TkPeca[tObjs.Length];

            //associa cada uma dessas antigas com uma nova peça para ser inserida no model
            for (int i = 0; i < tObjs.Length; i++)
            {
                // A non-part reference or a part without a copy makes the bolt fail the whole
                // lookup.
                TkPeca peca = tObjs[i] as TkPeca;

                if (peca != null)
                {
                    TkPeca newPart;

                    if (copyRastreabilidade.FindCopiedPart(peca, out newPart))
                        newParts[i] = newPart;
                    else
                        return false;
                }
                else
                    return false;
            }

            // Also true for a bolt with no parts, giving an empty array.
            return true;
        }

        /// <summary>
        /// Encontra as novas peças que estarao no assembly copiado
        /// Caso tenha assembly inserido... so possiveis ids estao na lista, notIdentified ja tem que ter resolvido-los todos lah no action select
        /// </summary>
        /// <param name="tkass">Assemblye que sera copiado</param>
        /// <param name="newMainPart">Parte principal nova que a gente ta achando</param>
        /// <param name="newSecParts">Parte(s) secundaria nova que a gente ta achando</param>
        /// <returns>Verdadeiro se a gente conseguiu achar tudo</returns>
        private bool FindCopiedPartsForAssembly(TkAssembly tkass, out TkPeca newMainPart, out TkPeca[] newSecParts)
        {
            // Both outputs are only set meaningfully when true is returned.
            newMainPart = null;

            //obtem a peça principal que estah no assembly
            TkObject obj = tkass.GetMainPart();
            // A main part that is not a TkPeca, or has no copy, means no assembly copy.
            TkPeca thePart = obj as TkPeca;

            //verificaria relacao se tivesse astewn beam... entao no caso nao tem aki, eh tudo tkpeca da msm coisa..
            if (thePart != null && copyRastreabilidade.FindCopiedPart(thePart, out newMainPart))
            {
                //pega todas as peças de um assembly.. secundarias
                List<TkObject> parts = tkass.PartsCollection.GetSecondaryParts();

                //cria estes arrays pra poder ir adicionando cada umuma das novas peças encontradas
                List<TkPeca> listNewParts = new List<TkPeca>();

                // Secondary parts without copies are skipped; the assembly is copied with the ones
                // that exist.
                foreach (TkObject part in parts)
                {
                    TkPeca oldPart = part as TkPeca;

                    TkPeca newPart;
                    if (oldPart != null && copyRastreabilidade.FindCopiedPart(oldPart, out newPart))
                    {
                        listNewParts.Add(newPart);
                    }
                }

                newSecParts = listNewParts.ToArray();
                // Fails when none of the secondary parts were copied, even if the main part was.
                return newSecParts.Length != 0;
            }
            else
            {
                newSecParts = null;
                return false;
            }
        }

        /// <summary>
        /// Copia a solda... 
        /// </summary>
        private bool FindCopiedPartsForWeld(TkSolda weld, out TkPeca newMain, out TkPeca newSec)
        {
            // Outputs start null so callers see null on every false return.
            newMain = null;
            newSec = null;

            // Looks up the weld's parts by stored ID; the cast assumes any object found is a
            // TkPeca.
            TkPeca mainPart = (TkPeca)TkModel.Current.TkObjects.FindID(weld.WeldMainPart);
            TkPeca secnPart = (TkPeca)TkModel.Current.TkObjects.FindID(weld.WeldSecnPart);

            // A weld whose part is no longer in the model cannot be copied this way.
            if (mainPart == null || secnPart == null)
                return false;
            else
            {
                // Both lookups run before combining so each out parameter is filled.
                bool m = copyRastreabilidade.FindCopiedPart(mainPart, out newMain);
                bool s = copyRastreabilidade.FindCopiedPart(secnPart, out newSec);

                // True only when both parts have copies.
                return m & s;
            }
        }

        /// <summary>
        /// Copia as twins novas aqui, so os ids dela, pois no copiar especial das pecas ja processa todo o resto, e essa verificacao eh necessaria
        /// tb dentro da copia especial!
        /// </summary>
        private bool FindCopiedPartsForTwin(TkBarraTwin bt, out TkPeca tb1, out TkPeca tb2)
        {
            // Both start null so callers see them unset on a false return.
            tb1 = null;
            tb2 = null;

            //verifica se as partes de dentro da twin foram copiadas
            TkBarraViga bv1 = bt.CantCollection.GetViga(0);
            TkBarraViga bv2 = bt.CantCollection.GetViga(1);

            // Stops at the first missing copy; tb2 stays null if bar 0 has none.
            if (!copyRastreabilidade.FindCopiedPart(bv1, out tb1))
                return false;
            else if (!copyRastreabilidade.FindCopiedPart(bv2, out tb2))
                return false;
            else
                return true;
        }

        #endregion

        #endregion
    }
}
