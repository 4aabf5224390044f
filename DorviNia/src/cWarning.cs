/*
 * Collects warnings in a shared static list and shows them in a frmWarnings window. Add stamps
 * each new warning with the caller's line number and file name, and drops any warning whose
 * message parts match one already stored. ShowWarnings opens a new window only when the count has
 * changed since the last showing, closing any earlier window first. Clear empties the list and
 * resets that count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;

namespace DorviNia
{
    public class cWarning
    {
        internal string[] message;

        public string FileName = "";
        public int LineNumber = 0;
        internal bool AlreadyShowed = false;

        /// <summary>
        /// params lets callers pass any number of message parts, and equality later compares these
        /// parts in order.
        /// </summary>
        public cWarning(params string[] message)
        {
            this.message = message;
        }

        public virtual string ActionDescr()
        {
            return null;
        }

        /// <summary>
        /// Warnings are equal when their message arrays have the same length and every element
        /// matches by string value. File, line and subclass are ignored.
        /// </summary>
        public bool EIgual(cWarning w2)
        {
            if (message.Length != w2.message.Length)
                return false;

            for (int i = 0; i < message.Length; i++)
            {
                if (message[i] != w2.message[i])
                    return false;
            }

            return true;
        }

        public virtual void Action()
        {
        }

        public string[] Message
        {
            get
            {
                return message;
            }
        }

    }

    public static class cWarnings
    {

        static frmWarnings frm { get; set; } = null;
        static List<cWarning> list { get; set; } = null;
        public static bool ShowDebugInformation { get; set; } = true;
        static int NumWarningsShowed { get; set; } = 0;

        /// <summary>
        /// Variáveis que possam servir para depuração.
        /// </summary>
        public static void Add(cWarning warning, [CallerLineNumber] int line = 0, [CallerFilePath] string fileName = "")
        {
            if (list == null)
                list = new List<cWarning>();

            if (!WarningJaExiste(warning))
            {
                // These values come from the compiler-filled caller attributes. A dropped
                // duplicate never gets them, so the stored warning keeps the location where it was
                // first added.
                warning.LineNumber = line;
                warning.FileName = Path.GetFileName(fileName);
                list.Add(warning);
            }

        }

        private static bool WarningJaExiste(cWarning w)
        {
            foreach (cWarning w2 in list)
            {
                if (w.EIgual(w2))
                    return true;
            }

            return false;
        }

        public static void ShowWarnings(bool AvisaSeNaoTemWarnings = false)
        {
            if (list != null && list.Count > 0)
            {
                // Skips reopening when the count is unchanged since the last showing. Only the
                // count is compared, not the contents.
                if (NumWarningsShowed == list.Count)
                    return;

                if (frm != null)
                    frm.Close();

                frm = new frmWarnings(list);
                frm.Show();

                NumWarningsShowed = list.Count;
            }
            else if (AvisaSeNaoTemWarnings)
                TsShowDialog.Message("No warnings to show", null);

        }

        public static void Clear()
        {
            if (list != null)
                list.Clear();

            NumWarningsShowed = 0;
        }

    }

}
