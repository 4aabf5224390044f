/*
 * Holds one washer's outer diameter and thickness for a Diametro. Unlike Nut, the constructor
 * takes the outer diameter before the thickness; Diametro returns the outer diameter, Altura the
 * thickness and DiametroParaf the Diametro object.
 */
namespace TkBolts
{
    public class Washer
    {
        protected Diametro  diam;
        protected double    diamWasher;
        protected double    espWasher;

        public Washer()
        {
            diam = null;
        }
        public Washer (Diametro diam, double diamWasher, double espWasher)
        {
            this.diam = diam;
            this.diamWasher = diamWasher;
            this.espWasher = espWasher;
        }
        public Diametro DiametroParaf => diam;

        public double Diametro
        {
            get => diamWasher;
            set => diamWasher = value;
        }
        public double Altura
        {
            get => espWasher;
            set => espWasher = value;
        }
    }
}
