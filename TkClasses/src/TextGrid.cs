/*
 * Subclasses Eyeshot's Text without adding members; its constructor hands coordinates, string and
 * size to the base.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TkClasses
{
    public class TextGrid : devDept.Eyeshot.Entities.Text
    {
        public TextGrid(double x1, double y1, string texto, double tamTexto) : base(x1, y1, texto, tamTexto)
        {
        }
    
  
   }
}
