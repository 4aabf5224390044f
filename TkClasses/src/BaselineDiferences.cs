/*
 * Holds the part IDs found in a baseline comparison. The model matches the baseline only when all
 * three lists are empty.
 */
namespace TkClasses
{
    using System.Collections.Generic;

    ///<summary>Diferencas encontradas entre a baseline salva e o modelo atual</summary>
    public class BaselineDiferences
    {
        /// <summary>
        /// Tells whether the IDs in the lists are TeklaID values or Identificador.ID values. The
        /// value is copied from the saved baseline.
        /// </summary>
        public bool UsingTeklaID { get; private set; }

        public List<int> PecasNaoEncontradasEmBaseLine { get; set; } = new List<int>();

        public List<int> PecasNaoEncontradasNoModel { get; set; } = new List<int>();

        public List<int> PecasComMeshDiferentes { get; set; } = new List<int>();

        public BaselineDiferences(bool UsingTeklaID)
        {
            this.UsingTeklaID = UsingTeklaID;
        }

        public bool AreEqual()
        {
            return PecasNaoEncontradasEmBaseLine.Count == 0
                && PecasNaoEncontradasNoModel.Count == 0
                && PecasComMeshDiferentes.Count == 0;
        }
    }
}
