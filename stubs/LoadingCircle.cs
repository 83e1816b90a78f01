// Stand-in for ToolsLibrary.LoadingCircle, the spinner control of the outside library
// ToolsLibrary: only the members SetNetWork.Designer.cs sets. While Active it draws NumberSpoke
// spokes in shades of Color and turns one step every RotationSpeed ms.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ToolsLibrary
{
    public class LoadingCircle : Control
    {
        public enum StylePresets
        {
            MacOSX
        }

        private System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer();
        private bool m_bActive;
        private int m_iStep;
        private StylePresets m_ePreset;

        public Color Color = Color.DarkGray;
        public int InnerCircleRadius = 5;
        public int OuterCircleRadius = 11;
        public int NumberSpoke = 12;
        public int SpokeThickness = 2;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            m_oTimer.Interval = 100;
            m_oTimer.Tick += delegate
            {
                m_iStep = (m_iStep + 1) % Math.Max(NumberSpoke, 1);
                Invalidate();
            };
        }

        public bool Active
        {
            get
            {
                return m_bActive;
            }
            set
            {
                m_bActive = value;
                m_oTimer.Enabled = value;
                Invalidate();
            }
        }

        public int RotationSpeed
        {
            get
            {
                return m_oTimer.Interval;
            }
            set
            {
                m_oTimer.Interval = value;
            }
        }

        /// <summary>
        /// MacOSX: twelve thin spokes from radius 5 to 11, a step every 100 ms.
        /// </summary>
        public StylePresets StylePreset
        {
            get
            {
                return m_ePreset;
            }
            set
            {
                m_ePreset = value;
                NumberSpoke = 12;
                SpokeThickness = 2;
                InnerCircleRadius = 5;
                OuterCircleRadius = 11;
                RotationSpeed = 100;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!m_bActive || NumberSpoke <= 0)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PointF center = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < NumberSpoke; i++)
            {
                // The spoke of the current step is the darkest; those behind it fade out.
                int iAge = (m_iStep - i + NumberSpoke) % NumberSpoke;
                int iAlpha = 255 - iAge * 200 / NumberSpoke;
                double dAngle = 2 * Math.PI * i / NumberSpoke;
                float fCos = (float)Math.Cos(dAngle);
                float fSin = (float)Math.Sin(dAngle);
                using (Pen oPen = new Pen(Color.FromArgb(iAlpha, Color), SpokeThickness))
                {
                    oPen.StartCap = LineCap.Round;
                    oPen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(oPen,
                        center.X + InnerCircleRadius * fCos, center.Y + InnerCircleRadius * fSin,
                        center.X + OuterCircleRadius * fCos, center.Y + OuterCircleRadius * fSin);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_oTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
