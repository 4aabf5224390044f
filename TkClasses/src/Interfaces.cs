using System;
using System.IO;

namespace TkClasses
{
    public delegate void DelegateAtualizaTitulo();

    /// <summary>
    /// With no access modifier this interface is internal, so only this assembly sees it.
    /// </summary>
    interface ICreateBitola
    {
        bool IsTheShape(string shape);
        WeldeTia.TkBitola CreateTkBitola(string bit, string line,
            double CmFactor, double area);
    }

    /// <summary>
    /// Load must read the same fields, in the same order and types, that Save wrote.
    /// </summary>
    public interface ILoadSaveClass
    {
        bool Load(BinaryReader reader);
        bool Save(BinaryWriter writer);
    }

    public interface ISelectableGraph
    {
        void DoubleClick();
    }

    /// <summary>
    /// Interface que indica que a classe implementa os métodos necessários para um componente
    /// de um pluggin <br/>
    /// Relacionado com a classe TkComponent
    /// </summary>
    public interface IGalmerenPluginComponente10
    {
        string GetNome();
        string GetID();
        string GetDescricao();

        void Executa(TkPlugin tkPlugin);

        void CallForm();
        void CallFormPadrao();

        System.Boolean Inicializa(TkComponent tkcomponent, TkPlugin tkPlugin);
        void RegistraVariaveis();
        void Atualiza();
        devDept.Geometry.Point3D InsertPoint();

        void UndoConnection();
        void RedoConnection();
        /// <summary>
        /// The backup is typed as object, so RestauraBackupVariaveis must cast it back to whatever
        /// GetBackupVariaveis produced.
        /// </summary>
        System.Object GetBackupVariaveis();
        void RestauraBackupVariaveis(System.Object backup);
    }

    /// <summary>
    /// Interface que indica que o objeto implementa o método para ser executado pelo programa ao chamar o PlugIn
    /// Métodos generalizados, que podem ser usados por mais de um componente, utilizam essa interface
    /// </summary>
    public interface IGalmerenPlugin
    {
        string GetDescricao();
        void Executa(TkPlugin tkPlugin);
    }
}
