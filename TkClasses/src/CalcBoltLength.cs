/*
 * Chooses a catalogue bolt length for a joint. It sums the grip, the washers, one or two nuts and
 * an end allowance, then picks the next size up in a fixed length table. Built from a diameter
 * alone, it sets only the diameter label and the allowance. Built from a bolt group, it also reads
 * the grip, the thread, nut and washer heights from the model catalogue, and the washer and nut
 * options. Calcula runs CalcNumWashers and CalcComprimento in a loop until a table length holds
 * the recomputed stack, then stores the result in BoltStr, which FullName prefixes.
 */
namespace TkClasses
{
    using System;
    using TkBolts;

    public class CalcBoltLength
    {
        public static string Default_BoltPrefix = "PARAF";
        public static string Default_NutPrefix = "PORCA";
        public static string Default_WasherPrefix = "ARR";

        /// <summary>
        /// These fields copy the static defaults when an instance is constructed, so a later change
        /// to a Default_ value does not reach existing instances.
        /// </summary>
        public string BoltPrefix = Default_BoltPrefix;
        public string NutPrefix = Default_NutPrefix;
        public string WasherPrefix = Default_WasherPrefix;

        public string FullName
        {
            get { return BoltPrefix + " " + BoltStr; }
        }

        /// <summary>
        /// All lengths are compared against Tamanhos, so they must share its unit. Thread, NutDim
        /// and WasherDim stay 0 when the catalogue lacks an entry.
        /// </summary>
        public double Grip = 0;
        public double Thread = 0;
        public double NutDim = 0;
        public double WasherDim = 0;
        public double ExtraLength = 0;
        public bool UseBackWasher = false;
        public bool UseFrontWasher = true;
        /// <summary>
        /// When false, CalcComprimento also requires the bolt to reach the back washer plus the
        /// grip plus Thread − 3.
        /// </summary>
        public bool materialInThread = true;
        public bool UseTwoNuts = false;
        public string DiamName = "";
        public string BoltMaterial = "??";
        public string NutMaterial = "??";
        public string WasherMaterial = "??";
        /// <summary>
        /// Stays "??" until Calcula sets it to "&lt;DiamName&gt;X&lt;length name&gt;", or to
        /// "&lt;DiamName&gt;X ??" when the base stack is already longer than every table entry.
        /// </summary>
        public string BoltStr = "??";

        /// <summary>
        /// Entries must stay in ascending order, because FindNextLength returns the first entry
        /// longer than the request. Each Tamanho is its Nome in inches times 25.4, e.g. "1.1/4" →
        /// 1.25 × 25.4 = 31.75.
        /// </summary>
        private TamanhoParafuso[] Tamanhos = new TamanhoParafuso[]{
                new TamanhoParafuso("1.1/4", 31.75),
                new TamanhoParafuso("1.1/2", 38.1),
                new TamanhoParafuso("1.3/4", 44.45),
                new TamanhoParafuso("2", 50.8),
                new TamanhoParafuso("2.1/4", 57.15),
                new TamanhoParafuso("2.1/2", 63.5),
                new TamanhoParafuso("2.3/4", 69.85),
                new TamanhoParafuso("3", 76.2),
                new TamanhoParafuso("3.1/4", 82.55),
                new TamanhoParafuso("3.1/2", 88.9),
                new TamanhoParafuso("3.3/4", 95.25),
                new TamanhoParafuso("4", 101.6),
                new TamanhoParafuso("4.1/4", 107.95),
                new TamanhoParafuso("4.1/2", 114.3),
                new TamanhoParafuso("4.3/4", 120.65),
                new TamanhoParafuso("5", 127),
                new TamanhoParafuso("5.1/4", 133.35),
                new TamanhoParafuso("5.1/2", 139.7),
                new TamanhoParafuso("5.3/4", 146.05),
                new TamanhoParafuso("6", 152.4)};



        public CalcBoltLength(double boltDiam)
        {
            // Formats the diameter with two decimals, e.g. 16 → "16.00" under the current culture.
            // The bolt-group constructor may replace this with the catalogue diameter name.
            DiamName = boltDiam.ToString("N2");
            ExtraLength = CalcExtraLength(boltDiam);
        }

        public CalcBoltLength(TkBoltGroup bolt)
            : this(bolt.Diam)
        {
            // The chained constructor has already set DiamName and ExtraLength before this body
            // runs.
            Grip = bolt.CalcComprimentoParafuso();
            
            string actVal = bolt.Material.MaterialName;
            // The bolt's material name is the key used to look up the bolt standard. The boolean
            // result is ignored; any height not found stays 0, and Calcula refuses to compute
            // while Thread is 0.
            GetDimensoesParafuso(actVal, bolt.Diam, out Thread, out NutDim, out WasherDim, out DiamName, out NutMaterial, out WasherMaterial);

            materialInThread = bolt.Config.ThreadInMaterial;
            UseBackWasher = bolt.Config.ArruelaAnterior;
            UseFrontWasher = bolt.Config.ArruelaPosterior;

            UseTwoNuts = bolt.Config.SegundaPorca;
        }
      
        /// <summary>
        /// Sets every out value to 0 or "??" first, then fills in each one the catalogue provides.
        /// It returns true only when the thread, nut and washer heights were all found.
        /// </summary>
        private bool GetDimensoesParafuso(String standard, double diam, out double Thread, out double Porca, out double Arruela,
                                          out string dName, out string nutStandard, out string washerStandard)
        {
            Thread = 0;
            Porca = 0;
            Arruela = 0;
            dName = diam.ToString("N2");
            nutStandard = "??";
            washerStandard = "??";
            BoltStandard bStd = TkModel.Current.Tabelas.BoltCatalogo.FindBoltStandard(standard);
            if (bStd != null)
            {
                washerStandard = bStd.WStandard.Nome; 
                nutStandard = bStd.NStandard.Nome;
                
                //Acha o diametro correspondente na tabela... 
                var diamName = GetDiamName(standard, diam);

                if (diamName != null)
                {
                    dName = diamName;
                    Bolt blt = bStd.FindBolt(diamName);
                    if (blt != null)
                        Thread = blt.Thread;

                    Nut Nt = TkModel.Current.Tabelas.BoltCatalogo.FindNut(nutStandard, diamName);
                    if (Nt != null)
                        Porca = Nt.Altura;

                    Washer w = TkModel.Current.Tabelas.BoltCatalogo.FindWasher(washerStandard, diamName);
                    if (w != null)
                        Arruela = w.Altura;
                }
            }
            return Thread > 0 && Porca > 0 && Arruela > 0;
        }

        /// <summary>
        /// Returns the allowance for the last DiamMax threshold that diam strictly exceeds. For
        /// example, diam 20 exceeds 4, 7, 12 and 16, so the result is 6; diam 16 gives 5, any diam
        /// of 4 or less gives 1.5, and anything above 33 gives 10.
        /// </summary>
        private double CalcExtraLength(double diam)
        {
            double[] DiamMax = new double[] { 4, 7, 12, 16, 22, 27, 33 };
            double[] LMinOut = new double[] { 2.5, 4, 5, 6, 7, 8, 10 };
            double LMinOutPmax = 1.5;

            for (int i = 0; i < DiamMax.Length; i++)
            {
                if (diam > DiamMax[i])
                    LMinOutPmax = LMinOut[i];
            }
            return LMinOutPmax;
        }

        /// <summary>
        /// The comparison is strict, so an exact match moves up one size. A compr at or beyond
        /// 152.4 yields false with a null paraf.
        /// </summary>
        private bool FindNextLength(double compr, out TamanhoParafuso paraf)
        {
            foreach (TamanhoParafuso t in Tamanhos)
            {
                if (t.Tamanho > compr)
                {
                    paraf = t;
                    return true;
                }
            }

            paraf = null;
            return false;
        }

        /// <summary>
        /// Stack length for a given washer count. Example: Grip 20, WasherDim 3, NutDim 10,
        /// ExtraLength 6, one front washer, no back washer and one nut give 20 + 3 + 10 + 6 = 39.
        /// </summary>
        private double CalcComprimento(int numWashers)
        {
            double comprTotal = 0;

            if (UseBackWasher)
                comprTotal += WasherDim;

            comprTotal += Grip;

            //tem as arruelas de montagem.
            comprTotal += numWashers * WasherDim;

            if (UseTwoNuts)
                comprTotal += NutDim * 2;
            else
                comprTotal += NutDim;

            comprTotal += ExtraLength;

            // With the material outside the thread, the length is raised to at least back washer +
            // grip + Thread − 3 whenever that is larger.
            if (!materialInThread)
            {
                double temp = 0;
                if (UseBackWasher)
                    temp += WasherDim;

                temp += Grip;
                temp += Thread - 3;

                comprTotal = Math.Max(comprTotal, temp);
            }

            return comprTotal;
        }

        /// <summary>
        /// Starts from the front washer count and adds washers until back washer + grip + washers
        /// reaches compr − Thread + 3. Example: Grip 20, WasherDim 3, compr 44.45 and Thread 30
        /// give a target of 17.45; the grip alone already passes it, so the count stays at 1.
        /// </summary>
        private int CalcNumWashers(double compr)
        {

            int numWashers = 0;

            if (UseFrontWasher)
                numWashers = 1;

            double afterGrip = 0;
            if (UseBackWasher)
                afterGrip += WasherDim;

            afterGrip += Grip;

            double temp3 = compr - Thread + 3;

            // A WasherDim of 0 adds no washers here.
            while (WasherDim > 0 && afterGrip + numWashers * WasherDim < temp3)
                numWashers++;

            return numWashers;
        }

        /// <summary>
        /// Fails with "??" when Thread is 0. Otherwise it takes the smallest table length above the
        /// base stack, recounts washers for that length and recomputes the stack, and accepts the
        /// length only if the stack is strictly shorter, moving up a size otherwise. Example: stack
        /// 39 → 44.45 ("1.3/4"); if the recount still gives 39, the result is DiamName + "X1.3/4".
        /// Running out of sizes inside the loop returns false and leaves BoltStr unchanged.
        /// </summary>
        public bool Calcula(out string boltLength, out int numWashers)
        {

            numWashers = 0;

            if (UseFrontWasher)
                numWashers = 1;

            boltLength = "??";

            if (Thread == 0)
                return false;

            double compr = CalcComprimento(numWashers);

            TamanhoParafuso paraf;
            if (FindNextLength(compr, out paraf))
            {
                bool ok = false;
                while (!ok)
                {
                    double temp = paraf.Tamanho;

                    numWashers = CalcNumWashers(temp);
                    double compr2 = CalcComprimento(numWashers);

                    ok = (compr2 < temp);

                    if (!ok)
                    {
                        if (!FindNextLength(temp, out paraf))
                            return false;
                    }

                }


                boltLength = DiamName + "X" + paraf.Nome;
                BoltStr = boltLength;
                return true;
            }
            else
            {
                BoltStr = DiamName + "X ??";
                return false;
            }
        }

        /// <summary>
        /// Pairs a length label with its numeric length for the Tamanhos table.
        /// </summary>
        private class TamanhoParafuso
        {
            public string Nome;
            public double Tamanho;

            public TamanhoParafuso(string nome, double tam)
            {
                Nome = nome;
                Tamanho = tam;
            }
        }

        /// <summary>
        /// Returns the name of the first catalogue diameter for the standard that lies within 0.1
        /// of diam, or null when none is that close.
        /// </summary>
        private static string GetDiamName(string standard, double diam)
        {
            var ret = TkModel.Current.Tabelas.BoltCatalogo.ListDiametrosBoltStandard(standard);
            
            foreach (var item in ret)
            {
                if (Math.Abs(item.diam - diam) < 0.1)
                    return item.nome;
            }
                return null;
        }
    }
}
