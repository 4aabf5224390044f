using devDept.Eyeshot.Entities;

namespace TkClasses
{
    // Na estrutura 2D as linhas dos eixos são instâncias de LineGrid
    public class LineGrid : Line
    {
        public string nomeEixo;
        /// <summary>
        /// Keeps the axis name with the line so a grid line can be identified by its label, not
        /// only by its endpoints.
        /// </summary>
        public LineGrid(double x1, double y1, double x2, double y2, string nomeEixo)
            : base(x1, y1, x2, y2)
        {
            this.nomeEixo = nomeEixo;
        }
    } 
}
