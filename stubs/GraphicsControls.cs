// Stand-in for the host program: the outline control of HPRO.SDIG.GraphicsControls.
using System.Drawing;
using System.Windows.Forms;

namespace HPRO.SDIG.GraphicsControls
{
    public class RectangleGC : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - 1);
            base.OnPaint(e);
        }
    }
}
