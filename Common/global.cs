/*
 * Static session state shared by Common's windows, Service and the host, which fills the fields
 * after login. Only G_ApiUrl gets a value by itself, read from appSettings by the static
 * initializer, and tests overwrite it.
 */
using System.Collections.Generic;
using System.Configuration;

namespace Common
{
    /// <summary>
    /// 全局会话状态，由宿主程序在登录之后填写
    /// </summary>
    public class global
    {
        /// <summary>
        /// 接口基地址，读取宿主 App.config 的 appSettings["ApiUrl"]
        /// </summary>
        public static string G_ApiUrl = ConfigurationManager.AppSettings["ApiUrl"];

        public static string G_token;
        //已绑定的手机号
        public static string G_SystemMobile;
        //绑定手机号窗口返回的手机号
        public static string g_phonereturndata;
        //4：刚绑定了手机号
        public static int optype;
        //书架当前页码
        public static int G_PageNum;
        //书架当前分类ID（整数）
        public static int G_Type;
        //所选分类的ID
        public static string G_TabType;
        public static List<licateall> G_Licateall;
        public static licateall G_Teachinfo;
        public static dataall G_DataALL;
    }
}
