/*
 * Holds process-wide preferences in one private PrefData instance. Every static property only
 * reads or writes the matching PrefData member, so a value set anywhere is seen by all later
 * readers. Defaults are: mirror checking off, mesh saving on, both failure colors black, every
 * warning flag off, and fixed default locations for help, pending items and connection folders.
 */
using System.Drawing;
using devDept.Geometry;

namespace TkClasses
{
    public static class Preferencias
    {
        /// <summary>
        /// Single backing instance; the static wrappers hold no state of their own.
        /// </summary>
        private static readonly PrefData pref = new PrefData();

        /// <summary>
        /// Private nested class, so these settings can only be reached through the static wrappers.
        /// </summary>
        class PrefData
        {
            internal bool checkMirror { get; set; } = false;
            public string helpPath { get; set; } = @"\\server\sistema$\Galmeren arquivos\Galmeren.mht";
            public string pendenciasPath { get; set; } = @"\\server\sistema$\Galmeren arquivos\pendencias.txt";
            public string[] ligacoesPath { get; set; } = new string[] { @"C:\Galmeren"};
            public bool SalvarMeshes { get; set; } = true;
            public Color FailBooleanColor { get; set; } = Color.Black;
            public Color FailBoltDimensionColor { get; set; } = Color.Black;
            public bool showWarningBooleanOperations { get; set; } = false;
            public bool showWarningMaterialNotFoud { get; set; } = false;
            public bool showWarningProfileNotFound { get; set; } = false;
            public bool showWarningBoltSizes { get; set; } = false;
            public bool showWarningBeamTooShort { get; set; } = false; 
        }

        internal static bool checkMirror
        {
            set => pref.checkMirror = value;
            get => pref.checkMirror; 
        }

        /// <summary>
        /// Setters store whatever is passed, null included, without checks.
        /// </summary>
        public static string helpPath
        {
            set => pref.helpPath = value;
            get => pref.helpPath; 
        }

        public static string pendenciasPath
        {
            set => pref.pendenciasPath = value;
            get => pref.pendenciasPath;
        }

        /// <summary>
        /// The getter returns the stored array itself, so changing an element changes the
        /// preference without calling the setter.
        /// </summary>
        public static string[] ligacoesPath
        {
            set => pref.ligacoesPath = value;
            get => pref.ligacoesPath;
        }

        public static bool SalvarMeshes
        {
            set => pref.SalvarMeshes = value;
            get => pref.SalvarMeshes;
        }

        public static Color FailBooleanColor
        {
            set => pref.FailBooleanColor = value;
            get => pref.FailBooleanColor;
        }

        public static Color FailBoltDimensionColor
        {
            set => pref.FailBoltDimensionColor = value;
            get => pref.FailBoltDimensionColor;
        }


        public static bool showWarningBooleanOperations
        {
            set => pref.showWarningBooleanOperations = value;
            get => pref.showWarningBooleanOperations;
        }

        public static bool showWarningMaterialNotFoud
        {
            set => pref.showWarningMaterialNotFoud = value;
            get => pref.showWarningMaterialNotFoud;
        }

        public static bool showWarningProfileNotFound
        {
            set => pref.showWarningProfileNotFound = value;
            get => pref.showWarningProfileNotFound;
        }

        public static bool showWarningBoltSizes
        {
            set => pref.showWarningBoltSizes = value;
            get => pref.showWarningBoltSizes;
        }

        public static bool showWarningBeamTooShort
        {
            set => pref.showWarningBeamTooShort = value;
            get => pref.showWarningBeamTooShort;
        }
    }
}
