// Stand-in for the host library Common (see README): the message box the data model uses, shown with Windows Forms.
using System.Windows.Forms;

namespace Common
{
    public class ProxyMessageBox : Dml.IMessageBox
    {
        public void Show(string text, string caption)
        {
            MessageBox.Show(text, caption);
        }
    }
}
