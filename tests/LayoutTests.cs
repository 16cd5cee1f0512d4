/*
 * Lays out plain boxes, labels and outlines on shown forms with LayoutManager and checks the
 * positions and sizes it gives. The cases cover column and row order, wrapping at the client
 * height, and a label tied to the control after it. They also cover centring in equal cells, a
 * nested container laid out first by its group rules, and controls taller than the form. Show
 * fills and shows a form, and LayOut applies one set of main-window rules.
 */
using System.Drawing;
using System.Windows.Forms;
using HPRO.SDIG.Controls;
using HPRO.SDIG.GraphicsControls;
using RALRAREX.Common;
using Xunit;

namespace RALRAREX.Common.Tests
{
    public class LayoutTests
    {
        /// <summary>Controls only count as visible once their form is shown.</summary>
        static HProControlForm Show(Control container, int width, int height, params Control[] controls)
        {
            // TabIndex follows the argument order; a container that is not a form is only filled,
            // and null is returned for it.
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].TabIndex = i;
                container.Controls.Add(controls[i]);
            }
            HProControlForm form = container as HProControlForm;
            if (form != null)
            {
                form.Show();
                form.ClientSize = new Size(width, height);
            }
            return form;
        }

        static void LayOut(HProControlForm form, eControlOrder order, eControlPlacement placement, int spacing, bool tie)
        {
            LayoutManager lm = new LayoutManager(form);
            lm.SetMainWindowRules(order, placement, spacing, tie);
            lm.AdjustWindow();
        }

        static Control Box(int width, int height)
        {
            return new HProControl { Size = new Size(width, height) };
        }

        [Fact]
        public void ColumnsWrapIntoNextColumnAndSizeTheForm()
        {
            // Client height 130, spacing 5: boxes go at y 5 and 5 + 50 + 5 = 60; a third at 115
            // would end at 165, so it starts a column at x 5 + 100 + 5 = 110. The width becomes
            // 110 + 100 + 5 = 215, and the hidden box is not placed.
            Control[] c = { Box(100, 50), Box(100, 50), Box(100, 50), Box(100, 50), Box(30, 30) };
            c[4].Visible = false;
            HProControlForm form = Show(new HProControlForm(), 400, 130, c);
            LayOut(form, eControlOrder.Columns, eControlPlacement.Skewed, 5, false);
            Assert.Equal(new Point(5, 5), c[0].Location);
            Assert.Equal(new Point(5, 60), c[1].Location);
            Assert.Equal(new Point(110, 5), c[2].Location);
            Assert.Equal(new Point(110, 60), c[3].Location);
            Assert.Equal(new Point(0, 0), c[4].Location);
            Assert.Equal(215, form.ClientSize.Width);
            form.Close();
        }

        [Fact]
        public void LabelMovesToTheNextColumnWithItsControl()
        {
            // The label would fit at y 60, but the box after it would end at 135, past 130, so
            // with the tie flag both move: label at (110, 5), box at 5 + 20 + 5 = 30.
            Control[] c = { Box(100, 50), new HProLabel { Size = new Size(100, 20) }, Box(100, 50) };
            HProControlForm form = Show(new HProControlForm(), 400, 130, c);
            LayOut(form, eControlOrder.Columns, eControlPlacement.Skewed, 5, true);
            Assert.Equal(new Point(110, 5), c[1].Location);
            Assert.Equal(new Point(110, 30), c[2].Location);
            form.Close();
        }

        [Fact]
        public void CentredRowsUseTheLargestCellAndSizeBorders()
        {
            // Every cell takes the size of the largest control, 60 by 40, and cells start at 2 and
            // step 62. The 40 by 20 box is centred at 126 + 10, 2 + 10, and the first outline sits
            // at 2 + 25, 2 + 15, the spot a 10 by 10 control gets.
            Control[] c = { new RectangleGC { Size = new Size(10, 10) }, Box(60, 40), Box(40, 20), new RectangleGC { Size = new Size(10, 10) } };
            HProControlForm form = Show(new HProControlForm(), 500, 300, c);
            LayOut(form, eControlOrder.Rows, eControlPlacement.Centered, 2, false);
            Assert.Equal(new Point(27, 17), c[0].Location);
            Assert.Equal(new Point(64, 2), c[1].Location);
            Assert.Equal(new Point(136, 12), c[2].Location);
            Assert.Equal(new Size(70, 50), c[0].Size);
            Assert.Equal(new Size(10, 10), c[3].Size);
            form.Close();
        }

        [Fact]
        public void NestedContainerIsLaidOutByItsGroupRulesFirst()
        {
            Control[] inner = { Box(50, 20), Box(50, 20), new RectangleGC { Size = new Size(10, 10) } };
            Panel panel = new Panel { Size = new Size(200, 100) };
            // The panel is not a form, so Show only adds its children. Rows with spacing 3 put
            // them at (3, 3) and (3 + 50 + 3, 3) and make the panel 3 + 20 + 3 = 26 high. The main
            // column then puts the box at 5 + 26 + 5 = 36.
            Show(panel, 0, 0, inner);
            Control box = Box(100, 50);
            HProControlForm form = Show(new HProControlForm(), 400, 400, panel, box);
            LayoutManager lm = new LayoutManager(form);
            lm.SetGroupControlRules(0, eControlOrder.Rows, eControlPlacement.Skewed, 3, Point.Empty, false);
            lm.SetMainWindowRules(eControlOrder.Columns, eControlPlacement.Skewed, 5, false);
            lm.MaxWindowSize = new Point(100000, 100);
            lm.AdjustWindow();
            Assert.Equal(new Point(3, 3), inner[0].Location);
            Assert.Equal(new Point(56, 3), inner[1].Location);
            Assert.Equal(26, panel.Height);
            Assert.Equal(new Point(5, 36), box.Location);
            Assert.Equal(100, lm.MaxWindowSize.Y);
            Assert.True(lm.MaxWindowSize.X < 100000);
            form.Close();
        }

        [Fact]
        public void TallControlsStartOrGrowAColumn()
        {
            // A single control taller than the client area still gets the first slot at (5, 5); in
            // the second case the asserted width is 115 + 150 + 5 = 270.
            Control first = Box(50, 200);
            HProControlForm form = Show(new HProControlForm(), 200, 100, first);
            LayOut(form, eControlOrder.Columns, eControlPlacement.Skewed, 5, false);
            Assert.Equal(new Point(5, 5), first.Location);
            form.Close();

            Control[] c = { Box(100, 20), Box(150, 200) };
            form = Show(new HProControlForm(), 200, 100, c);
            LayOut(form, eControlOrder.Columns, eControlPlacement.Skewed, 5, false);
            Assert.Equal(new Point(115, 5), c[1].Location);
            Assert.Equal(270, form.ClientSize.Width);
            form.Close();
        }
    }
}
