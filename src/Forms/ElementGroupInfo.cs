/*
 * Maps each ElementGroup to a display colour and a caption through the fixed Default table.
 * GetInfo searches that table in order, and other code reads the Color or Caption of the entry it
 * returns. When no caption is given, the enum's own name is used. Equality and hashing look only
 * at Group, so two entries with the same group but different colours compare equal.
 */
using System;
using System.Drawing;
using System.Linq;

namespace ElneNex.Forms
{
    internal sealed class ElementGroupInfo : IEquatable<ElementGroupInfo>
    {
        /// <summary>
        /// Ten entries, one per listed group; if a group appeared twice, GetInfo would return the
        /// first.
        /// </summary>
        public static readonly ElementGroupInfo[] Default =
        {
            new ElementGroupInfo(ElementGroup.Actinide, Color.LightGreen),
            new ElementGroupInfo(ElementGroup.AlkaliMetal, Color.LightPink, "Alkali Metal"),
            new ElementGroupInfo(ElementGroup.AlkalineEarthMetal, Color.LightSalmon, "Alkaline Earth Metal"),
            new ElementGroupInfo(ElementGroup.Halogen, Color.FromArgb(174, 133, 255)),
            new ElementGroupInfo(ElementGroup.Lanthanide, Color.FromArgb(85, 192, 174)),
            new ElementGroupInfo(ElementGroup.Metalloid, Color.LightCoral),
            new ElementGroupInfo(ElementGroup.NobleGas, Color.LightCyan, "Noble Gas"),
            new ElementGroupInfo(ElementGroup.OtherNonmetal, Color.FromArgb(250, 137, 236), "Other Non-metal"),
            new ElementGroupInfo(ElementGroup.PostTransitionMetal, Color.FromArgb(254, 241, 181), "Post Transition Metal"),
            new ElementGroupInfo(ElementGroup.TransitionMetal, Color.LightBlue, "Transition Metal"),
        };

        public static ElementGroupInfo GetInfo(ElementGroup group)
        {
            // Linear search that returns null when the table has no entry for the group.
            return Default.FirstOrDefault(e => e.Group == group);
        }

        public ElementGroup Group { get; private set; }
        public Color Color { get; private set; }
        public string Caption { get; private set; }

        private ElementGroupInfo(ElementGroup group, Color color, string caption)
        {
            Group = group;
            Caption = caption;
            Color = color;
        }

        /// <summary>
        /// group + "" turns the enum into its name, so ElementGroup.Actinide gets the caption
        /// "Actinide".
        /// </summary>
        private ElementGroupInfo(ElementGroup group, Color color) : this(group, color, group + "")
        {
            Group = group;
            Color = color;
        }

        public override string ToString()
        {
            return Caption;
        }

        public bool Equals(ElementGroupInfo other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Only Group is compared; Color and Caption play no part in equality.
            return Group == other.Group;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is ElementGroupInfo && Equals((ElementGroupInfo)obj);
        }

        public override int GetHashCode()
        {
            // The enum's integer value is the hash, which matches Equals because both use Group
            // alone.
            return (int)Group;
        }

        public static bool operator ==(ElementGroupInfo left, ElementGroupInfo right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is; otherwise it calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(ElementGroupInfo left, ElementGroupInfo right)
        {
            return !Equals(left, right);
        }
    }
}
