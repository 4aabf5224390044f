/*
 * Pairs a diameter's lookup name with its numeric value; catalog entries share these instances.
 */
namespace TkBolts
{
    public class Diametro
    {
        public string   nome;
        public double   diam;

        public Diametro (string nome, double diam)
        {
            this.nome = nome;
            this.diam = diam;
        }

        public Diametro ()
        {
        }
    }
}
