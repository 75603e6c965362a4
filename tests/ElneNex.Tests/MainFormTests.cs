/*
 * Checks the shipped Elements.ini data and the main periodic-table window: the count and layout of
 * the cells, hovering and clicking cells, hovering the legend and the bottom indicator, and
 * clicking the Bohr diagram to change its direction. It also holds the reflection helpers Field
 * and Raise, which GuessTheElementTests uses as well. Raise calls protected On* handlers directly,
 * so most tests need no visible window. The click test shows the form and runs a timer that closes
 * the detail windows.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElneNex.Forms;
using Xunit;

namespace ElneNex.Tests
{
    public class MainFormTests
    {
        internal static T Field<T>(object owner, string name)
        {
            // With Instance | NonPublic, GetField finds the private fields declared on the runtime
            // type of owner, but not private fields of its base classes. The cast throws if the
            // field holds another type.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        internal static void Raise(Control control, string method, EventArgs e)
        {
            // The overload is chosen by the exact runtime type of e. A MouseEventArgs therefore
            // selects OnMouseMove(MouseEventArgs), and EventArgs.Empty selects
            // OnMouseEnter(EventArgs).
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        internal static Element[] ShippedElements()
        {
            // The file is read from the test's base directory, so it must be copied next to the
            // test assembly.
            return Element.Deserialize(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elements.ini")));
        }

        [Fact]
        public void ShippedFileHoldsThe118ElementsInOrder()
        {
            Element[] elements = ShippedElements();

            Assert.Equal(Enumerable.Range(1, 118), elements.Select(e => e.AtomicNumber));
            // Each element's electron count must equal its atomic number.
            Assert.All(elements, e => Assert.Equal(e.AtomicNumber, e.ElectronCount));
            Assert.All(elements, e => Assert.NotNull(ElementGroupInfo.GetInfo(e.Group)));
            Assert.Equal(118, elements.Select(e => e.Symbol).Distinct().Count());
        }

        [Fact]
        public void MainWindowPlacesOneCellPerElement()
        {
            using (MainForm form = new MainForm())
            {
                ElementCell[] cells = form.Controls.OfType<ElementCell>().ToArray();

                Assert.Equal(118, cells.Length);
                // Distinct locations mean no two cells are placed at the same point.
                Assert.Equal(118, cells.Select(c => c.Location).Distinct().Count());
                ElementCell hydrogen = cells.Single(c => c.Element.Symbol == "H");
                ElementCell helium = cells.Single(c => c.Element.Symbol == "He");
                ElementCell lithium = cells.Single(c => c.Element.Symbol == "Li");
                ElementCell lanthanum = cells.Single(c => c.Element.Symbol == "La");
                ElementCell hafnium = cells.Single(c => c.Element.Symbol == "Hf");
                // Hydrogen and helium share a row, hydrogen and lithium share a column, and
                // hafnium lies between lanthanum and helium horizontally. Lanthanum sits below
                // radium's bottom edge, in a row apart from the main table.
                Assert.Equal(hydrogen.Top, helium.Top);
                Assert.Equal(hydrogen.Left, lithium.Left);
                Assert.True(helium.Left > hafnium.Left && hafnium.Left > lanthanum.Left);
                Assert.True(lanthanum.Top > cells.Single(c => c.Element.Symbol == "Ra").Bottom);
            }
        }

        [Fact]
        public void HoveringACellIsolatesItsGroupInTheLegend()
        {
            using (MainForm form = new MainForm())
            {
                ElementCell iodine = form.Controls.OfType<ElementCell>().Single(c => c.Element.Symbol == "I");

                // Entering a cell must isolate its group in the legend and pass the element to
                // both the info display and the Bohr diagram.
                Raise(iodine, "OnMouseEnter", EventArgs.Empty);

                Assert.Equal(ElementGroup.Halogen, Field<ElementGroupDisplay>(form, "elementGroupDisplay").IsolatedGroup);
                Assert.Same(iodine.Element, Field<Element>(Field<ElementInfoDisplay>(form, "elementInfoDisplay"), "element"));
                Assert.Same(iodine.Element, Field<Element>(Field<AnimatedBohrDiagram>(form, "animatedBohrDiagram"), "lastElement"));
            }
        }

        [Fact]
        public void ClickingTheDiagramStepsItsDirection()
        {
            using (AnimatedBohrDiagram diagram = new AnimatedBohrDiagram())
            {
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                string steps = Field<Drawing.Rotation>(diagram, "orbitDirection").ToString();
                for (int i = 0; i < 3; i++)
                {
                    Raise(diagram, "OnMouseDown", click);
                    steps += "," + Field<Drawing.Rotation>(diagram, "orbitDirection");
                }

                // Each click moves the direction one step through Clockwise, CounterClockwise and
                // None, then wraps back to Clockwise.
                Assert.Equal("Clockwise,CounterClockwise,None,Clockwise", steps);
            }
        }

        [Fact]
        public void ClickingACellSelectsItAndOpensItsDetails()
        {
            using (MainForm form = new MainForm())
            using (Timer closer = new Timer { Interval = 100 })
            {
                form.Show();
                ElementCell[] cells = form.Controls.OfType<ElementCell>().ToArray();
                string shown = null;
                // The tick records each detail window's title and closes it. The assertion comes
                // right after Raise with no pumping, so the tick has to run while the click
                // handler is still in progress.
                closer.Tick += (sender, e) =>
                {
                    // OpenForms is copied with ToArray because closing a form removes it from that
                    // collection.
                    foreach (ElementInfoForm details in Application.OpenForms.OfType<ElementInfoForm>().ToArray())
                    {
                        shown = details.Text;
                        details.Close();
                    }
                };
                closer.Start();

                Raise(cells[7], "OnClick", EventArgs.Empty);
                Assert.Equal(cells[7].Element.Name, shown);
                Raise(cells[25], "OnClick", EventArgs.Empty);

                Assert.Equal(cells[25].Element.Name, shown);
                // Only the cell clicked last stays selected.
                Assert.Equal(new[] { cells[25] }, cells.Where(c => c.Selected));
            }
        }

        [Fact]
        public void HoveringTheLegendOrTheIndicatorDisablesTheCellsOutsideTheGroup()
        {
            using (MainForm form = new MainForm())
            {
                ElementGroupDisplay legend = Field<ElementGroupDisplay>(form, "elementGroupDisplay");
                ElementCell[] cells = form.Controls.OfType<ElementCell>().ToArray();

                // Halogen is the fourth entry: second column, second row of the legend.
                Raise(legend, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, legend.Width * 3 / 4, legend.Height * 3 / 10, 0));

                // Only the halogens stay enabled, listed in cell order.
                Assert.Equal(new[] { "F", "Cl", "Br", "I", "At", "Ts" }, cells.Where(c => c.Enabled).Select(c => c.Element.Symbol));

                Raise(legend, "OnMouseLeave", EventArgs.Empty);

                Assert.All(cells, c => Assert.True(c.Enabled));

                BottomGroupIndicator indicator = Field<BottomGroupIndicator>(form, "bottomGroupIndicator");
                // A point at x 2, three quarters of the way down the indicator, must enable only
                // atomic numbers 89 to 103.
                Raise(indicator, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 2, indicator.Height * 3 / 4, 0));

                Assert.Equal(Enumerable.Range(89, 15), cells.Where(c => c.Enabled).Select(c => c.Element.AtomicNumber));

                Raise(indicator, "OnMouseLeave", EventArgs.Empty);

                Assert.All(cells, c => Assert.True(c.Enabled));
            }
        }
    }
}
