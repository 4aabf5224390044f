/*
 * Holds one bolt's head diameter, head height and thread value for a Diametro; BoltStandard stores
 * these and copies them through GetCopy.
 */
namespace TkBolts
{
    public class Bolt
    {
        protected Diametro  diam;
        protected double    diamHead;
        protected double    espHead;
        protected double    thread = 0.0;

        public Bolt()
        {
            diam = null;
        }
        public Bolt (Diametro diam, double diamHead, double espHead, double thread)
        {
            this.diam = diam;
            this.diamHead = diamHead;
            this.espHead = espHead;
            this.thread = thread;
        }

        /// <summary>
        /// The copy has its own numeric fields but the same Diametro instance, so changes to that
        /// Diametro's fields show in both bolts.
        /// </summary>
        public Bolt GetCopy() => new Bolt (diam, diamHead, espHead, thread);

        public Diametro BoltDiametro => diam;

        public double HeadDiam
        {
            get => diamHead;
            set => diamHead = value;
        }
        public double HeadAlt
        {
            get => espHead;
            set => espHead = value;
        }
        public double Thread
        {
            get => thread;
            set => thread = value;
        }
    }
}
