using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows;
using Common;

namespace Example
{
    /// <summary>
    /// 示例宿主：完成完整客户端在登录后做的准备（填写 Common.global），再打开承载控件的窗口
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            global.G_token = ConfigurationManager.AppSettings["Token"];
            //封面从替身的文件存储下载
            global.G_DataALL = new dataall { Oss_Url = global.G_ApiUrl };
            global.G_Licateall = new List<licateall>
            {
                category("1", "语文教材", "101", "102", "103"),
                category("2", "数学教材", "201", "202")
            };
            global.G_TabType = global.G_Licateall[0].ID;

            Application app = new Application();
            app.Run(new MainWindow());
        }

        /// <summary>
        /// 一页书籍的分类，封面为替身 oss/cover/book.png
        /// </summary>
        private static licateall category(string id, string name, params string[] bookids)
        {
            List<teachbookall> page = new List<teachbookall>();
            foreach (string bookid in bookids)
            {
                page.Add(new teachbookall { ID = bookid, Lib_Name = name + bookid, Img_Url = "cover/", Img_Name = "book.png" });
            }
            return new licateall { ID = id, LC_NAME = name, Lib_Arr = new List<List<teachbookall>> { page } };
        }
    }
}
