/*
 * Connects a named list of weld configurations to a set of WinForms controls. The constructor
 * loads the list from a fixed file and subscribes to the combo box's selection change. Choosing a
 * name copies that weld's stored values into the controls. Save builds a weld from the controls
 * and stores it under the combo text, and Delete removes the entry under that text. Both then
 * rebuild the combo items, but only SaveList writes the list back to the file.
 */
using System.Windows.Forms;
using TkWelds;
using DorviNia;

namespace TkClasses
{
	internal class ComboWeldConfigList
	{
		WeldConfigList weldConfigList;
		ComboWeldControls weldControls;

		internal class ComboWeldControls
		{
			public ComboBox comboWeldsList { get; set; }

            public TsTextBoxDouble SizeAbove { get; set; }
            public TsTextBoxDouble SizeBelow { get; set; }
            public TsTextBoxDouble AngleAbove { get; set; }
            public TsTextBoxDouble AngleBelow { get; set; }

            public WeldComboBox TypeAbove { get; set; }
            public WeldComboBox TypeBelow { get; set; }
			public TextBox tbRefText { get; set; }
			public TextBox tbPrefixAbove { get; set; }
			public TextBox tbPrefixBelow { get; set; }
		}

		/// <summary>
		/// The same absolute path is used for loading in the constructor and for writing in
		/// SaveList, so changes from Save or Delete reach disk only when SaveList is called.
		/// </summary>
		public static readonly string FileName = @"C:\Zalnovan\WeldConfigList.dat";

        internal ComboWeldConfigList(ComboWeldControls weldControls)
        {
			this.weldControls = weldControls;
            // The combo box items are not filled here; they are filled only when
            // AtualizaComboBoxItems runs, which Save and Delete call.
            ReadFromFileOrCreateNew();

			weldControls.comboWeldsList.SelectedIndexChanged += ComboWeldsList_SelectedIndexChanged;
		}

		void ReadFromFileOrCreateNew()
        {
            weldConfigList = new WeldConfigList();
            weldConfigList.LoadFromFile(FileName);
        }

		public void SaveList()
        {
            weldConfigList.SaveToFile(FileName);
        }

		public void AtualizaComboBoxItems()
        {
			// Clearing first means each call leaves one item per returned name instead of
			// appending to earlier entries.
			weldControls.comboWeldsList.Items.Clear();
			string[] names = weldConfigList.GetWeldConfigNames();
			foreach (string name in names)
				weldControls.comboWeldsList.Items.Add(name);
		}

		// em weldControls.comboWeldsList.Text pega o nome da solda e grava a configuração dos controles
		public void Save()
        {
			TkSolda weld = new TkSolda() 
			{ 
				Above = new LadoDaSolda() 
				{ 
					Size = weldControls.SizeAbove.Number, 
					Angle = weldControls.AngleAbove.Number,
					Type = weldControls.TypeAbove.SelectedType(),
					PrefixLine = weldControls.tbPrefixAbove.Text
				},
				Below = new LadoDaSolda()
				{ 
					Size = weldControls.SizeBelow.Number, 
					Angle = weldControls.AngleBelow.Number,
					Type = weldControls.TypeBelow.SelectedType(),
					PrefixLine = weldControls.tbPrefixBelow.Text
				},
				ReferenceText = weldControls.tbRefText.Text
			};
			// The combo box text is the key, and Delete and the selection handler look up entries
			// by that same text.
			weldConfigList.Add(weldControls.comboWeldsList.Text, weld);
			AtualizaComboBoxItems();
		}

		public void Delete()
        {
			weldConfigList.Delete(weldControls.comboWeldsList.Text);
			AtualizaComboBoxItems();
		}

		void ComboWeldsList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			TkSolda solda = weldConfigList.FindSoldaName(weldControls.comboWeldsList.Text);
			// If no stored weld matches the name, the controls keep their current values.
			if (solda != null)
            {
				weldControls.SizeAbove.Number = solda.Above.Size;
				weldControls.SizeBelow.Number = solda.Below.Size;

				weldControls.AngleAbove.Number = solda.Above.Angle;
				weldControls.AngleBelow.Number = solda.Below.Angle;

				weldControls.TypeAbove.SetType(solda.Above.Type);
				weldControls.TypeBelow.SetType(solda.Below.Type);

				weldControls.tbRefText.Text = solda.ReferenceText;
				weldControls.tbPrefixAbove.Text = solda.Above.PrefixLine;
				weldControls.tbPrefixBelow.Text = solda.Below.PrefixLine;
			}
		}
	}
}
