/*
 * Decides whether an entity may be selected. The answer is yes when SelectAll is on, or when the
 * data is neither TkObject nor TkSolda. Otherwise the data's exact type must be listed in Filtro.
 */
using System.Linq;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
  public static class FiltroSelecao
  {
    public static bool SelectAll { get; set; } = true;
    public static  System.Type[] Filtro {get; set; } = null;

    public static bool FiltroOk(Entity ent)
    {
      if (SelectAll) return true;

      if (ent.EntityData is TkObject ||
          ent.EntityData is TkSolda)
          return Filtro.Contains(ent.EntityData.GetType());
      return true;
    }
  }
}
