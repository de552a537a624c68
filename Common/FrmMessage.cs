/*
 * Modal notice built in code: type 2 gives an error title and any other value a plain notice
 * title. The message wraps inside a fixed 360-wide window whose height follows the text, and since
 * callers use ShowDialog, their code waits until OK closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common
{
    /// <summary>
    /// 模态提示框：type 1 提示，2 错误
    /// </summary>
    public class FrmMessage : Window
    {
        public FrmMessage(int type, string msg)
        {
            Title = type == 2 ? "错误" : "提示";
            Width = 360;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;

            Button btn_ok = new Button { Content = "确定", Width = 80, Margin = new Thickness(10), IsDefault = true };
            btn_ok.Click += (sender, e) => Close();
            StackPanel panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = msg, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(20) });
            panel.Children.Add(btn_ok);
            Content = panel;
        }
    }
}
