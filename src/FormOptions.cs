/*
 * Options dialog whose path box, shortcut boxes and install-type list are public, so the main form
 * reads and sets them directly.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UploadinatorInstaller
{
    public partial class FormOptions : Form
    {
        public FormOptions()
        {
            InitializeComponent();
        }

        #region "Button click handlers"

        private void buttonChangePath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog f = new FolderBrowserDialog())
            {
                // Starts the browser at the current path text; on Cancel the text box keeps its
                // value.
                f.SelectedPath = textBoxPath.Text;
                f.ShowNewFolderButton = true;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    textBoxPath.Text = f.SelectedPath;
                }
            }
        }

        #endregion
    }
}
