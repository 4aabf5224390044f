using System.Collections.Generic;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    public class TkCommand_DoQuickCopyMove : TkCommand
    {
        #region construtores
        private TkCommand_DoQuickCopyMove(TkViewPort vp, TipoEnum tipo)
            : base(vp)
        {
            // The selection is taken once, when the command starts, so every repeat of the command
            // copies or moves the same objects.
            vp.Selection.GetSelecionadosParaCopyMove(out listObjects,out listPoints, out listSoldas);
            FindSelectedEntities();
            this.tipo = tipo;
            
        }
        private void FindSelectedEntities()
        {
            this.listEntities = new List<Entity>();
            foreach (Entity ent in vp.Entities)
            {
                if (ent.Selected) listEntities.Add(ent);
            }
        }
        #endregion
        #region interface
        public static void DoCopy(TkViewPort vp)
        {
            TkCommand_DoQuickCopyMove c = new TkCommand_DoQuickCopyMove(vp, TipoEnum.copy);
            c.DoWork();
        }
        public static void DoMove(TkViewPort vp)
        {
            TkCommand_DoQuickCopyMove c = new TkCommand_DoQuickCopyMove(vp, TipoEnum.move);
            c.DoWork();
        }
        #endregion
        #region privadas
        private enum TipoEnum
        {
            copy, move
        }
        List<TkObject> listObjects;
        List<Entity> listEntities;
        List<cSpecialPoint> listPoints;
        List<TkSolda> listSoldas;
        readonly TipoEnum tipo;
        /// <summary>
        /// Faz a parte principal do trabalho da classe.
        /// Acertar a vp.ListDoWork para o próximo passo do comando aqui.
        /// Aqui nos pedimos a linha
        /// </summary>
        private void DoWork()
        {
            AskForLine("Pick start and end points.");
            // When copying repeatedly, the previous start point is offered again as the first
            // point.
            if(firstPoint!=null) vp.SetFirstPoint(firstPoint);
        }
        Point3D firstPoint = null;
        /// <summary>
        /// Define o que acontece quando a linha é definida
        /// </summary>
        protected override void LineDefined(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;
            firstPoint = p1;
            TkViewPort vpx = (TkViewPort)this.vp;
            // Points are taken to 3D before the deltas are worked out, so the offset is a world
            // displacement.
            p1 = vpx.ViewTo3D(p1);
            p2 = vpx.ViewTo3D(p2);
            double dx, dy, dz;

            dx = p2.X - p1.X;
            dy = p2.Y - p1.Y;
            dz = p2.Z - p1.Z;

            // Selection can be lost while the points are picked; the stored entities are selected
            // again so the action sees them.
            Seleciona();//resseleciona pra pegar as entities que perdeu na seleção no loop

            switch (tipo)
            {
                case TipoEnum.copy:
                    //Aqui já faz o Do, já poderia até redesenhar pra não deixar apagado qdo solicita o ponto.
                    
                    ActionCopyEntities.Do(vp, new TkCopy(1,dx, dy, dz));//cria uma cópia de 1 elemento


                    vp.ListDoWork.Add(new TsDraft.DelegateDoWork(DoWork));
                    break;
                case TipoEnum.move:
                    // Move runs once and is not queued again; special points are cleared because
                    // they are now out of place.
                    ActionMoveEntities.Do(vp, new TkMove(dx, dy, dz));
                    vp.LimpaSpecialPoints(null);
                    break;
            }
        }

        private void Seleciona()
        {
            vp.Entities.ClearSelection();
            foreach (Entity e in listEntities) e.Selected = true;
            vp.Invalidate();            
        }
        #endregion
    }
}
