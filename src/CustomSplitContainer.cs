/*
 * A SplitContainer whose paint and background-paint overrides are empty and never call the base
 * methods, so it draws nothing of its own.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SysFrame
{
    class CustomSplitContainer : SplitContainer
    {
       

        public CustomSplitContainer() : base()
        {

        }

        protected override void OnPaint(PaintEventArgs pe)
        {
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
         
        }
    }
}
