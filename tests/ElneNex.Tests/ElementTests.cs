/*
 * Checks Element's text format: a round trip through Serialize and Deserialize under each sort
 * mode, skipping of comments and blank lines, and an ArgumentException for a record that lacks any
 * key. Inputs come either from the Make helper or from edits of the Record template made with
 * Replace. The assembly attribute turns off parallel runs across the whole test assembly, so the
 * tests that swap Console.In or write Settings.Default never overlap.
 */
using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElneNex.Tests
{
    public class ElementTests
    {
        /// <summary>
        /// Record is one complete record made of a bracketed header and key=value lines. The tests
        /// delete a key by replacing its whole line, which works because each key line appears
        /// once. They rename the record by replacing "Carbon", which appears only in the header.
        /// </summary>
        private const string Record = "[Carbon]\nSymbol=C\nGroup=OtherNonmetal\nAtomic Number=6\nAtomic Mass=12.011\n" +
            "Boiling Point=4300\nMelting Point=3800\nYear Discovered=0\nShells=2,4\n";

        /// <summary>
        /// Both numeric constructor arguments that follow atomicNumber are derived from it, so each
        /// test element differs in those values; Zinc (30) gets 1830 and 75.0. The constants 1000.5
        /// and 500.25 have fractional parts that binary floats hold exactly, so exact equality
        /// after the text round trip is a fair check.
        /// </summary>
        private static Element Make(string name, string symbol, int atomicNumber, params int[] shells)
        {
            return new Element(shells, ElementGroup.TransitionMetal, atomicNumber, 1800 + atomicNumber,
                atomicNumber * 2.5f, 1000.5f, 500.25f, symbol, name);
        }

        /// <summary>
        /// None keeps the array order. AtomicNumber gives Argon 18, Zinc 30, Mercury 80. Name sorts
        /// alphabetically.
        /// </summary>
        [Theory]
        [InlineData(ElementSortMode.None, "Zinc,Argon,Mercury")]
        [InlineData(ElementSortMode.AtomicNumber, "Argon,Zinc,Mercury")]
        [InlineData(ElementSortMode.Name, "Argon,Mercury,Zinc")]
        public void SerializeThenDeserializeKeepsEveryValueInTheSortOrder(ElementSortMode mode, string expectedNames)
        {
            Element[] elements =
            {
                Make("Zinc", "Zn", 30, 2, 8, 18, 2),
                Make("Argon", "Ar", 18, 2, 8, 8),
                Make("Mercury", "Hg", 80, 2, 8, 18, 32, 18, 2)
            };

            Element[] result = Element.Deserialize(Element.Serialize(elements, mode));

            Assert.Equal(expectedNames, string.Join(",", result.Select(e => e.Name)));
            foreach (Element read in result)
            {
                // Elements are matched by name because the order changes with the sort mode;
                // Single also fails if two written elements shared a name.
                Element written = elements.Single(e => e.Name == read.Name);
                Assert.Equal(written.Symbol, read.Symbol);
                Assert.Equal(written.Group, read.Group);
                Assert.Equal(written.AtomicNumber, read.AtomicNumber);
                Assert.Equal(written.AtomicMass, read.AtomicMass);
                Assert.Equal(written.BoilingPoint, read.BoilingPoint);
                Assert.Equal(written.MeltingPoint, read.MeltingPoint);
                Assert.Equal(written.YearDiscovered, read.YearDiscovered);
                Assert.Equal(written.ShellConfiguration, read.ShellConfiguration);
            }
        }

        [Fact]
        public void DeserializeSkipsCommentsAndBlankLines()
        {
            // The input starts with a comment line and a blank line, puts a blank line and an
            // indented comment inside the first record, separates the two records with CRLF, and
            // ends on a comment with no trailing newline.
            string content = "; a comment\n\n" + Record.Replace("Symbol=C\n", "Symbol=C\n\n  ; another\n") + "\r\n" +
                Record.Replace("Carbon", "Carbon Again") + "; a last line that is a comment";

            Element[] result = Element.Deserialize(content);

            Assert.Equal(new[] { "Carbon", "Carbon Again" }, result.Select(e => e.Name));
            Assert.All(result, e => Assert.Equal(new[] { 2, 4 }, e.ShellConfiguration));
            // The derived Neutrons value is checked on the second record, so parsing after the
            // comments and CRLF still yields complete data.
            Assert.Equal(6, result[1].Neutrons);
        }

        [Theory]
        [InlineData("Symbol=C\n")]
        [InlineData("Group=OtherNonmetal\n")]
        [InlineData("Atomic Number=6\n")]
        [InlineData("Atomic Mass=12.011\n")]
        [InlineData("Boiling Point=4300\n")]
        [InlineData("Melting Point=3800\n")]
        [InlineData("Year Discovered=0\n")]
        [InlineData("Shells=2,4\n")]
        public void ARecordMissingAKeyThrowsWhetherFirstOrLater(string key)
        {
            // Replacing the whole key line with an empty string removes that key and leaves every
            // other line intact.
            string missing = Record.Replace(key, string.Empty);

            Assert.Throws<ArgumentException>(() => Element.Deserialize(missing));
            // The complete Record goes first, so the missing key is also detected in a later
            // record; renaming the copy keeps the two section names distinct.
            Assert.Throws<ArgumentException>(() => Element.Deserialize(Record + missing.Replace("Carbon", "Second")));
        }
    }
}
