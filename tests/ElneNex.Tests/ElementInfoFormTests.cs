/*
 * Opens the detail dialog for sodium and checks its labels' text and that a diagram image exists.
 * It also checks the four lookup addresses kept in the lookup menu items' Tag values, and that the
 * diagram's context menu offers only Save As.
 */
using System.Linq;
using System.Windows.Forms;
using ElneNex.Forms;
using Xunit;
using static ElneNex.Tests.MainFormTests;

namespace ElneNex.Tests
{
    public class ElementInfoFormTests
    {
        [Fact]
        public void DetailsShowTheValuesLookupsAndSaveAs()
        {
            // Index 10 of the shipped list is expected to be sodium, atomic number 11.
            Element sodium = ShippedElements()[10];

            using (ElementInfoForm form = new ElementInfoForm(sodium))
            {
                form.Show();

                Assert.Equal("Sodium", form.Text);
                Assert.Equal("Group: Alkali Metal", Field<Label>(form, "labelGroup").Text);
                Assert.Equal("Atomic Number: 11", Field<Label>(form, "labelAtomicNum").Text);
                // Mass and both temperatures are compared with the element's own values as
                // formatted by string concatenation, so the test does not fix their digits.
                Assert.Equal("Atomic Mass: " + sodium.AtomicMass, Field<Label>(form, "labelAtomicMass").Text);
                Assert.Equal("Discovered: 1807", Field<Label>(form, "labelDiscovered").Text);
                Assert.Equal("Boiling Point: " + sodium.BoilingPoint + "k", Field<Label>(form, "labelBoilingPoint").Text);
                Assert.Equal("Melting Point: " + sodium.MeltingPoint + "k", Field<Label>(form, "labelMeltingPoint").Text);
                Assert.Equal("Shells: 2, 8, 1", Field<Label>(form, "labelShells").Text);
                Assert.NotNull(Field<PictureBox>(form, "pictureBoxDiagram").Image);

                // The addresses are read from each item's Tag in menu order, and all four end with
                // the element's name.
                string[] urls = Field<ContextMenuStrip>(form, "contextMenuLookup").Items.Cast<ToolStripItem>()
                    .Select(item => (string)item.Tag).ToArray();
                Assert.Equal(new[]
                {
                    "http://www.google.ca/#hl=en&source=hp&biw=1680&bih=892&q=Sodium",
                    "http://en.wikipedia.org/wiki/Sodium",
                    "http://www.webelements.com/Sodium",
                    "http://www.images-of-elements.com/Sodium.php"
                }, urls);

                ContextMenuStrip diagramMenu = Field<PictureBox>(form, "pictureBoxDiagram").ContextMenuStrip;
                Assert.Equal(new[] { "Save As..." }, diagramMenu.Items.Cast<ToolStripItem>().Select(item => item.Text));
            }
        }
    }
}
