using devDept.Geometry;
using TsDraft;

namespace TkClasses
{
    /// <summary>
    /// Base class for interactive commands; each AskFor method clears earlier prompt state and
    /// connects one viewport callback to a virtual handler.
    /// </summary>
    public abstract class TkCommand
    {
        protected TkViewPortBase vp;

        protected TkCommand(TkViewPortBase vp)
        {
            this.vp = vp;
        }

        /// <summary>
        /// Inicializa as variáreis de seleção de linha
        /// </summary>
        /// <param name="help"></param>
         protected void AskForLine(string help)
        {
            // Clearing first makes sure only one kind of input is pending at a time.
            vp.ClearAllPreviousCommandData(true);

            vp.gettingLine = true;
            vp.GetLineFunc = new DelegateGetLine(LineDefined);
            vp.HelpToUser = help;
        }

        /// <summary>
        /// Inicializa as variáreis de seleção de ponto único
        /// </summary>
        /// <param name="help"></param>
         protected void AskForPoint(string help)
         {
             vp.ClearAllPreviousCommandData(true);

             vp.gettingPoint = true;
             vp.GetPointFunc = new DelegateGetPoint(PointDefined);
             vp.HelpToUser = help;
         }
         /// <summary>
         /// Inicializa as variáreis de seleção de entity único
         /// </summary>
         /// <param name="help"></param>
         protected void AskForEntitySelection(string help)
         {
             vp.ClearAllPreviousCommandData(true);

             vp.SelectSingleEntity = new DelegateSelectSingleEntity(EntitySelected);
             vp.HelpToUser = help;
         }

         protected void AskForPolyline(string help)
         {
             vp.ClearAllPreviousCommandData(true);

             vp.drawingPolyLine = true;
             vp.GetPolylineFunc = new DelegateGetPolyline(PolylineDefined);
             vp.HelpToUser = help;
         }


        /// <summary>
        /// Inicializa variáveis para definir área retangular de desenho
        /// </summary>
        /// <param name="help"></param>
         protected void AskForPositioningRectArea(string help,double dx,double dy)
        {
            
            vp.ClearAllPreviousCommandData(true);

            vp.gettingRectArea = true;
            // Shares GetPointFunc with AskForPoint, but sends the result to
            // PositioningRectAreaDefined.
            vp.GetPointFunc = new DelegateGetPoint(PositioningRectAreaDefined);
            vp.HelpToUser = help;
            vp.RectAreaDx = dx;
            vp.RectAreaDy = dy;
        }

        protected void AskForDefineReactArea(string help, bool acceptFreePoint)
        {

            vp.ClearAllPreviousCommandData(true);

            vp.drawingRect = true;
            vp.GetRectAreaFunc = new DelegateGetLine(RectAreaDefined);
            vp.HelpToUser = help;
            vp.AccepFreePoint = acceptFreePoint;
        }

        /// <summary>
        /// Inicializa variáveis para definição de plano de corte
        /// </summary>
        /// <param name="help"></param>
        protected void AskForAPlane(string help)
        {
            vp.ClearAllPreviousCommandData(true);

            vp.gettingPlane = true;
            vp.GetPlaneFunc = new DelegateGetPlane(PlaneDefined);
            vp.HelpToUser = help;

        }

        /// <summary>
        /// By default the handlers end the command by setting ClearCommands to true.
        /// </summary>
        protected virtual void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;
        }

        protected virtual void RectAreaDefined(Point3D p1,Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;
        }

        protected virtual void PointDefined(Point3D pto, out bool ClearCommand)
        {
            ClearCommand = true;
        }

        protected virtual void EntitySelected(devDept.Eyeshot.Entities.Entity ent)
        {
        }

        protected virtual void PolylineDefined(devDept.Eyeshot.Entities.LinearPath lp)
        {
        }

        protected virtual void PositioningRectAreaDefined(Point3D p1, out bool ClearCommands)
        {
            ClearCommands = true;
        }
        /// <summary>
        /// Método acessório para plano de corte (definição da ferramenta)
        /// </summary>
        /// <param name="NormalVector">Normal vector</param>
        /// <param name="pto">Ponto normal</param>
        protected virtual void PlaneDefined(Vector3D NormalVector, Point3D pto)
        { }
         
    }
}
