using System.Drawing;
using System.Windows.Forms;
using PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls;
using Xunit;

namespace QuickVIN.Tests
{
    public class RoundRectTests
    {
        [Fact]
        public void AButtonIsFilledInsideAndRoundedAtItsCorners()
        {
            using (Panel parent = new Panel())
            using (Bitmap bitmap = new Bitmap(100, 30))
            {
                ColorRoundRectButton button = new ColorRoundRectButton(0, 0, 100, 30, "", parent);
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 30));

                Color fill = Color.FromArgb(96, 149, 201);
                Assert.Equal(fill.ToArgb(), bitmap.GetPixel(50, 15).ToArgb());
                Assert.Equal(fill.ToArgb(), bitmap.GetPixel(6, 1).ToArgb());
                Assert.NotEqual(fill.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.NotEqual(fill.ToArgb(), bitmap.GetPixel(99, 29).ToArgb());
            }
        }
    }
}
