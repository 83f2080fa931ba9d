using System.Windows.Forms;
using UploadinatorInstaller.Properties;

namespace UploadinatorInstaller
{
    /// <summary>
    /// Shows the product logo, scaled to fit. The logo art is missing: Resources/logo.png is a
    /// blank placeholder.
    /// </summary>
    public class LogoControl : PictureBox
    {
        public LogoControl()
        {
            Image = Resources.Logo;
            SizeMode = PictureBoxSizeMode.Zoom;
        }
    }
}
