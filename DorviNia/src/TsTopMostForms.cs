/*
 * Keeps registered forms on top and remembers the last position and size for each form class. A
 * reopened form of the same class then appears where the previous one closed. Loading a second
 * registered form of a class closes the earlier one. The dictionary is shared static state, driven
 * by the Load and FormClosed events that RegisterForm wires up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DorviNia
{
    public static class TsTopMostForms
    {
        private class FormTypeData
        {
            public System.Drawing.Point location = new System.Drawing.Point(50, 50);
            public Form lastFormOpened = null;
            public System.Drawing.Size FormSize;
        }
        private readonly static Dictionary<Type, FormTypeData> listTypeForms = new Dictionary<Type, FormTypeData>();

        public static void RegisterForm(Form form)
        {
            form.TopMost = true;
            form.Load += new EventHandler(Form_Load);
            form.FormClosed += new FormClosedEventHandler(Form_FormClosed);
        }

        /// <summary>
        /// Saving the location and size on close is what lets the next form of this type reopen in
        /// the same place.
        /// </summary>
        private static void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (sender is Form f)
            {
                if (listTypeForms.TryGetValue(f.GetType(), out FormTypeData data))
                {
                    data.lastFormOpened = null;
                    data.location = f.Location;
                    data.FormSize = f.Size;
                }
            }
        }

        /// <summary>
        /// A known type gets the saved position and size back. A new type records the form's own
        /// values, so the form's first appearance is unchanged.
        /// </summary>
        private static void Form_Load(object sender, EventArgs e)
        {
            if (sender is Form f)
            {
                if (listTypeForms.TryGetValue(f.GetType(), out FormTypeData data))
                {
                    // Closing the previous instance may update the saved bounds through FormClosed
                    // before they are applied below.
                    if (data.lastFormOpened != null)
                        data.lastFormOpened.Close();
                    data.lastFormOpened = f;
                    f.Location = data.location;
                    f.Size = data.FormSize;
                }
                else
                {
                    listTypeForms.Add(f.GetType(), new FormTypeData()
                    {
                        lastFormOpened = f,
                        location = f.Location,
                        FormSize = f.Size
                    });
                }
            }
        }
    }
}
