/*
 * Serializes basic Eyeshot entities (lines, circles, arcs, linear paths, composite curves and
 * meshes) to a binary stream and rebuilds them. Each curve record is a type-name string, a version
 * byte, geometry, a color, and for version 1 a trailing line-type and layer block. On reading,
 * that trailing block is always consumed, but the caller's flags decide whether its values are
 * applied. Composite curves nest other records through LoadSave.SaveEntity and
 * LoadSave.ReadEntity. Mesh records put the version byte before the name, unlike the other
 * records. All methods report failure by returning false.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Eyeshot;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

namespace DorviNia
{
    public class LoadSaveEntities
    {
        #region Entity LineType and Layers

        /// <summary>
        /// Appends the line-type name, the line-type scale and the layer name. Every curve writer
        /// calls it last, and each reader reads it back only when the record's version byte is
        /// above 0.
        /// </summary>
        static bool SaveLineTypesAndLayer(BinaryWriter writer, Entity ent)
        {
            try
            {
                if (!LoadSave.SaveString(writer, ent.LineTypeName)) return false;
                // The scale is stored as a double, and ReadLineTypeAndLayer narrows it back to
                // float.
                writer.Write(Convert.ToDouble(ent.LineTypeScale));
                writer.Write(ent.LayerName);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Always reads all three values, even when both flags are false, because skipping them
        /// would leave the stream positioned in the middle of the block and break the next record.
        /// The flags only control whether the values are copied onto the entity.
        /// </summary>
        static bool ReadLineTypeAndLayer(BinaryReader reader, Entity ent, bool ReadLineTypes, bool ReadLayers)
        {
            try
            {
                string typeName;
                if (!LoadSave.ReadString(reader, out typeName)) return false;
                float scale = (float)reader.ReadDouble();
                string layerName = reader.ReadString();

                // Setting LineTypeMethod to by-entity makes the loaded line type apply instead of
                // one inherited from the layer.
                if (ReadLineTypes)
                {
                    ent.LineTypeName = typeName;
                    ent.LineTypeMethod = colorMethodType.byEntity;
                    ent.LineTypeScale  = scale;
                }

                if (ReadLayers)
                    ent.LayerName = layerName;

                return true;
            }
            catch
            {
                return false;
            }
        }
        
        #endregion

        #region Line

        /// <summary>
        /// Writes version 1, which adds the line-type and layer block after the endpoints and
        /// color.
        /// </summary>
        public static bool SaveLine(BinaryWriter writer, Line line)
        {

            try
            {
                writer.Write("line");
                writer.Write((byte)1);
                if (!LoadSave.SavePoint3D(writer, line.StartPoint)) return false;
                if (!LoadSave.SavePoint3D(writer, line.EndPoint)) return false;
                if (!LoadSave.SaveCor(writer, line.Color)) return false;
                if (!SaveLineTypesAndLayer(writer, line)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts both versions. A version-0 record ends after the color, and a higher version is
        /// followed by the line-type and layer block. The AddLineType and AddLayer flags are passed
        /// through to decide which of those values are applied.
        /// </summary>
        public static bool ReadLine(BinaryReader reader, out Line line, bool AddLineType, bool AddLayer)
        {
            line = null;

            try
            {
                string name = reader.ReadString();
                if (name != "line") return false;

                byte ver = reader.ReadByte();

                Point3D SP;
                if (!LoadSave.ReadPoint3D(reader, out SP)) return false;

                Point3D EP;
                if (!LoadSave.ReadPoint3D(reader, out EP)) return false;

                Color c;
                if (!LoadSave.ReadCor(reader, out c)) return false;

                line = new Line(SP, EP);
                line.Color = c;
                line.ColorMethod = colorMethodType.byEntity;

                // Branching on the version byte lets records without the trailing block load
                // without reading past their end.
                if (ver > 0)
                {
                    if (!ReadLineTypeAndLayer(reader, line, AddLineType, AddLayer)) return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion Line

        #region Circle

        /// <summary>
        /// Stores the radius before the plane; ReadCircle reads them in the same order.
        /// </summary>
        public static bool SaveCircle(BinaryWriter writer, Circle circle)
        {
            try
            {
                writer.Write("circle");
                writer.Write((byte)1);

                writer.Write(circle.Radius);
                if (!LoadSave.SavePlane(writer, circle.Plane)) return false;
                if (!LoadSave.SaveCor(writer, circle.Color)) return false;

                if (!SaveLineTypesAndLayer(writer, circle)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Rebuilds the circle from the saved plane and radius and then applies the color and, for
        /// version 1, the line-type and layer block.
        /// </summary>
        public static bool ReadCircle(BinaryReader reader, out Circle circle, bool AddLineTypes, bool AddLayers)
        {
            circle = null;
            try
            {
                string name = reader.ReadString();
                if (name != "circle") return false;

                byte ver = reader.ReadByte();

                double radius = reader.ReadDouble();

                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;

                Color c;
                if (!LoadSave.ReadCor(reader, out c)) return false;

                circle = new Circle(plane, radius);

                circle.Color = c;
                circle.ColorMethod = colorMethodType.byEntity;

                if (ver > 0)
                {
                    if (!ReadLineTypeAndLayer(reader, circle, AddLineTypes, AddLayers)) return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion Circle

        #region Arc

        /// <summary>
        /// Only the plane and the two endpoints are stored; the center and radius are not written.
        /// </summary>
        public static bool SaveArc(BinaryWriter writer, Arc arc)
        {
            try
            {
                writer.Write("arc");
                writer.Write((byte)1);
                if (!LoadSave.SavePlane(writer, arc.Plane)) return false;
                if (!LoadSave.SavePoint3D(writer, arc.StartPoint)) return false;
                if (!LoadSave.SavePoint3D(writer, arc.EndPoint)) return false;
                if (!LoadSave.SaveCor(writer, arc.Color)) return false;

                if (!SaveLineTypesAndLayer(writer, arc)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool ReadArc(BinaryReader reader, out Arc arc, bool AddLineTypes, bool AddLayers)
        {
            arc = null;
            try
            {
                string name = reader.ReadString();
                if (name != "arc") return false;

                byte ver = reader.ReadByte();

                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;

                Point3D sp;
                if (!LoadSave.ReadPoint3D(reader, out sp)) return false;

                Point3D ep;
                if (!LoadSave.ReadPoint3D(reader, out ep)) return false;

                Color c;
                if (!LoadSave.ReadCor(reader, out c)) return false;

                // The endpoints are projected into the plane's 2D coordinates so that the arc can
                // be built there.
                Point2D sp2 = plane.Project(sp);
                Point2D ep2 = plane.Project(ep);

                // The center is taken as (0,0) in plane coordinates, so the arc is rebuilt
                // correctly only if the saved plane's origin is the arc's center.
                arc = new Arc(plane, new Point2D(0, 0), sp2, ep2);
                arc.Color = c;
                arc.ColorMethod = colorMethodType.byEntity;

                if (ver > 0)
                {
                    if (!ReadLineTypeAndLayer(reader, arc, AddLineTypes, AddLayers)) return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other readers, this one shows the exception text in a dialog before
                // returning false.
                TsShowDialog.Message(ex.ToString(), null);
                return false;
            }
        }

        #endregion Arc

        #region LinearPath

        /// <summary>
        /// Writes the vertex count as an Int32, then each vertex. For example, a two-segment path
        /// writes 3 followed by three point records.
        /// </summary>
        public static bool SaveLinearPath(BinaryWriter writer, LinearPath linearPath)
        {
            try
            {
                writer.Write("linearPath");
                writer.Write((byte)1);
                writer.Write(linearPath.Vertices.Length);
                for (int i = 0; i < linearPath.Vertices.Length; i++)
                    if (!LoadSave.SavePoint3D(writer, linearPath.Vertices[i])) return false;

                if (!LoadSave.SaveCor(writer, linearPath.Color)) return false;

                if (!SaveLineTypesAndLayer(writer, linearPath)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the count and the vertices in the same order, builds the path, then applies the
        /// color and optional line-type and layer block.
        /// </summary>
        public static bool ReadLinearPath(BinaryReader reader, out LinearPath linearPath, bool AddLineTypes, bool AddLayers)
        {
            linearPath = null;

            try
            {
                string name = reader.ReadString();
                if (name != "linearPath") return false;

                byte ver = reader.ReadByte();

                int cnt = reader.ReadInt32();
                Point3D[] pt = new Point3D[cnt];

                for (int i = 0; i < cnt; i++)
                {
                    if (!LoadSave.ReadPoint3D(reader, out pt[i])) return false;
                }

                linearPath = new LinearPath(pt);

                Color c;
                if (!LoadSave.ReadCor(reader, out c)) return false;

                linearPath.Color = c;
                linearPath.ColorMethod = colorMethodType.byEntity;

                if (ver > 0)
                {
                    if (!ReadLineTypeAndLayer(reader, linearPath, AddLineTypes, AddLayers)) return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion LinearPath

        #region Composite Curve

        /// <summary>
        /// Writes the member count and then each member as a full nested entity record through
        /// LoadSave.SaveEntity. Members that are not Entity instances make the whole save return
        /// false. The composite's own color and line-type and layer block come after all members.
        /// </summary>
        public static bool SaveCompositeCurve(BinaryWriter writer, CompositeCurve compositeCurve)
        {
            try
            {
                writer.Write("compositeCurve");
                writer.Write((byte)1);

                writer.Write(compositeCurve.CurveList.Count);
                foreach (ICurve ic in compositeCurve.CurveList)
                {
                    if (ic is Entity)
                    {
                        Entity ent = ic as Entity;
                        bool dummy;
                        // The output flag of SaveEntity is not used here; only the success result
                        // matters.
                        if (!LoadSave.SaveEntity(writer, ent, out dummy)) return false;
                    }
                    else
                        return false;
                }

                if (!LoadSave.SaveCor(writer, compositeCurve.Color)) return false;

                if (!SaveLineTypesAndLayer(writer, compositeCurve)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the nested member records in order, then the composite's color and trailing block.
        /// </summary>
        public static bool ReadCompositeCurve(BinaryReader reader, out CompositeCurve compositeCurve, bool AddLineTypes, bool AddLayers)
        {
            compositeCurve = null;

            try
            {
                string name = reader.ReadString();
                if (name != "compositeCurve") return false;

                byte ver = reader.ReadByte();

                int cnt = reader.ReadInt32();
                ICurve[] curves = new ICurve[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    Entity ent;
                    // Nested members are read with both flags false, so their stored line types
                    // and layers are consumed but not applied. Any member that does not implement
                    // ICurve aborts the load.
                    if (!LoadSave.ReadEntity(reader, out ent, false, false)) return false;

                    if (ent is ICurve)
                    {
                        ICurve ic = ent as ICurve;
                        curves[i] = ic;
                    }
                    else
                        return false;
                }

                compositeCurve = new CompositeCurve(curves);

                Color c;
                if (!LoadSave.ReadCor(reader, out c)) return false;

                compositeCurve.Color = c;
                compositeCurve.ColorMethod = colorMethodType.byEntity;

                if (ver > 0)
                {
                    if (!ReadLineTypeAndLayer(reader, compositeCurve, AddLineTypes, AddLayers)) return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion Composite Curve

        #region Mesh

        /// <summary>
        /// Writes the version byte before the "mesh" name, which is the reverse of every other
        /// record here. Then come the vertex count and XYZ doubles, the triangle count and three
        /// Int32 indices per triangle, a by-entity flag and the color. No line-type or layer block
        /// is written.
        /// </summary>
        public static bool SaveMesh(BinaryWriter writer, Mesh m)
        {
            try
            {
                // Always version 1; ReadMesh expects the name string only when this byte is above
                // 0.
                writer.Write((byte)1);

                writer.Write("mesh");

                writer.Write(Convert.ToInt32(m.Vertices.Length));
                for (int i = 0; i < m.Vertices.Length; i++)
                {
                    writer.Write((m.Vertices[i].X));
                    writer.Write((m.Vertices[i].Y));
                    writer.Write((m.Vertices[i].Z));
                }

                writer.Write(Convert.ToInt32(m.Triangles.Length));
                for (int i = 0; i < m.Triangles.Length; i++)
                {
                    writer.Write(Convert.ToInt32(m.Triangles[i].V1));
                    writer.Write(Convert.ToInt32(m.Triangles[i].V2));
                    writer.Write(Convert.ToInt32(m.Triangles[i].V3));
                }

                // Stored as a flag instead of the enum value, so any color method other than
                // by-entity is not distinguished on reload.
                writer.Write(m.ColorMethod == colorMethodType.byEntity);
                if (!LoadSave.SaveCor(writer, m.Color)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
         
        /// <summary>
        /// Reads the version byte first because it decides whether a name string follows. Version 0
        /// goes straight to the vertex count.
        /// </summary>
        public static bool ReadMesh(BinaryReader reader, out Mesh m)
        {
            m = null;

            try
            {
                byte ver = reader.ReadByte();

                if (ver > 0)
                {
                    string name = reader.ReadString();
                    if (name != "mesh") return false;
                }

                int sp = reader.ReadInt32();

                List<Point3D> verts = new List<Point3D>();

                for (int i = 0; i < sp; i++)
                {
                    double x = reader.ReadDouble();
                    double y = reader.ReadDouble();
                    double z = reader.ReadDouble();
                    verts.Add(new Point3D(x, y, z));
                }

                int tri = reader.ReadInt32();
                List<IndexTriangle> tria = new List<IndexTriangle>();
                for (int i = 0; i < tri; i++)
                {
                    int a = reader.ReadInt32();
                    int b = reader.ReadInt32();
                    int c = reader.ReadInt32();
                    IndexTriangle it = new IndexTriangle(a, b, c);
                    tria.Add(it);
                }

                // Triangles index into the vertex list by position, so vertex order must match
                // SaveMesh's order.
                m = new Mesh(verts, tria);

                // Only a true flag changes the color method; a false flag leaves whatever the Mesh
                // constructor set.
                if (reader.ReadBoolean()) m.ColorMethod = colorMethodType.byEntity;

                Color c2;
                if (!LoadSave.ReadCor(reader, out c2)) return false;
                m.Color = c2;

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion Mesh

    }
}
