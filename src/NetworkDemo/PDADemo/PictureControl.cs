using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDADemo
{
    /// <summary>
    /// Shows one frame of an icon strip: BackgroundImage holds the frames side by side, each the
    /// size of the control, and frame ImageIndex, counted from the left, is drawn.
    /// </summary>
    public class PictureControl : Control
    {
        private int imageIndex;

        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (BackgroundImage != null)
            {
                Rectangle frame = new Rectangle(imageIndex * Width, 0, Width, Height);
                e.Graphics.DrawImage(BackgroundImage, ClientRectangle, frame, GraphicsUnit.Pixel);
            }
            base.OnPaint(e);
        }
    }
}
