/*
 * Modal window that binds a phone number to the current session: the user types a number, and OK
 * (or Enter) posts it with global.G_token through Service.Post_BindPhone. The result reaches the
 * caller only through the shared globals. The constructor clears global.g_phonereturndata, so once
 * ShowDialog returns, a non-empty value there (together with global.optype 4) means the bind
 * succeeded. Cancel, Esc or closing the window leaves it empty. An expired login ends the whole
 * application instead of returning.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common
{
    /// <summary>
    /// 绑定手机号：成功后 global.g_phonereturndata 为所绑定的手机号，global.optype 为 4
    /// </summary>
    public class FrmGrantRole : Window
    {
        public TextBox txt_phone = new TextBox { Width = 200, Margin = new Thickness(10) };

        private int m_type;
        /// <summary>
        /// 1 尚未绑定手机号，2 更换已绑定的手机号
        /// </summary>
        public int Type
        {
            get { return m_type; }
            set
            {
                m_type = value;
                // Only 2 changes the caption; any other value, including the default 0, keeps the
                // bind title.
                Title = m_type == 2 ? "更换手机号" : "绑定手机号";
            }
        }

        public FrmGrantRole()
        {
            global.g_phonereturndata = string.Empty;
            Title = "绑定手机号";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;

            // IsDefault lets Enter run bindPhone, and IsCancel on the other button lets Esc close
            // the window without touching the globals.
            Button btn_ok = new Button { Content = "确定", Width = 80, Margin = new Thickness(10), IsDefault = true };
            btn_ok.Click += (sender, e) => bindPhone();
            Button btn_cancel = new Button { Content = "取消", Width = 80, Margin = new Thickness(10), IsCancel = true };
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(10) };
            row.Children.Add(new Label { Content = "手机号：", VerticalAlignment = VerticalAlignment.Center });
            row.Children.Add(txt_phone);
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            buttons.Children.Add(btn_ok);
            buttons.Children.Add(btn_cancel);
            StackPanel panel = new StackPanel();
            panel.Children.Add(row);
            panel.Children.Add(buttons);
            Content = panel;
        }

        private void bindPhone()
        {
            // Only surrounding spaces are removed; there is no format or length check here, so any
            // non-blank text is sent.
            string phone = txt_phone.Text.Trim();
            if (string.IsNullOrEmpty(phone))
            {
                new FrmMessage(1, "手机号不能为空！").ShowDialog();
                return;
            }
            baseinfo bi = Service.Post_BindPhone(global.G_token, phone);
            // A null result, from a network or parse failure in Service.Post, falls through with
            // no message and the window stays open.
            if (bi != null)
            {
                if (bi.Status == "1")
                {
                    global.g_phonereturndata = phone;
                    global.optype = 4;
                    Close();
                }
                else if (bi.Status == "0" && bi.Error_Code == "1005")
                {
                    new FrmMessage(1, bi.Msg).ShowDialog();
                    // After the message is dismissed the whole application exits, not just this
                    // window.
                    Application.Current.Shutdown();
                }
                else
                {
                    // Any other failure, including status "0" with another code, shows the generic
                    // MessageInfo.msg9001 and keeps the window open for another try.
                    new FrmMessage(1, MessageInfo.msg9001).ShowDialog();
                }
            }
        }
    }
}
