/*
 * Three undoable commands record entity additions, deletions and translations on a TsDraft
 * viewport so each can be reversed and reapplied. Add and delete mirror each other: undoing an add
 * removes the entities and redoing puts them back, while delete does the opposite. Move keeps its
 * offsets and applies their negation to undo.
 */
using System.Collections.Generic;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using devDept.Graphics;
using DorviNia;

namespace TsDraft
{
    public class cUndoAddEntity : cCommand
    {
        List<Entity> ent;
        TsDraft vp;
        public cUndoAddEntity(TsDraft vp, Entity ent)
        {
            this.vp = vp;
            this.ent = new List<Entity>(); ;
            this.ent.Add(ent);
        }
        public cUndoAddEntity(TsDraft vp, List<Entity> ent)
        {
            this.vp = vp;
            // Stores the passed list itself, not a copy, so later changes the caller makes to that
            // list alter what Undo and ReDo act on.
            this.ent = ent  ;
        }

        public void Undo()
        {
            // Invalidate follows the loop so the viewport redraws once after all entities are
            // removed.
            foreach(Entity e in ent) vp.Entities.Remove(e);
            vp.Invalidate();
        }

        public void ReDo()
        {
            foreach (Entity e in ent) vp.Entities.Add(e);
            vp.Invalidate();
        }


    }

    public class cUndoDelEntity : cCommand
    {
        List<Entity> ent;
        TsDraft vp;
        public cUndoDelEntity(TsDraft vp, Entity ent)
        {
            this.vp = vp;
            this.ent = new List<Entity>(); ;
            this.ent.Add(ent);
        }
        public cUndoDelEntity(TsDraft vp, List<Entity> ent)
        {
            this.vp = vp;
            this.ent = ent;
        }

        public void Undo()
        {
            foreach (Entity e in ent) vp.Entities.Add(e);
            vp.Invalidate();
        }

        public void ReDo()
        {
            foreach (Entity e in ent) vp.Entities.Remove(e);
            vp.Invalidate();
        }


    }
    public class cUndoMove : cCommand
    {
        List<Entity> ent;
        TsDraft vp;
        double dx;
        double dy;
        double dz;
        public cUndoMove(TsDraft vp, Entity ent, double dx, double dy, double dz)
        {
            this.vp = vp;
            this.ent = new List<Entity>(); ;
            this.ent.Add(ent);
            this.dx = dx;
            this.dy = dy;
            this.dz = dz;

        }
        public cUndoMove(TsDraft vp, List<Entity> ent, double dx, double dy, double dz)
        {
            this.vp = vp;
            this.ent = ent;
            this.dx = dx;
            this.dy = dy;
            this.dz = dz;
        }

        public void Undo()
        {
            // Negating all three offsets reverses the move; for example, a move by (5, 0, -2) is
            // undone by translating by (-5, 0, 2).
            foreach (Entity e in ent) e.Translate(-dx,-dy,-dz);
            // Translate changes each entity's geometry in place, so the entities are regenerated
            // rather than only invalidated.
            vp.Entities.Regen(null);
        }

        public void ReDo()
        {
           foreach (Entity e in ent) e.Translate(dx, dy, dz);
            vp.Entities.Regen(null);
        }
    }
}
