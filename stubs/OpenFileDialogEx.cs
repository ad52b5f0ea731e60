// Stands in for MobilePractices.OpenFileDialogEx (a Windows Mobile file picker), handed on to
// Windows Forms' OpenFileDialog.
using System.Windows.Forms;

namespace MobilePractices.OpenFileDialogEx
{
    public class OpenFileDialogEx
    {
        // A bare pattern such as "*.wav".
        public string Filter { get; set; }
        public string FileName { get; set; }

        public DialogResult ShowDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (!string.IsNullOrEmpty(Filter))
                    dialog.Filter = Filter.Contains("|") ? Filter : Filter + "|" + Filter;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK) FileName = dialog.FileName;
                return result;
            }
        }
    }
}
