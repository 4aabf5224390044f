/*
 * Compiles a small plug-in class from source, copies the assembly into the first plug-ins folder,
 * and checks that the component loader lists it by ID and by button name. It then creates a model
 * and a viewport, wraps the loaded instance in a TkComponent, repeats its execution and invokes
 * the newest global work item. The plug-in's Executa stores the model it is handed in AppDomain
 * data, and the test expects that to be the model it created.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using DorviNia;
using Microsoft.CSharp;
using Tests.Helpers;
using TkClasses;
using Xunit;

namespace Tests.Licence
{
    /// <summary>
    /// A plug-in compiled here into the plug-ins folder the code names (Preferencias.ligacoesPath),
    /// loaded by Components.LerComponentes and run through a TkComponent and a TkPlugin.
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// Only Executa has an effect: it stores tkPlugin.Model under a fixed AppDomain key so the
        /// test can read back which model the plug-in saw. Inicializa returns true, and every other
        /// member is empty or returns null.
        /// </summary>
        const string Source = @"
using TkClasses;
public class TestConnection : IGalmerenPluginComponente10
{
    public string GetNome() { return ""Test button""; }
    public string GetID() { return ""TestConnection.ID""; }
    public string GetDescricao() { return ""Test connection""; }
    public void Executa(TkPlugin tkPlugin) { System.AppDomain.CurrentDomain.SetData(""TestConnection.Model"", tkPlugin.Model); }
    public void CallForm() { }
    public void CallFormPadrao() { }
    public bool Inicializa(TkComponent tkcomponent, TkPlugin tkPlugin) { return true; }
    public void RegistraVariaveis() { }
    public void Atualiza() { }
    public devDept.Geometry.Point3D InsertPoint() { return null; }
    public void UndoConnection() { }
    public void RedoConnection() { }
    public object GetBackupVariaveis() { return null; }
    public void RestauraBackupVariaveis(object backup) { }
}";

        [Fact]
        public void PluginFromTheFolderIsLoadedAndRun()
        {
            // Only the first configured plug-ins path is used; CreateDirectory does nothing when
            // the folder already exists.
            string dir = Preferencias.ligacoesPath[0];
            Directory.CreateDirectory(dir);
            // The compiler turns backslashes into folders, so it writes elsewhere and the file is copied in.
            string built = Path.Combine(Path.GetTempPath(), "TestConnection.dll");
            var parameters = new CompilerParameters { OutputAssembly = built };
            // Each type stands for the assembly that defines it, so the compiler receives every
            // reference the plug-in source needs.
            foreach (Type t in new[] { typeof(object), typeof(TkModel), typeof(ITsLoadSave_R1), typeof(TsDraft.DelegateDoWork), typeof(devDept.Geometry.Point3D) })
                parameters.ReferencedAssemblies.Add(t.Assembly.Location);
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, Source);
            // Compiler errors are joined into the assertion message, so a failed build shows why
            // it failed.
            Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));
            // Overwrite is true, so a copy left by an earlier run is replaced.
            File.Copy(built, Path.Combine(dir, "TestConnection.dll"), true);

            Dialogs.AutoClose(Components.LerComponentes);
            Assert.Contains("TestConnection.ID", Components.GetListNomes());
            Assert.Contains("Test button", Components.GetListNomesButton());

            // A model is created and then a viewport, in that order, as a fresh start does; the
            // viewport instance is not kept.
            TkModel model = new TkModel();
            new TkViewPort();
            var component = new TkComponent(Components.GetInstance("TestConnection.ID"));
            component.RepeatExecution();
            // Invokes the last entry of the model's global work list; the assertion below expects
            // this to reach Executa with this model.
            model.ListGlobalDoWork.Last()();
            Assert.Same(model, AppDomain.CurrentDomain.GetData("TestConnection.Model"));
        }
    }
}
