/*
 * Demo host window with three tabs: two UCCourse shelves that differ only in m_Type, and one
 * UCMessage. The controls raise events and this window answers them: showBook shows the chosen
 * book id, and loadsysmessage turns each raw Msg string into the typed property matching its tag.
 * The constructor reads global.G_Licateall[0], so the globals must be filled before the window is
 * created.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Example
{
    /// <summary>
    /// 承载书架（UCCourse，上课与备课各一个）与消息中心（UCMessage），并处理它们的全部事件
    /// </summary>
    public class MainWindow : Window
    {
        private readonly UCCourse.UCCourse m_course = new UCCourse.UCCourse();
        private readonly UCCourse.UCCourse m_plan = new UCCourse.UCCourse();
        private readonly UCMessage.UCMessage m_message = new UCMessage.UCMessage();

        public MainWindow()
        {
            Title = "示例";
            WindowState = WindowState.Maximized;

            m_course.showBook += showBook;
            m_course.m_Type = 0;
            // Both shelves start on the first category; an empty G_Licateall throws
            // ArgumentOutOfRangeException here.
            m_course.m_TeachingInfo = global.G_Licateall[0];

            //备课：教案.png 的封面框
            m_plan.showBook += showBook;
            m_plan.m_Type = 1;
            m_plan.m_TeachingInfo = global.G_Licateall[0];

            m_message.clickphone += phone => new FrmMessage(1, "已绑定手机号：" + phone).ShowDialog();
            m_message.loadsysmessage += loadsysmessage;
            m_message.m_Type = 1;

            TabControl tabs = new TabControl();
            tabs.Items.Add(new TabItem { Header = "书架（上课）", Content = m_course });
            tabs.Items.Add(new TabItem { Header = "书架（备课）", Content = m_plan });
            tabs.Items.Add(new TabItem { Header = "消息中心", Content = m_message });
            Content = tabs;
        }

        private void showBook(string bookid)
        {
            new FrmMessage(1, "书籍ID：" + bookid).ShowDialog();
        }

        /// <summary>
        /// 按标签解析 Msg（见 README）
        /// </summary>
        private void loadsysmessage(string msg, string type)
        {
            // Tag "1" fills the system message list, "2" the feedback history and "4" one
            // feedback's detail. Tag "3" shows a confirmation and sets m_ReturnTag to 1, while "5"
            // sets it to 2 and ignores msg. Unknown tags do nothing.
            switch (type)
            {
                case "1":
                    m_message.m_SysData = JsonConvert.DeserializeObject<sysMessagedata>(msg);
                    break;
                case "2":
                    m_message.m_QuestionData = JsonConvert.DeserializeObject<List<question>>(msg);
                    break;
                case "3":
                    new FrmMessage(1, "反馈已提交！").ShowDialog();
                    m_message.m_ReturnTag = 1;
                    break;
                case "4":
                    // Tag 4's Msg is an object holding ID and a Has_Many array of replies, so it
                    // is read as a JObject rather than one model type; if Has_Many is missing,
                    // ToObject is called on null and throws.
                    JObject detail = JObject.Parse(msg);
                    m_message.m_Msgid = (string)detail["ID"];
                    m_message.m_Has_Many = detail["Has_Many"].ToObject<List<historyreturn>>();
                    break;
                case "5":
                    m_message.m_ReturnTag = 2;
                    break;
            }
        }
    }
}
