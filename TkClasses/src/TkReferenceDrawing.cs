using System.Collections.Generic;
using System.IO;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// An imported drawing (DWG/IFC) kept in the model as one object. Its entities, blocks, line
    /// types, text styles and layers are held in a TsEntitiesCollection; the entities drawn are
    /// the collection's own, so erasing them from the view finds them in the collection.
    /// </summary>
    public class TkReferenceDrawing : TkObject
    {
        private TsEntitiesCollection entidades = new TsEntitiesCollection(true, true);

        public TkReferenceDrawing()
            : base("Reference", "")
        {
        }

        public override Entity[] EntitiesToDraw(TkView view)
        {
            if (!IsInTkView(view)) return new Entity[0];

            List<Entity> list = entidades.ListEntities();
            foreach (Entity ent in list)
                ent.EntityData = this;
            return list.ToArray();
        }

        /// <summary>
        /// Puts the drawing's blocks, line types, text styles and layers in the viewport, so its
        /// entities find them when drawn.
        /// </summary>
        public void AddLayersAndLineTypes(TkViewPort vp)
        {
            entidades.AddDefinitionsToViewport(vp);
        }

        public void EraseEntities(List<Entity> listEntities)
        {
            entidades.RemoveEntities(listEntities);
        }

        public void AddEntities(List<Entity> listEntities)
        {
            entidades.AddEntities(listEntities);
        }

        public override int GetLoadSaveID()
        {
            return (int)LoadSave.IDObjectEnum.TkReferenceDrawing;
        }

        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(GetLoadSaveID());
                writer.Write((byte)0); // versao
                if (!entidades.SaveToFile(writer)) return false;
                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }

        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                if (reader.ReadInt32() != GetLoadSaveID()) return false;
                int versao = reader.ReadByte();
                entidades = new TsEntitiesCollection(true, true);
                if (!entidades.ReadFromFile(reader)) return false;
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }
}
