/*
 * Draws helium's single two-electron shell onto a 200-pixel bitmap. It checks the electron colour
 * at both ends of the horizontal diameter, transparency above the nucleus, and dark caption pixels
 * in the centre.
 */
using System.Drawing;
using Xunit;

namespace ElneNex.Tests
{
    public class BohrModelGenTests
    {
        [Fact]
        public void DiagramHasElectronsOnTheFirstShellAndTheNucleusCaption()
        {
            Element helium = new Element(new[] { 2 }, ElementGroup.NobleGas, 2, 1868, 4.0026f, 4.2f, 0.95f, "He", "Helium");

            using (BohrModelGen generator = new BohrModelGen())
            using (Bitmap bitmap = generator.DrawToBitmap(200, helium))
            {
                // One shell: 50 px electrons on a ring of radius (28 + 122) / 2 = 75 around (100, 100).
                Color green = Color.YellowGreen;
                Assert.Equal(green.ToArgb(), bitmap.GetPixel(175, 100).ToArgb());
                Assert.Equal(green.ToArgb(), bitmap.GetPixel(25, 100).ToArgb());
                // Nothing is drawn at this point above the nucleus, so its alpha stays 0.
                Assert.Equal(0, bitmap.GetPixel(100, 30).A);

                int dark = 0;
                // Counts pixels darker than 0.3 brightness in the 26-pixel square centred on (100,
                // 100).
                for (int x = 87; x < 113; x++)
                {
                    for (int y = 87; y < 113; y++)
                    {
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.3f) dark++;
                    }
                }
                Assert.True(dark > 10, "the caption P2 N2 is drawn in the nucleus");
            }
        }
    }
}
