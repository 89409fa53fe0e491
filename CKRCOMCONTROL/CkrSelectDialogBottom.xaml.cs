/*
 * Code-behind of a user control that passes its OK and Cancel clicks on as its own events.
 */
using System.Windows;
using System.Windows.Controls;

namespace CKRCOMCONTROL
{
    /// <summary>
    /// 選択ダイアログの下部ボタン (OK / キャンセル)
    /// </summary>
    public partial class CkrSelectDialogBottom : UserControl
    {
        public event RoutedEventHandler OnOkClick;
        public event RoutedEventHandler OnCancelClick;

        public CkrSelectDialogBottom()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber a click does nothing. The sender becomes this control rather than
            // the button, and the original event args are passed on.
            OnOkClick?.Invoke(this, e);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            OnCancelClick?.Invoke(this, e);
        }
    }
}
