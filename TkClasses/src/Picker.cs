using System;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
	/// <summary>
	/// Classe para facilitar a criação de comandos nos ViewPorts que requerem a seleção de um objeto. 
	/// Para utilizar, basta criar uma nova classe que herda de Picker e redefinir os métodos que correspondem ao término dos Pickers
	/// Criar uma variável dentro do  form para receber o Picker
	/// Para dar inicio ao Picker basta Criar uma nova iníncia dessa classe e informar os parâmetros exigidos pelo construtor
	/// </summary>
	public class Picker
	{
		TkModel model;
		TkViewPort vp;
		public enum PickerEnum {Object, Line, Point}
		string userHelp;

		public Picker(TkModel model, TkViewPort vp, string userHelp, PickerEnum tipo)
		{
			this.model = model;
			this.vp = vp;
			this.userHelp = userHelp;
			Start(tipo);
		}

		/// <summary>
		/// Uses the main viewport, so at least one viewport must exist.
		/// </summary>
		public Picker(TkModel model, string userHelp, PickerEnum tipo)
		{
			this.model = model;
			this.vp = model.ViewPorts.GetMainTkViewPort();
			this.userHelp = userHelp;
			Start(tipo);
		}

		/// <summary>
		/// Método para dar início ao Picker do tipo definido no construstor da classe, Object, Line ou Point
		/// </summary>
		private void Start(PickerEnum tipo)
		{
			// Clears any command in progress so its callbacks do not compete with this picker's.
			vp.ClearAllPreviousCommandData(true);
			switch(tipo)
			{
				case PickerEnum.Object:
					vp.SelectSingleEntity = new TsDraft.DelegateSelectSingleEntity(WhenObjSelected);
					break;
				case PickerEnum.Line:
					vp.gettingLine = true;
					vp.GetLineFunc = new TsDraft.DelegateGetLine(WhenLineDefined);
					break;
				case PickerEnum.Point:
					vp.gettingPoint = true;
					vp.GetPointFunc = new TsDraft.DelegateGetPoint(WhenPointSelected);
					break;
			}
			// The cancel handler is set for every picker type; point and line handlers clear it
			// when they finish.
			vp.GetSelectCanceledFunc = new TsDraft.DelegateSelectCanceled(IfSelecCanceled);
			vp.HelpToUser = userHelp;
		}

		/// <summary>
		/// Evento disparado ao finalizar o PointPicker
		/// </summary>
		private void WhenPointSelected(devDept.Geometry.Point3D p, out bool ClearCommands)
		{
			// Asks the viewport to drop the command once the point is taken; the help text stays
			// set.
			ClearCommands = true;
			vp.GetSelectCanceledFunc = null;
			PointSelected(p);
		}

		/// <summary>
		/// Evento disparado ao finalizar o LinePicker
		/// </summary>
		private void WhenLineDefined(devDept.Geometry.Point3D p1, devDept.Geometry.Point3D p2, out bool ClearCommands)
		{
			ClearCommands = true;
			vp.GetSelectCanceledFunc = null;
			LineSelected(p1, p2);
			vp.HelpToUser = "";
		}

		/// <summary>
		/// Evento disparado ao finalizar o ObjectPicker
		/// </summary>
		private void WhenObjSelected(Entity ent)
		{
			// An entity without a TkObject in EntityData goes to InvalidSelection instead.
			if (ent.EntityData is TkObject)
				TkObjectSelected(ent.EntityData as TkObject);
			else
				InvalidSelection();
			vp.HelpToUser = "";
		}

		/// <summary>
		/// Evento para avisar que a operação foi cancelada, independente do tipo de seleção que estava sendo feita
		/// </summary>
		private void IfSelecCanceled()
		{
			SelectionWasCanceled();
			vp.HelpToUser = "";
		}

		/// <summary>
		/// Evento que dispara quando um ponto for escolhido no PointPicker
		/// </summary>
		public virtual void PointSelected(devDept.Geometry.Point3D p)
		{
		}

		/// <summary>
		/// Evento que dispara quando uma linha for escolhida no LinePicker
		/// </summary>
		public virtual void LineSelected(devDept.Geometry.Point3D p1, devDept.Geometry.Point3D p2)
		{
		}

		/// <summary>
		/// Evento que dispara quando um tkObject for escolhido no ObjectPicker e ele não é nulo
		/// </summary>
		public virtual void TkObjectSelected(TkObject tObj)
		{
		}

		/// <summary>
		/// Evento que dispara quando um objeto foi selecionado no ObjectPicker e ele não for um TkObject
		/// </summary>
		public virtual void InvalidSelection()
		{
		}

		/// <summary>
		/// Evento que dispara quando um comando foi cancelado em qualquer tipo de seleção, que envia esse comando para o PointPicker, LinePicker ou  para o ObjectPicker
		/// </summary>
		public virtual void SelectionWasCanceled()
		{
		}

	}
}
