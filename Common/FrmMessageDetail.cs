/*
 * Read-only window for one system message: title, time and body text blocks are stacked above a
 * close button, with a fixed width and a height that follows the text. The m_Title, m_Time and
 * m_Detail properties read and write those blocks directly, so they can be set before or after the
 * window is shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common
{
    /// <summary>
    /// 系统消息详情
    /// </summary>
    public class FrmMessageDetail : Window
    {
        /// <summary>
        /// Title and detail wrap within the 480 width; the time line does not wrap.
        /// </summary>
        private readonly TextBlock m_title = new TextBlock { FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap };
        private readonly TextBlock m_time = new TextBlock { Margin = new Thickness(0, 5, 0, 10) };
        private readonly TextBlock m_detail = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public FrmMessageDetail()
        {
            Title = "系统消息";
            Width = 480;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            Button btn_ok = new Button { Content = "关闭", Width = 80, Margin = new Thickness(10), IsDefault = true };
            btn_ok.Click += (sender, e) => Close();
            StackPanel panel = new StackPanel { Margin = new Thickness(20) };
            panel.Children.Add(m_title);
            panel.Children.Add(m_time);
            panel.Children.Add(m_detail);
            panel.Children.Add(btn_ok);
            Content = panel;
        }

        public string m_Title
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        public string m_Time
        {
            get { return m_time.Text; }
            set { m_time.Text = value; }
        }

        public string m_Detail
        {
            get { return m_detail.Text; }
            set { m_detail.Text = value; }
        }
    }
}
