/*
 * Shows modal WPF message boxes with a single OK button, titled 情報 or エラー.
 */
using System;
using System.Windows;

namespace CKRCOMCONTROL
{
    /// <summary>
    /// メッセージ表示
    /// </summary>
    public static class CkrMessage
    {
        public static void ShowInfomation(string message)
        {
            MessageBox.Show(message, "情報", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// メッセージに例外のメッセージを添えてエラーとして表示する
        /// </summary>
        public static void ShowErrorMessage(Exception ex, string message)
        {
            // Trim drops the leading line break when message is empty, so "" with "x" shows just
            // "x".
            MessageBox.Show((message + Environment.NewLine + ex.Message).Trim(), "エラー", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
