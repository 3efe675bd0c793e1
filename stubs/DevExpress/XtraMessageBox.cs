// 替身(stand-in): 代替 DevExpress.XtraEditors 程序集。没有任何包源提供 DevExpress，
// 这里只保留程序调用的 XtraMessageBox.Show 两个重载，转交给 System.Windows.Forms.MessageBox.Show。
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Shows the plain system dialog, not the skinned DevExpress window.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
