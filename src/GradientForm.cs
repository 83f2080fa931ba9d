using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UploadinatorInstaller
{
    /// <summary>
    /// A form whose background fades from Color1 at the top to Color2 at the bottom.
    /// </summary>
    public class GradientForm : Form
    {
        public Color Color1 { get; set; }

        public Color Color2 { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (var brush = new LinearGradientBrush(ClientRectangle, Color1, Color2, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
