/*
 * Declares the callback signatures and enums shared by the drawing control. These cover selection,
 * point, line, polyline and plane input, background work, status updates and entity editing.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using devDept.Graphics;
using System.Drawing;
using System.Drawing.Design;

namespace TsDraft
{
	#region Delegates

	public delegate void DelegateSelectByClick(Entity ent, bool selecionar, TipoSelecaoEnum tipo);
	public delegate void DelegateSelectSingleEntity(Entity ent);

	public delegate void DelegateSelectCanceled();
	/// <summary>
	/// Through the out flag, the handler tells the caller whether pending commands should be
	/// cleared.
	/// </summary>
	public delegate void DelegateGetPoint(Point3D pto, out bool ClearCommands);
	public delegate void DelegateGetLine(Point3D p1, Point3D p2, out bool ClearCommands);
	public delegate void DelegateGetPolyline(LinearPath lp);
	public delegate void DelegateGetPlane(Vector3D NormalVector, Point3D Pto);

	public delegate void DelegateDoWork();
	public delegate void DelegateAtualizaStatus();

	/// <summary>
	/// Receives the entity together with the TsDraft control it belongs to.
	/// </summary>
	public delegate void DelegateEditEntityFunc(Entity ent, TsDraft vp);

	#endregion Delegates

	#region Enums

	/// <summary>
	/// Selection modes passed to DelegateSelectByClick.
	/// </summary>
	public enum TipoSelecaoEnum
	{
		Pick,
		Enclosed,
		Crossing
	}

	public enum objectSnapType
	{
		EndSpecial,
		MidSpecial,
		special,
		Point,
		Intersec,
		End,
		perp,
		Mid,
		Center,
		Quad,
		Near,
		/// <summary>
		/// None is the last member.
		/// </summary>
		None
	}

	#endregion Enums
}
