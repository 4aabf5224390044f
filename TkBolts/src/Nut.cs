/*
 * Holds one nut's height and outer diameter for a Diametro. The constructor takes height before
 * outer diameter; Diametro returns the outer diameter and DiametroParaf the referenced Diametro
 * object.
 */
namespace TkBolts
{
    public class Nut
    {
        protected Diametro  diam;
        protected double    espNut;
        protected double    diamNut;

        public Nut()
        {
            diam = null;
        }
        public Nut (Diametro diam, double espNut, double diamNut)
        {
            this.diam = diam;
            this.espNut = espNut;
            this.diamNut = diamNut;
        }

        public Diametro   DiametroParaf => diam;

        public double Diametro
        {
            get => diamNut;
            set => diamNut = value;
        }
        public double Altura
        {
            get => espNut;
            set => espNut = value;
        }
    }
}
