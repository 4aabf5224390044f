/*
 * Computes the current model's total weight on each read by building a new material list from the
 * model's objects.
 */
namespace TkClasses
{
    public class CalcPesoTotalModelo
    {
        public static double PesoTotal
        {
            get
            {
                TkModel modelo = TkModel.Current;
                TkListaMaterial lista = new TkListaMaterial(modelo, modelo.TkObjects.GetListTkObject);

                return lista.PesoTotal;
            }
        }
    }
}
