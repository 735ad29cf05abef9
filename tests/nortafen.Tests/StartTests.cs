/*
 * Checks Main at start-up: its UI culture, its first label and the default register and log paths
 * in the program folder. It also checks both browse buttons, answering the file dialog through
 * Choose and comparing the filter shown and the path placed in the text box.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace nortafen.Tests
{
    public class StartTests : Window
    {
        [Fact]
        public void Start_labels_window_sets_culture_and_fills_default_paths()
        {
            string startupPath = Path.GetDirectoryName(Application.ExecutablePath);
            // A French UI culture is set first, so the test can see Main replace it with LCID
            // 1033.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            using (new Main())
                Assert.Equal(1033, Thread.CurrentThread.CurrentUICulture.LCID);

            Assert.Equal("Register file:", Get<Label>("label1").Text);
            Assert.Equal(Path.Combine(startupPath, "register.xml"), Get<TextBox>("txtRegisterFile").Text);
            Assert.Equal(Path.Combine(startupPath, "event_management_install_log.txt"), Get<TextBox>("txtInstallLog").Text);
        }

        [Fact]
        public void Browse_register_file_offers_xml_files_and_takes_the_chosen_path()
        {
            Assert.Equal(Choose("btnSelectRegister", "chosen.xml", "XML files (*.xml)"), Get<TextBox>("txtRegisterFile").Text);
        }

        [Fact]
        public void Browse_install_log_offers_text_files_and_takes_the_chosen_path()
        {
            Assert.Equal(Choose("btnSelectLogFile", "chosen.txt", "Text files (*.txt)"), Get<TextBox>("txtInstallLog").Text);
        }

        // Types a file name into the dialog the button opens and accepts it; returns the file's path.
        string Choose(string button, string fileName, string filter)
        {
            // The file is created empty beforehand, so the chosen path names a real file.
            string path = Path.Combine(Path.GetTempPath(), fileName);
            File.WriteAllText(path, "");
            string shownFilter = null;
            Click(button, dialog =>
            {
                // Matching the exact type leaves ComboBox subclasses out. Of the rest, the
                // drop-down list shows the filter and the editable box takes the file name.
                var boxes = All(dialog).OfType<ComboBox>().Where(box => box.GetType() == typeof(ComboBox)).ToList();
                shownFilter = boxes.Single(box => box.DropDownStyle == ComboBoxStyle.DropDownList).Text;
                boxes.Single(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(filter, shownFilter);
            return path;
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Yields every descendant, each control before its own children.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }
    }
}
