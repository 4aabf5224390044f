/*
 * Gathers Eyeshot entities together with the block, line pattern, text style and layer definitions
 * they rely on, and keeps them in a form that can be copied, transformed, put into a Model and
 * written to or read from a binary stream. Add pulls definitions out of a source Model as each
 * entity arrives, cloning blocks recursively so nested block references can be resolved later.
 * AddToViewport registers those definitions in the target Model before adding the entities, and
 * exploding works against the collection's own block set. SaveToFile and ReadFromFile share a
 * layout that begins with the Int32 39 and a version byte; sections added in later versions are
 * read only when the version allows.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DorviNia;
using Attribute = devDept.Eyeshot.Entities.Attribute;

namespace TkClasses
{
    /// <summary>
    /// Implements the load/save contract; GetLoadSaveID returns the same 39 that SaveToFile writes
    /// first and ReadFromFile checks.
    /// </summary>
    public class TsEntitiesCollection : ITsLoadSave_R1 // DorviNia.ITsLoadSave
    {
        /// <summary>
        /// Top-level entities in insertion order; a block reference counts as one entry here, and
        /// its contents live in blocks.
        /// </summary>
        private List<Entity> entities = null;
        /// <summary>
        /// Cloned block definitions, keyed by name, that the block references in entities (and
        /// nested ones) point to.
        /// </summary>
        private BlockKeyedCollection blocks = null;
        private List<LinePattern> ListLinePatterns = new List<LinePattern>();   // LineTypes
        private List<TextStyle> ListTextStyles = new List<TextStyle>();
        private List<Layer> ListLayers = new List<Layer>();
        /// <summary>
        /// Passed through to LoadSave.ReadEntity when reading; GetCopy carries it over.
        /// </summary>
        private bool ReadEntLineTypes = false;
        private bool ReadEntityLayers = false;

        public TsEntitiesCollection(bool ReadEntityLineTypes = false, bool ReadEntityLayers = false)
        {
            this.ReadEntityLayers = ReadEntityLayers;
            this.ReadEntLineTypes = ReadEntityLineTypes;
            // Both containers are created here, so every instance starts with empty, non-null
            // lists.
            entities = new List<Entity>();
            blocks = new BlockKeyedCollection();
        }

        public TsEntitiesCollection GetCopy()
        {
            // The copy is built with default flags and the flags are copied at the end; entities
            // and definitions are cloned one by one, so transforming the copy leaves this instance
            // unchanged.
            TsEntitiesCollection s = new TsEntitiesCollection();
            foreach (Entity ent in entities)
            {
                s.entities.Add((Entity)ent.Clone());
            }
            foreach (Block blk in blocks)
            {
                s.blocks.Add((Block)blk.Clone());
            }
            foreach (LinePattern l in ListLinePatterns)
            {
                s.ListLinePatterns.Add((LinePattern)l.Clone());
            }
            foreach (TextStyle st in ListTextStyles)
            {
                s.ListTextStyles.Add((TextStyle)st.Clone());
            }
            foreach (Layer l in ListLayers)
            {
                s.ListLayers.Add((Layer)l.Clone());
            }
            s.ReadEntLineTypes = ReadEntLineTypes;
            s.ReadEntityLayers = ReadEntityLayers;
            return s;
        }

        /// <summary>
        /// Counts top-level entities only; a block reference counts as one whatever it contains.
        /// </summary>
        public int Count
        {
            get { return entities.Count; }
        }
        /// <summary>
        /// Returns a new array on each call, so changing the array leaves the stored list as it is,
        /// though the patterns inside are the same objects.
        /// </summary>
        public LinePattern[] LinePatterns
        {
            get { return ListLinePatterns.ToArray(); }
        }
        public TextStyle[] TextStyles
        {
            get { return ListTextStyles.ToArray(); }
        }
        public Layer[] Layers
        {
            get { return ListLayers.ToArray(); }
        }
        /// <summary>
        /// A definition is added only when the Model has nothing under that name, so definitions
        /// already in the Model win over the ones held here. The collection's own objects are
        /// passed in, not clones.
        /// </summary>
        public void AddDefinitionsToViewport(Model ownerViewport)
        {
            Block blk;
            LinePattern l;
            TextStyle st;
            Layer lay;
            foreach (Block blocoAdd in blocks)
            {
                if (!ownerViewport.Blocks.TryGetValue(blocoAdd.Name, out blk)) ownerViewport.Blocks.AddOrReplace(blocoAdd);
            }
            foreach (var l2 in ListLinePatterns)
            {
                if (!ownerViewport.LineTypes.TryGetValue(l2.Name, out l)) ownerViewport.LineTypes.AddOrReplace(l2);
            }
            foreach (var s2 in ListTextStyles)
            {
                if (!ownerViewport.TextStyles.TryGetValue(s2.Name, out st)) ownerViewport.TextStyles.AddOrReplace(s2);
            }
            foreach (var l2 in ListLayers)
            {
                if (!ownerViewport.Layers.TryGetValue(l2.Name, out lay)) ownerViewport.Layers.AddOrReplace(l2);
            }
        }
        /// <summary>
        /// EntityData is set on every entity, which lets callers tag what they add and find it
        /// again in the Model.
        /// </summary>
        public void AddEntitiesToViewport(Model ownerViewport, bool SelectableEntities = true, object EntityData = null)
        {
            AddToViewport(entities, ownerViewport, SelectableEntities, EntityData);
        }
        /// <summary>
        /// Block references are replaced by their exploded contents before adding; EntityData is
        /// left at its default of null here.
        /// </summary>
        public void AddEntitiesExplodedToViewport(Model ownerViewport, bool SelectableEntities = true)
        {
            List<Entity> list = ListEntitiesWithBlocksExploded();
            AddToViewport(list, ownerViewport, SelectableEntities);
        }

        /// <summary>
        /// Definitions go in first so that block references, layers and line types named by the
        /// entities already exist when the entities are added.
        /// </summary>
        private void AddToViewport(List<Entity> listEntities, Model ownerViewport, bool SelectableEntities, object EntityData = null)
        {
            AddDefinitionsToViewport(ownerViewport);
            foreach (Entity e in listEntities)
            {
                // A failure on one entity is swallowed and the loop goes on, so the rest still get
                // added. Selectable and EntityData are set on the collection's own instances,
                // which are the ones put into the Model.
                try
                {
                    e.Selectable = SelectableEntities;
                    e.EntityData = EntityData;
                    ownerViewport.Entities.Add(e);
                }
                catch { }
            }
            // Requests a redraw so the new entities appear.
            ownerViewport.Invalidate();
        }
        private void AddExplodeEntities(BlockReference bRef, List<Entity> list)
        {

            // Explodes against this collection's blocks, not the Model's, which is why Add copies
            // every referenced block definition into blocks.
            Entity[] expl = bRef.Explode(blocks, true, false, null);
            foreach (Entity e in expl)
            {
                // Nested block references are exploded recursively, so the output holds no block
                // references.
                if (e is BlockReference)              AddExplodeEntities((BlockReference)e, list);
                else if (e is Attribute)
                {
                    Attribute a = e as Attribute;
                    // Invisible attributes and attributes with no matching tag on the reference
                    // are dropped. A kept attribute is added as Text carrying the value from the
                    // reference; txt is the same object as a, so that exploded attribute itself
                    // gets the new text.
                    if (!a.Invisible)
                    {
                        AttributeReference aB;
                        if (bRef.Attributes.TryGetValue(a.Tag, out aB))
                        {
                            Text txt = a;
                            txt.TextString = aB.Value;
                            list.Add(txt);
                        }
                    }
                }
                else list.Add(e);
            }
         }
        /// <summary>
        /// Moves, scales and rotates touch only the top-level entities; block definitions stay as
        /// they are, and references carry the transform through their own placement.
        /// </summary>
        public void Move(Vector3D moveVector)
        {
            Transformation move = new Translation(moveVector);
            foreach (Entity e in entities)
            {
                e.TransformBy(move);
            }
        }
        public void Scale(Point3D ptoRef, double scaleFactor)
        {
            Transformation scale = new Scaling(ptoRef, scaleFactor);
            foreach (Entity e in entities)
            {
                e.TransformBy(scale);
            }
        }
        public void Rotate(Point3D ptoRef, Vector3D axis, double angleRad)
        {
            // Angle is in radians, about axis through ptoRef.
            Transformation rotate = new Rotation(angleRad, axis, ptoRef);
            foreach (Entity e in entities)
            {
                e.TransformBy(rotate);
            }
        }

        /// <summary>
        /// Returns a new list; entities that are not block references are the collection's own
        /// instances, not copies.
        /// </summary>
        public List<Entity> ListEntitiesWithBlocksExploded()
        {
            List<Entity> list = new List<Entity>();
            foreach(Entity ent in entities)
            {
                if (ent is BlockReference)
                {
                    AddExplodeEntities((BlockReference)ent, list);
                }
                else list.Add(ent);
            }
            return list;
        }
        /// <summary>
        /// A shallow copy: the list can be changed freely, but its entities are shared with the
        /// collection.
        /// </summary>
        public List<Entity> ListEntities()
        {
            List<Entity> list = new List<Entity>();
            list.AddRange(entities);
            return list;
        }

        /// <summary>
        /// Removes these entities (the collection's own instances) and puts them back; the
        /// definitions they use stay.
        /// </summary>
        public void RemoveEntities(List<Entity> list)
        {
            // Removes the first matching entry for each item; items not in the collection are
            // ignored, and blocks, layers, styles and line patterns are kept.
            foreach (Entity ent in list) entities.Remove(ent);
        }
        public void AddEntities(List<Entity> list)
        {
            // No definitions are gathered here; the caller must make sure the blocks, layers and
            // styles these entities need are already present.
            entities.AddRange(list);
        }
 
        /// <summary>
        /// The clone is added before nested references are followed, so a block that refers back to
        /// itself finds its name already present and the recursion stops. On a missing nested block
        /// it returns false, but blocks cloned before that point remain in the collection.
        /// </summary>
        private bool AddBlock(string blockName, Model ownerViewport) // Retorn tru se o bloco já existir ou for adcionado.
        {
            if (!blocks.Contains(blockName))
            {
                Block bl;
                if (ownerViewport.Blocks.TryGetValue(blockName, out bl))
                {
                    blocks.Add((Block)bl.Clone());

                    foreach (Entity ent in bl.Entities)
                    {
                        if (ent is BlockReference)
                        {
                            BlockReference br = ent as BlockReference;
                            if (!AddBlock(br.BlockName, ownerViewport)) return false;
                        }
                    }
                }
                else return false;
            }
            return true;
        }
        /// <summary>
        /// Matches on exact, case-sensitive name.
        /// </summary>
        private bool ContemLayer(string LayerName)
        {
            foreach (Layer j in ListLayers)
            {
                if (j.Name == LayerName) return true;
            }
            return false;
        }
        private bool ContemTextStyle(string StyleName)
        {
            foreach (TextStyle j in ListTextStyles)
            {
                if (j.Name == StyleName) return true;
            }
            return false;
        }

        /// <summary>
        /// Adiciona uma entidade na lista de entidades
        /// </summary>
        /// <param name="ent"></param>
        /// <param name="ownerViewport"></param>
        /// <param name="IncluiApenasDefinicoes"></param>
        /// <returns></returns>
        public bool Add(Entity ent, Model ownerViewport, bool IncluiApenasDefinicoes = false)
        {
            // Blocks are gathered before the type check, so a block reference of unknown type can
            // still leave its blocks in the collection.
            if (ent is BlockReference) // e blocos + entidades dentro dos blocos
            {
                BlockReference br = ent as BlockReference;
                if (!AddBlock(br.BlockName, ownerViewport)) return false;
            }
            if (LoadSave.GetTypeEntity(ent) != TypeEntity.unknown)
            {
  
                // A color taken from the layer is fixed onto the entity, which changes the
                // caller's object: for example an entity on a red layer becomes red byEntity. It
                // then keeps that color even if the layer is changed or missing later.
                if (ent.ColorMethod == colorMethodType.byLayer)
                {
                    Layer l;
                    if (ownerViewport.Layers.TryGetValue(ent.LayerName, out l))
                    {
                        ent.Color = l.Color;
                        ent.ColorMethod = colorMethodType.byEntity;
                    }
                }

                if (ent.LineTypeName != null)
                {
                    LinePattern l;
                    if (ownerViewport.LineTypes.TryGetValue(ent.LineTypeName, out l))
                    {
                        if(!ListLinePatterns.Contains(l))
                            ListLinePatterns.Add((LinePattern)l.Clone());
                    }
                }

                // The layer is copied only if the source Model has it; an entity whose layer is
                // missing is still accepted.
                if (!ContemLayer(ent.LayerName))
                {
                    Layer l;
                    if (ownerViewport.Layers.TryGetValue(ent.LayerName, out l))
                    {
                        ListLayers.Add((Layer)l.Clone());
                    }
                }

                if (ent is Text)
                {
                    Text te = ent as Text;
                    if (!ContemTextStyle(te.StyleName))
                    {
                        TextStyle t;
                        if (ownerViewport.TextStyles.TryGetValue(te.StyleName, out t))
                        {
                            ListTextStyles.Add((TextStyle)t.Clone());
                        }
                    }
                }
                
                
                // The caller's instance is stored, not a clone, so later changes made through it
                // show up here.
                if (!IncluiApenasDefinicoes) entities.Add(ent);
                return true;
            }
            else return false;
        }
       
        public int GetLoadSaveID()
        {
           return 39;
        }
        /// <summary>
        /// Layout: Int32 39, version byte 2, then blocks, line patterns, text styles, layers and
        /// entities, each section preceded by its Int32 count. Any exception or failed helper
        /// returns false, and whatever was already written stays in the stream.
        /// </summary>
        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(39);
                writer.Write((byte)2);  // Version
                // Blocks
                writer.Write(blocks.Count);
                foreach (Block block in blocks)
                {
                    if (!LoadSaveBlocks.SaveBlock(writer, block)) return false;
                }
                // LinePatern - Complemento
                writer.Write(ListLinePatterns.Count);
                foreach (var line in ListLinePatterns)
                {
                    if (!LoadSave.SaveString(writer, line.Name)) return false;
                    float[] l = line.Pattern;
                    writer.Write(l.Length);
                    // Pattern values are widened to double on disk; ReadFromFile narrows them back
                    // to float.
                    for (int i = 0; i < l.Length; i++) writer.Write((double)l[i]);
                }
                // TextStyle - version 2
                writer.Write(ListTextStyles.Count);
                foreach (var estilo in ListTextStyles)
                {
                    if (!LoadSave.SaveString(writer, estilo.Name)) return false;
                    if (!LoadSave.SaveString(writer, estilo.FontFamilyName)) return false;
                    // The font style is stored in a single byte, so only its low eight bits are
                    // written.
                    writer.Write((byte)estilo.Style);
                    writer.Write(estilo.WidthFactor);
                }
                // Layers - Version 2
                writer.Write(ListLayers.Count);
                foreach (var layer in ListLayers)
                {
                    if (!LoadSave.SaveString(writer, layer.Name)) return false;
                    if (!LoadSave.SaveCor(writer, layer.Color)) return false;
                    if (!LoadSave.SaveString(writer, layer.LineTypeName)) return false;
                    writer.Write((double)layer.LineWeight);
                    writer.Write(layer.Visible);
                    writer.Write(layer.Locked);
                }
                // Entities 
                writer.Write(entities.Count);
                bool rev2021 = true; // Entidades com verção sub-entity
                foreach (Entity ent in entities)
                {
                    if (!LoadSave.SaveEntity(writer, ent, out rev2021)) return false;
                }
                return true;
            }
            catch { return false; }

        }
        /// <summary>
        /// Read results are appended to whatever this instance already holds, so reading into a
        /// used instance mixes the two sets.
        /// </summary>
        public bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                var head = reader.ReadInt32();
                // A stream that does not start with 39 is rejected before anything else is
                // consumed beyond those four bytes.
                if (head != 39) return false; // Pois entidades que so leem blocos sempre iniciam com Int32 - 39
                var version = reader.ReadByte();
                var n = reader.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    Block bl = null;
                    if(!LoadSaveBlocks.ReadBlock(reader, ref bl )) return false;
                    blocks.Add(bl);
                }
                // Version 0 streams have no line pattern section, and version 1 streams have line
                // patterns but no text styles or layers. In both cases the reader goes straight on
                // to the next section present.
                if (version >= 1)
                {
                    var num = reader.ReadInt32();
                    for (int i = 0; i < num; i++)
                    {
                        string name = null;
                        if (!LoadSave.ReadString(reader, out name)) return false;
                        var num5 = reader.ReadInt32();
                        float[] l = new float[num5];
                        for (int j = 0; j < num5; j++) l[j] = (float)reader.ReadDouble();
                        LinePattern line = new LinePattern(name, l);
                        ListLinePatterns.Add(line);
                    }
                }
                if (version >= 2)
                {
                    // TextStyle - Version 2
                    var num = reader.ReadInt32();
                    for (int j = 0; j < num; j++)
                    {
                        string a = null;
                        if (!LoadSave.ReadString(reader, out a)) return false;
                        string b = null;
                        if (!LoadSave.ReadString(reader, out b)) return false;
                        FontStyle c = (FontStyle)reader.ReadByte();
                        double e = reader.ReadDouble();
                        TextStyle estilo = new TextStyle(a, b, c, e);
                        ListTextStyles.Add(estilo);
                    }
                    // Layers - Version 2
                    var num3 = reader.ReadInt32();
                    for (int j = 0; j < num3; j++)
                    {
                        string name = null;
                        if (!LoadSave.ReadString(reader, out name)) return false;
                        Color cor = new Color();
                        if (!LoadSave.ReadCor(reader, out cor)) return false;
                        string s = null;
                        if (!LoadSave.ReadString(reader, out s)) return false;
                        // The line weight is stored as double but kept as float; the argument
                        // order here has to match the write order in SaveToFile.
                        float num4 = (float)reader.ReadDouble();
                        bool flag = reader.ReadBoolean();
                        bool flag2 = reader.ReadBoolean();
                        Layer layer = new Layer(name, cor, s, num4, flag, flag2);
                        ListLayers.Add(layer);
                    }
                }
                var num2 = reader.ReadInt32();
                for (int i = 0; i < num2; i++)
                {
                    Entity ent = null;
                    // The constructor flags decide whether each entity's line type and layer are
                    // read with it.
                    if (!LoadSave.ReadEntity(reader,out ent, ReadEntLineTypes, ReadEntityLayers)) return false;
                    entities.Add(ent);
                }
                return true;
            }
            catch { return false; }
        }
    }
}
