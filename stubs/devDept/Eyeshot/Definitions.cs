// Stand-in for the 3D CAD library (namespace devDept.Eyeshot), written from the project's calls:
// named definitions a viewport holds (layers, line types, text styles, blocks), clipping planes,
// and the collections that keep them.
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot
{
    public partial class Layer
    {
        public Layer(string name, Color color, string lineTypeName, float lineWeight, bool visible, bool locked)
        {
            Name = name;
            Color = color;
            LineTypeName = lineTypeName;
            LineWeight = lineWeight;
            Visible = visible;
            Locked = locked;
        }

        public string Name { get; private set; }
        public Color Color { get; private set; }
        public string LineTypeName { get; private set; }
        public float LineWeight { get; private set; }
        public bool Visible { get; private set; }
        public bool Locked { get; private set; }

        public object Clone() { return new Layer(Name, Color, LineTypeName, LineWeight, Visible, Locked); }
    }

    public partial class TextStyle
    {
        public TextStyle(string name, string fontFamilyName, FontStyle style, double widthFactor = 1)
        {
            Name = name;
            FontFamilyName = fontFamilyName;
            Style = style;
            WidthFactor = widthFactor;
        }

        public string Name { get; private set; }
        public string FontFamilyName { get; private set; }
        public FontStyle Style { get; private set; }
        public double WidthFactor { get; private set; }

        public object Clone() { return new TextStyle(Name, FontFamilyName, Style, WidthFactor); }
    }

    /// <summary>Line type: dash lengths (positive) and gaps (negative), repeated along a line.</summary>
    public partial class LinePattern
    {
        public LinePattern(string name, float[] pattern)
        {
            Name = name;
            Pattern = pattern;
        }

        public string Name { get; private set; }
        public float[] Pattern { get; private set; }

        public object Clone() { return new LinePattern(Name, Pattern == null ? null : (float[])Pattern.Clone()); }
    }

    /// <summary>Named group of entities, drawn where a BlockReference inserts it.</summary>
    public partial class Block
    {
        public Block(string name)
        {
            Name = name;
            Entities = new EntityList();
        }

        public string Name { get; private set; }
        public EntityList Entities { get; private set; }

        /// <summary>Deep copy: the entities are cloned too.</summary>
        public object Clone()
        {
            Block b = new Block(Name);
            foreach (Entity e in Entities) b.Entities.Add((Entity)e.Clone());
            return b;
        }
    }

    /// <summary>
    /// A plane that, while active, hides what lies on the side its normal (AxisZ) points to.
    /// </summary>
    public partial class ClippingPlane
    {
        internal ClippingPlane() : this(Plane.XY, false) { }

        public ClippingPlane(Plane plane, bool active)
        {
            Plane = plane;
            Active = active;
        }

        public Plane Plane { get; private set; }
        public bool Active { get; set; }

        /// <summary>True when the point lies on the hidden side of an active plane.</summary>
        internal bool Hides(Point3D p)
        {
            return Active && Plane != null && p.DistanceTo(Plane) > 0;
        }
    }

    /// <summary>The entities of a viewport or a block, in drawing order.</summary>
    public partial class EntityList : List<Entity>
    {
        internal Environment Owner { get; set; }

        internal EntityList() { }

        internal EntityList(Environment owner) { Owner = owner; }

        public void ClearSelection()
        {
            foreach (Entity e in this) e.Selected = false;
        }

        /// <summary>
        /// Rebuilds what is shown after the entities' geometry changed in place. The wireframe is
        /// taken from the entities at each paint, so this only asks the owner to repaint.
        /// </summary>
        public void Regen(object options = null)
        {
            if (Owner != null) Owner.Invalidate();
        }
    }

    /// <summary>List of definitions kept unique by their name (compared exactly).</summary>
    public abstract partial class NamedKeyedCollection<T> : List<T> where T : class
    {
        protected abstract string KeyOf(T item);

        private int IndexOf(string name)
        {
            if (name == null) return -1;
            for (int i = 0; i < Count; i++)
                if (string.Equals(KeyOf(this[i]), name, StringComparison.Ordinal)) return i;
            return -1;
        }

        public bool Contains(string name) { return IndexOf(name) >= 0; }

        public bool TryGetValue(string name, out T item)
        {
            int i = IndexOf(name);
            item = i < 0 ? null : this[i];
            return i >= 0;
        }

        /// <summary>Replaces the item with the same name in place, or appends it.</summary>
        public void AddOrReplace(T item)
        {
            int i = IndexOf(KeyOf(item));
            if (i >= 0) this[i] = item;
            else Add(item);
        }
    }

    public partial class LayerKeyedCollection : NamedKeyedCollection<Layer>
    {
        protected override string KeyOf(Layer item) { return item.Name; }
    }

    public partial class LineTypeKeyedCollection : NamedKeyedCollection<LinePattern>
    {
        protected override string KeyOf(LinePattern item) { return item.Name; }
    }

    public partial class TextStyleKeyedCollection : NamedKeyedCollection<TextStyle>
    {
        protected override string KeyOf(TextStyle item) { return item.Name; }
    }

    public partial class BlockKeyedCollection : NamedKeyedCollection<Block>
    {
        protected override string KeyOf(Block item) { return item.Name; }
    }

    public partial class MaterialKeyedCollection : NamedKeyedCollection<devDept.Graphics.Material>
    {
        protected override string KeyOf(devDept.Graphics.Material item) { return item.Name; }
    }
}
