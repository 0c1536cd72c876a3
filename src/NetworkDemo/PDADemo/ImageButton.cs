using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDADemo
{
    /// <summary>
    /// A button drawn as its BackgroundImage, scaled to the control.
    /// </summary>
    public class ImageButton : Control
    {
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            if (BackgroundImage != null)
            {
                e.Graphics.DrawImage(BackgroundImage, ClientRectangle);
            }
        }
    }
}
