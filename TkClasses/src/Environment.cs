using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Regional preset chosen in FrmPreferencias (Brazil or USA): its name and the units it
    /// brings. Choosing another preset sets its units; choosing the current one again keeps the
    /// units the user picked.
    /// </summary>
    public class Environment
    {
        public string Name { get; private set; }

        public UserUnits.LenghtUnitsEnum LengthUnit { get; private set; }
        public UserUnits.AreaUnitsEnum AreaUnit { get; private set; }
        public UserUnits.WeightUnitsEnum WeightUnit { get; private set; }
        public UserUnits.DensityUnitsEnum DensityUnit { get; private set; }

        private Environment(string name, UserUnits.LenghtUnitsEnum length, UserUnits.AreaUnitsEnum area,
            UserUnits.WeightUnitsEnum weight, UserUnits.DensityUnitsEnum density)
        {
            Name = name;
            LengthUnit = length;
            AreaUnit = area;
            WeightUnit = weight;
            DensityUnit = density;
        }

        public static Environment CreateBrasilEnvironment()
        {
            return new Environment("Brazil", UserUnits.LenghtUnitsEnum.mm, UserUnits.AreaUnitsEnum.cm2,
                UserUnits.WeightUnitsEnum.Kg, UserUnits.DensityUnitsEnum.Kg_m3);
        }

        public static Environment CreateUSAEnvironment()
        {
            return new Environment("USA", UserUnits.LenghtUnitsEnum.ft_in, UserUnits.AreaUnitsEnum.inch2,
                UserUnits.WeightUnitsEnum.lb, UserUnits.DensityUnitsEnum.lb_ft3);
        }

        // The program starts in the Brazilian preset, which matches the default UserUnits.
        public static Environment CurrentEnvironment { get; private set; } = CreateBrasilEnvironment();

        public static void SetDefault(Environment env)
        {
            if (env.Name != CurrentEnvironment.Name)
            {
                UserUnits.LengthUnit = env.LengthUnit;
                UserUnits.AreaUnit = env.AreaUnit;
                UserUnits.WeightUnit = env.WeightUnit;
                UserUnits.DensityUnit = env.DensityUnit;
            }
            CurrentEnvironment = env;
        }
    }
}
