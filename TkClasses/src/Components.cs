/*
 * Finds and registers plugin components, then hands out new instances of them. LerComponentes
 * takes the first existing folder in Preferencias.ligacoesPath and passes each .DLL file in it to
 * LerDll. LerDll records every exported type that implements IGalmerenPluginComponente10 in the
 * shared static list, and AddComponente adds a type directly. The GetList methods and
 * GetInstance(int) all read that same list in insertion order, so an index taken from one of the
 * lists selects the matching entry in GetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DorviNia;

namespace TkClasses
{
    public static class Components
    {
        public static void LerComponentes()
        {
            // Only the first folder that exists is scanned; if none exists, nothing is loaded and
            // no message is shown.
            string dir = null;
            foreach (string d in Preferencias.ligacoesPath)
            {
                if (Directory.Exists(d))
                {
                    dir = d;
                    break;
                }
            }
            if (dir != null)
            {
                List<string> listaDll = new List<string>();
                try
                {
                    IEnumerable<string> resultados = Directory.EnumerateFiles(dir);
                    foreach (string filename in resultados)
                    {
                        // ToUpper makes the match case-insensitive, so "a.dll" and "A.Dll" are
                        // both taken.
                        string ext = Path.GetExtension(filename).ToUpper();
                        if (ext == ".DLL") listaDll.Add(filename);
                    }
                }
                catch
                {
                    // A failure while listing the folder aborts the whole scan before any DLL is
                    // read.
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("PluginDirError",61) + dir, null);
                    return;
                }
                // Calling this again appends to the same static list; types already registered
                // then hit the duplicate-ID message in LerDll.
                foreach (string item in listaDll) LerDll(item);
            }
        }
        public static List<string> GetListComponents()
        {
            List<string> retorno = new List<string>();
            foreach (ComponentInfo i in list) retorno.Add(i.descr);
            return retorno;
        }
        public static List<string> GetListNomesButton()
        {
            List<string> retorno = new List<string>();
            foreach (ComponentInfo i in list) retorno.Add(i.button);
            return retorno;
        }
        public static List<string> GetListNomes()
        {
            List<string> retorno = new List<string>();
            foreach (ComponentInfo i in list) retorno.Add(i.nome);
            return retorno;
        }
        /// <summary>
        /// Returns a new object from the stored Type on every call, taken from the first entry
        /// whose nome matches; null if none matches.
        /// </summary>
        public static IGalmerenPluginComponente10 GetInstance(string nome)
        {
            foreach (ComponentInfo i in list)
            {
                if (i.nome == nome)
                {
                    IGalmerenPluginComponente10 obj = (IGalmerenPluginComponente10)Activator.CreateInstance(i.type);

                    return obj;//retorna um novo objeto
                }
            }
            return null;
        }
        public static IGalmerenPluginComponente10 GetInstance(int index)
        {
            // Out-of-range indexes, including -1, give null instead of throwing.
            if (index > -1 && index < list.Count)
            {
                ComponentInfo i = list[index];
                IGalmerenPluginComponente10 obj = (IGalmerenPluginComponente10)Activator.CreateInstance(i.type);
                return obj;
            }
            else return null;
        }
        #region privadas
        class ComponentInfo
        {
            public string button = "";
            public string nome = "";
            public string descr = "";
            public string dllFile = "";
            public Type type = null;
        }
        /// <summary>
        /// Static and shared by every caller, and filled only by LerDll and AddComponente.
        /// </summary>
        static readonly List<ComponentInfo> list = new List<ComponentInfo>();
        private static bool ExisteID(string ID)
        {
            foreach (ComponentInfo i in list)
            {
                if (i.nome == ID) return true;
            }
            return false;
        }
        /// <summary>
        /// Retorna o número de conexões encontradas na dll
        /// </summary>
        private static int LerDll(string dllFile)
        {

            AssemblyName aName = null;
            Assembly assem = null;

            try
            {
                // Any load failure, such as a file that is not a .NET assembly, counts the file as
                // giving zero components.
                aName = AssemblyName.GetAssemblyName(dllFile);
                assem = Assembly.Load(aName);
            }
            catch
            {
                return 0;
            }
            Type tipoInterface = typeof(IGalmerenPluginComponente10);
            int retorno = 0;

            if (assem != null)
            {
                Type[] types = { };
                try
                {
                    types = assem.GetTypes();
                }
                catch
                {
                    return 0;
                }
                foreach (Type type in types)
                {
                    // The match is made by the interface's full name.
                    if (type.GetInterface(tipoInterface.FullName) != null)//achamos a interface IConn
                    {
                        try
                        {
                            // A throwaway instance is created only to read its name, ID and
                            // description; GetInstance creates the real objects later.
                            IGalmerenPluginComponente10 objAux = (IGalmerenPluginComponente10)Activator.CreateInstance(type);
                            ComponentInfo i = new ComponentInfo();
                            i.button = objAux.GetNome();
                            i.nome = objAux.GetID();
                            i.descr = objAux.GetDescricao();
                            i.dllFile = dllFile;
                            i.type = type;
                            // IDs must be unique: a second type with an ID already in the list is
                            // reported and not stored.
                            if (!ExisteID(i.nome)) list.Add(i);
                            else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("PluginIDDuplo",173) + i.nome, null);
                            retorno++;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return retorno;
        }
        #endregion

        #region internas
        /// <summary>
        /// Registers a type without a DLL path; unlike LerDll it adds the entry without checking
        /// for a repeated ID.
        /// </summary>
        public static void AddComponente(Type type)
        {
            try
            {
                IGalmerenPluginComponente10 objAux = (IGalmerenPluginComponente10)Activator.CreateInstance(type);
                ComponentInfo i = new ComponentInfo();
                i.button = objAux.GetNome();
                i.nome = objAux.GetID();
                i.descr = objAux.GetDescricao();
                i.dllFile = "";
                i.type = type;
                list.Add(i);
            }
            catch
            {
                DorviNia.TsShowDialog.Message("ERRO registrando conexão em cComponents", null);
            }
        }
        #endregion
    }
}
