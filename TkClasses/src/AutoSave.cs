/*
 * Decides from wall-clock minutes whether the model should be written to an auto-save file. The
 * time of the last save is taken when the object is built and again after each save. CheckAutoSave
 * is the entry point. It asks TempoEsgotado whether more than tempoMin minutes have passed. If the
 * model has a file name, it saves a copy under a generated name with mesh saving switched off for
 * that write.
 */
using System;
using DorviNia;

namespace TkClasses
{
    public class AutoSave
    {
        TkModel model;
        int tempoMin = 40;
        int numArquivos = 5;
        int ultimo = 0;

        public AutoSave(TkModel model, int tempoMin, int numArquivos)
        {
            this.model = model;
            this.tempoMin = tempoMin;
            this.numArquivos = numArquivos;
            ultimo = Agora;
        }

        public int TempoMin
        {
            get
            {
                return tempoMin;
            }
            set
            {
                tempoMin = value;
            }
        }

        public int NumArquivos
        {
            get
            {
                return numArquivos;
            }
            set
            {
                numArquivos = value;
            }
        }

        /// <summary>
        /// Minutes since midnight, 0 to 1439. Because only the clock time is used, any gap longer
        /// than a day cannot be measured.
        /// </summary>
        int Agora
        {
            get
            {
                DateTime agora = DateTime.Now;
                int m = agora.Hour * 60 + agora.Minute;
                return m;
            }
        }

        bool TempoEsgotado
        {
            get
            {
                // A negative difference means midnight has passed. For example, with ultimo at
                // 23:50 (1430) and now 00:05 (5): 5 - 1430 = -1425, plus 1440 gives 15. The test
                // is strictly greater, so with tempoMin 40 the save fires at 41 minutes.
                int decorrido = Agora - ultimo;
                if (decorrido < 0)
                    decorrido += 24 * 60;
                if (decorrido > tempoMin)
                {
                    ultimo = Agora;
                    return true;
                }
                else
                    return false;

            }
        }
        internal void CheckAutoSave()
        {
            if (TempoEsgotado)
            {
                if(!TkModelPath.IsFileNameNull)
                {
                    string newFileName = TkModelPath.GetAutoSaveFileName(model);

                    bool meshes = Preferencias.SalvarMeshes;
                    // Meshes are left out of the auto-save file, and the user's setting is put
                    // back right after the write.
                    Preferencias.SalvarMeshes = false;
                    model.SaveWithFileName(newFileName);
                    Preferencias.SalvarMeshes = meshes;
                }
                // The timer restarts even when no save happened because the model has no file name
                // yet, so the next attempt waits a full interval.
                ultimo = Agora;
            }
        }
    }
}
