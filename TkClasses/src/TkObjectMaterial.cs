/*
 * Stores an object's material by name and caches the TkMaterial resolved from the model's tables,
 * rebuilding the cache lazily on read. The owner is notified through MaterialWasModified when the
 * name or the material object changes. An empty name is stored as null, so both mean that no
 * material is set.
 */
namespace TkClasses
{
    //classe que armazena dados do objeto relacionados ao material
    public class TkObjectMaterial                
    {
        private TkObject tkObj;
        TkMaterial tkMat;
        string nomeMaterial = null;
        
        public TkObjectMaterial(TkObject tkObj)
        {
             this.tkObj = tkObj;
        }

        internal void AtualizaTkMaterial()
        {
            // The lookup runs only when the object has a model and a non-empty name; otherwise the
            // cache keeps its current value.
            if ((tkObj.Model != null) && (nomeMaterial != null) && (nomeMaterial != ""))
            {
                tkMat = tkObj.Model.Tabelas.FindMaterial(nomeMaterial);
            }
        }       

        /// <summary>
        /// A failed lookup leaves the cache null, so every read retries FindMaterial until the name
        /// resolves.
        /// </summary>
        public TkMaterial TKMaterial
        {
            get
            {
                if (tkMat == null)
                    AtualizaTkMaterial();

                return tkMat;
            }
        }

        //nome em texto do material
        public virtual string MaterialName
        {
            get
            {                
                return nomeMaterial;
            }
            set
            {
                // The new value is compared before "" is turned into null, so assigning "" when
                // the stored name is already null still counts as a change.
                if (value != nomeMaterial)
                    tkObj.MaterialWasModified();                

                // Clearing the cache makes the next TKMaterial read resolve the new name.
                tkMat = null;//limpa a cache

                if (value == "")
                    nomeMaterial = null;
                else
                    nomeMaterial = value;
            }
        }

        //retorna true se a o material não foi definido.
        public bool MaterialIsNull()
        {
            if (tkMat == null)
                AtualizaTkMaterial();

            return (tkMat == null);
        }

        public void SetDefault()
        {
            // Uses the first entry of the model's material table, so the owner must already have a
            // model.
            this.SetMaterial(tkObj.Model.Tabelas.TabelaMateriais.GetFirst());
        }

        //define o material associado
        public void SetMaterial(TkMaterial mat)
        {
            // Compares object references with the cache, not names. When the cache was never
            // resolved it is null, so setting the material that matches the current name still
            // notifies.
            if ((object)mat != (object)tkMat)
                tkObj.MaterialWasModified();

            if (mat == null)
            {
                nomeMaterial = null;
                tkMat = null;
            }
            else
            {
                nomeMaterial = mat.Material;
                tkMat = mat;
            }
        }
    }//fim da classe TkObjectMaterial
}
