/*
 * Checks that a ColorRoundRectButton paints the expected fill color inside its body but leaves its
 * extreme corner pixels unfilled. It also checks that painting with a clip covering only the right
 * half still fills that half without filling the corner. The first render goes through
 * DrawToBitmap. The second calls Control's protected OnPaint by reflection on a Graphics over the
 * same bitmap.
 */
using System.Drawing;
using System.Reflection;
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
                // One row below the top edge and six columns in is already filled, so the rounding
                // ends within those first pixels.
                Assert.Equal(fill.ToArgb(), bitmap.GetPixel(6, 1).ToArgb());
                Assert.NotEqual(fill.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.NotEqual(fill.ToArgb(), bitmap.GetPixel(99, 29).ToArgb());

                // A paint of the right half alone still fills the whole button.
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // Clearing to white ensures any fill found afterwards comes from this OnPaint
                    // call and not from the earlier DrawToBitmap.
                    graphics.Clear(Color.White);
                    typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { new PaintEventArgs(graphics, new Rectangle(50, 0, 50, 30)) });
                }
                Assert.Equal(fill.ToArgb(), bitmap.GetPixel(75, 15).ToArgb());
                // The corner must stay unfilled here too, so the rounding stays at the button's
                // own corners even though only the right half was asked for.
                Assert.NotEqual(fill.ToArgb(), bitmap.GetPixel(99, 29).ToArgb());
            }
        }
    }
}
