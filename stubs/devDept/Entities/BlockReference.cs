// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>
    /// An insert of a named block: the block's entities placed by the reference's
    /// transformation, with per-reference attribute values.
    /// </summary>
    public partial class BlockReference : Entity
    {
        public BlockReference(Transformation transformation, string blockName)
        {
            Transformation = transformation ?? new Transformation();
            BlockName = blockName;
        }

        /// <summary>Insert at a point, rotated about Z by rotationAngle (radians).</summary>
        public BlockReference(Point3D insertionPoint, string blockName, double rotationAngle)
            : this(new Translation(insertionPoint.X, insertionPoint.Y, insertionPoint.Z) *
                   new Rotation(rotationAngle, Vector3D.AxisZ), blockName) { }

        public string BlockName { get; private set; }

        /// <summary>Block space to world space.</summary>
        public Transformation Transformation { get; private set; }

        /// <summary>Attribute values of this insert, by tag.</summary>
        public Dictionary<string, AttributeReference> Attributes { get; } =
            new Dictionary<string, AttributeReference>();

        /// <summary>
        /// Copies of the block's entities moved by this reference's transformation. Nested
        /// references come back as references (with their transformation composed), attributes
        /// as Attribute entities. An unknown block gives an empty array.
        /// </summary>
        public Entity[] Explode(BlockKeyedCollection blocks, bool b1, bool b2, object o)
        {
            Block block;
            if (blocks == null || BlockName == null || !blocks.TryGetValue(BlockName, out block))
                return new Entity[0];
            List<Entity> result = new List<Entity>();
            foreach (Entity e in block.Entities)
            {
                Entity copy = (Entity)e.Clone();
                copy.TransformBy(Transformation);
                result.Add(copy);
            }
            return result.ToArray();
        }

        public override void TransformBy(Transformation transformation)
        {
            Transformation = transformation * Transformation;
        }

        public override object Clone()
        {
            BlockReference b = (BlockReference)MemberwiseClone();
            b.Transformation = (Transformation)Transformation.Clone();
            return b;
        }

        public override bool IsValid()
        {
            return !string.IsNullOrEmpty(BlockName);
        }

        internal override List<Point3D[]> GetWire()
        {
            // The block definitions are not reachable from here: show the insertion point.
            return new List<Point3D[]> { new[] { Transformation.Apply(new Point3D(0, 0, 0)) } };
        }
    }
}
