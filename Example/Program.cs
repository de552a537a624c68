/*
 * Prepares what the components expect after a login and then starts WPF: the token from
 * appSettings, a cover base URL equal to the API URL, two book categories, and the first
 * category's ID as the selected tab. All of this is set before MainWindow reads it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows;
using Common;

namespace Example
{
    /// <summary>
    /// 示例宿主：完成完整客户端在登录后做的准备（填写 Common.global），再打开承载控件的窗口
    /// </summary>
    public class Program
    {
        /// <summary>
        /// WPF windows need a single-threaded apartment, so Main is marked STAThread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            global.G_token = ConfigurationManager.AppSettings["Token"];
            //封面从替身的文件存储下载
            global.G_DataALL = new dataall { Oss_Url = global.G_ApiUrl };
            global.G_Licateall = new List<licateall>
            {
                //十二本：第一页十本，第二页两本
                category("1", "语文教材", Enumerable.Range(101, 12).Select(n => n.ToString()).ToArray()),
                category("2", "数学教材", "201", "202")
            };
            global.G_TabType = global.G_Licateall[0].ID;

            Application app = new Application();
            app.Run(new MainWindow());
        }

        /// <summary>
        /// 书籍的分类，每页十本（Lib_Arr 一项一页），封面为替身 oss/cover/book.png
        /// </summary>
        private static licateall category(string id, string name, params string[] bookids)
        {
            List<List<teachbookall>> pages = new List<List<teachbookall>>();
            for (int i = 0; i < bookids.Length; i++)
            {
                // A new page starts at indexes 0, 10, 20 and so on; for twelve ids, indexes 0 to 9
                // fill page one and 10 to 11 fill page two. With no ids the page list stays empty.
                if (i % 10 == 0)
                {
                    pages.Add(new List<teachbookall>());
                }
                pages[pages.Count - 1].Add(new teachbookall { ID = bookids[i], Lib_Name = name + bookids[i], Img_Url = "cover/", Img_Name = "book.png" });
            }
            return new licateall { ID = id, LC_NAME = name, Lib_Arr = pages };
        }
    }
}
