using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace ElneNex
{
    /// <summary>
    /// Represents a Bohr model for an element.
    /// </summary>
    public class Element
    {
        /// <summary>
        /// Gets the # of electrons in this element's configuration.
        /// </summary>
        [Browsable(false)]
        public int ElectronCount
        {
            // Recomputed on every call by summing all shells.
            get { return ShellConfiguration.Sum(); }
        }

        /// <summary>
        /// Gets a value representing the amount of neutrons in the element's nucleus.
        /// This is calculated by subtracting the <see cref="AtomicMass"/> by the <see cref="AtomicNumber"/>.
        /// </summary>
        [Browsable(false)]
        public int Neutrons
        {
            // Mass minus protons, rounded half up, e.g. 12.011 - 6 gives 6.
            get { return (int)(AtomicMass - AtomicNumber + 0.5); }
        }

        /// <summary>
        /// Gets the electron configuration of this element. Each # is interpreted as the # of electrons for a shell of an index.
        /// </summary>
        public int[] ShellConfiguration { get; private set; }

        /// <summary>
        /// Gets the group type of this element.
        /// </summary>
        public ElementGroup Group { get; private set; }

        /// <summary>
        /// Gets or sets this element's atomic number, which is the same as the # of protons in its nucleus.
        /// </summary>
        public int AtomicNumber { get; private set; }

        /// <summary>
        /// Gets or sets which year the element's symbol was discovered.
        /// </summary>
        public int YearDiscovered { get; private set; }

        /// <summary>
        /// Gets or sets this element's atomic mass, which is typically a weighted average of several related elements.
        /// </summary>
        public float AtomicMass { get; private set; }

        /// <summary>
        /// Gets or sets this element's boiling point in Kelvin.
        /// </summary>
        public float BoilingPoint { get; private set; }

        /// <summary>
        /// Gets or sets this element's melting point in Kelvin.
        /// </summary>
        public float MeltingPoint { get; private set; }

        /// <summary>
        /// Gets or sets the atomic symbol of this element.
        /// </summary>
        public string Symbol { get; private set; }

        /// <summary>
        /// Gets or sets the name of this element.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Initializes a new instance of <see cref="Element"/>.
        /// </summary>
        public Element(int[] shellConfiguration, ElementGroup group, int atomicNumber, int yearDiscovered,
            float atomicMass, float boilingPoint, float meltingPoint, string symbol, string name)
        {
            // The constructor rejects the sentinel values that Deserialize starts each field with,
            // so a record missing any key throws ArgumentException.
            if (shellConfiguration == null || shellConfiguration.Length == 0 || group == ElementGroup.None ||
                atomicNumber < 0 || yearDiscovered == int.MaxValue || atomicMass < 0 || boilingPoint < 0
                || meltingPoint < 0 || symbol == null || name == null)
            {
                throw new ArgumentException("One or more arguments is invalid. All arguments must be set.");
            }

            ShellConfiguration = shellConfiguration;
            Group = group;
            AtomicNumber = atomicNumber;
            YearDiscovered = yearDiscovered;
            AtomicMass = atomicMass;
            BoilingPoint = boilingPoint;
            MeltingPoint = meltingPoint;
            Symbol = symbol;
            Name = name;
        }

        /// <summary>
        /// Gets a string representing this element's current shells (index by index) separated by a comma.
        /// </summary>
        public string GetShellsHorizontalString()
        {
            string result = string.Empty;
            foreach (int shell in ShellConfiguration)
            {
                result += shell + ", ";
            }
            return result.TrimEnd(' ', ',');
        }

        /// <summary>
        /// Gets a string representing this element's current shells (index by index) separated by a line-break.
        /// </summary>
        public string GetShellsVerticalString()
        {
            string result = string.Empty;
            foreach (int shell in ShellConfiguration)
            {
                // The cast to uint makes a negative count print as a large unsigned number rather
                // than with a minus sign.
                result += ((uint)shell).ToString() + '\n';
            }
            return result;
        }

        /// <summary>
        /// Deserializes a string into a list of elements.
        /// </summary>
        /// <param name="content">The serialized element content.</param>
        public static Element[] Deserialize(string content)
        {
            // Blank lines are dropped, so blank separators between records never reach the parser.
            string[] lines = content.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string headerName = null;
            List<Element> resultList = new List<Element>();
            string thisSymbol = null;
            int thisAtomicNumber = -1;
            float thisAtomicMass = -1f;
            float thisBoilingPoint = -1f;
            float thisMeltingPoint = -1f;
            int thisYearDiscovered = int.MaxValue;
            int[] thisShellConfiguration = null;
            ElementGroup thisElementGroup = ElementGroup.None;

            for (int i = 0; i < lines.Length; i++)
            {
                string l = lines[i].Trim();
                // Lines starting with ';' are comments.
                if (l.Length > 0 && l[0] == ';') continue;

                if (l.Length > 2 && l[0] == '[' && l[l.Length - 1] == ']')
                {
                    // A new header closes the previous record, and the next record starts from the
                    // sentinels, so it inherits no key it omits from the one before.
                    if (headerName != null)
                    {
                        resultList.Add(new Element(thisShellConfiguration, thisElementGroup, thisAtomicNumber, thisYearDiscovered,
                            thisAtomicMass, thisBoilingPoint, thisMeltingPoint, thisSymbol, headerName));
                        thisSymbol = null;
                        thisAtomicNumber = -1;
                        thisAtomicMass = thisBoilingPoint = thisMeltingPoint = -1f;
                        thisYearDiscovered = int.MaxValue;
                        thisShellConfiguration = null;
                        thisElementGroup = ElementGroup.None;
                    }
                    // Requiring more than 2 characters means an empty "[]" is not taken as a
                    // header and falls through to key parsing.
                    headerName = l.Substring(1, l.Length - 2);
                    continue;
                }

                // RemoveEmptyEntries plus the Length == 2 test drops lines with an empty value or
                // more than one '='.
                string[] keyValue = l.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                if (keyValue.Length == 2)
                {
                    switch (keyValue[0])
                    {
                        case "Symbol":
                            thisSymbol = keyValue[1];
                            break;
                        case "Atomic Number":
                            // int.Parse and float.Parse use the current culture, matching
                            // Serialize, which also writes with the current culture.
                            thisAtomicNumber = int.Parse(keyValue[1]);
                            break;
                        case "Atomic Mass":
                            thisAtomicMass = float.Parse(keyValue[1]);
                            break;
                        case "Boiling Point":
                            thisBoilingPoint = float.Parse(keyValue[1]);
                            break;
                        case "Melting Point":
                            thisMeltingPoint = float.Parse(keyValue[1]);
                            break;
                        case "Year Discovered":
                            thisYearDiscovered = int.Parse(keyValue[1]);
                            break;
                        case "Shells":
                            thisShellConfiguration = StringToInt32Array(keyValue[1]);
                            break;
                        case "Group":
                            // Enum.Parse is case-sensitive and throws on an unknown group name.
                            thisElementGroup = (ElementGroup)Enum.Parse(typeof(ElementGroup), keyValue[1]);
                            break;
                    }
                }
            }

            //Save the record still open after the last line, whatever that line is.
            if (headerName != null)
            {
                resultList.Add(new Element(thisShellConfiguration, thisElementGroup, thisAtomicNumber,
                    thisYearDiscovered, thisAtomicMass, thisBoilingPoint, thisMeltingPoint, thisSymbol, headerName));
            }

            return resultList.ToArray();
        }

        /// <summary>
        /// Serializes a list of elements into a serialized string.
        /// </summary>
        public static string Serialize(IEnumerable<Element> elements, ElementSortMode sortMode = ElementSortMode.None)
        {
            StringBuilder result = new StringBuilder();

            switch (sortMode)
            {
                case ElementSortMode.AtomicNumber:
                    elements = elements.OrderBy(e => e.AtomicNumber);
                    break;
                case ElementSortMode.Name:
                    elements = elements.OrderBy(e => e.Name);
                    break;
            }

            foreach (Element e in elements)
            {
                result
                    .AppendLine('[' + e.Name + ']')
                    .AppendLine("Symbol=" + e.Symbol)
                    .AppendLine("Group=" + e.Group)
                    .AppendLine("Atomic Number=" + e.AtomicNumber)
                    .AppendLine("Atomic Mass=" + e.AtomicMass)
                    .AppendLine("Boiling Point=" + e.BoilingPoint)
                    .AppendLine("Melting Point=" + e.MeltingPoint)
                    .AppendLine("Year Discovered=" + e.YearDiscovered)
                    .AppendLine("Shells=" + Int32ArrayToString(e.ShellConfiguration))
                    .AppendLine();
            }

            // Removes the trailing blank line and line break left after the last record.
            return result.ToString().TrimEnd(); //Trim excess.
        }

        private static string Int32ArrayToString(IEnumerable<int> numbers)
        {
            string result = string.Empty;
            foreach (int i in numbers)
            {
                result += i + ",";
            }
            return result.TrimEnd(',');
        }

        private static int[] StringToInt32Array(string str)
        {
            // Both commas and spaces split the list, so "2, 8" and "2,8" parse the same way.
            return str.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }
    }
}
