/*
 * Shapes that Newtonsoft.Json fills from the platform answers. Every call returns a baseinfo
 * envelope, and when Status is "1" its Msg string holds a second JSON document that callers
 * deserialize again into one of the other types. Flags and ids stay strings as sent, so checks
 * compare text such as "0" and "1", not numbers. Fields marked base64 need PubMethod.DecodeBase64
 * before display.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 接口返回：Status "1" 成功，"0" 失败；Error_Code "1005" 登录失效；Msg 为提示或数据（JSON 文本）
    /// </summary>
    public class baseinfo
    {
        public string Status { get; set; }
        public string Error_Code { get; set; }
        public string Msg { get; set; }
    }

    /// <summary>
    /// 系统消息列表及已绑定的手机号
    /// </summary>
    public class sysMessagedata
    {
        public string GetSystemMobile { get; set; }
        public List<sysMessage> Data { get; set; }
    }

    public class sysMessage
    {
        public string ID { get; set; }
        public string Msg_Title { get; set; }
        public string Msg_Content { get; set; }
        //"0" 未读，"1" 已读
        public string ReadStatus { get; set; }
        public string Created_at { get; set; }
    }

    /// <summary>
    /// 带已读/未读图标的系统消息
    /// </summary>
    public class sysMessageMore : sysMessage
    {
        public string ImageUrl { get; set; }
    }

    /// <summary>
    /// 历史反馈，Content 为 base64
    /// </summary>
    public class question
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        //"1" 有新回复
        public string Is_Read { get; set; }
    }

    /// <summary>
    /// 反馈的回复记录：Status "1" 客服，"2" 本人；Rec_content 为 base64
    /// </summary>
    public class historyreturn
    {
        public string ID { get; set; }
        public string Status { get; set; }
        public string Rec_content { get; set; }
        public string Created_at { get; set; }
    }

    /// <summary>
    /// 书籍分类，Lib_Arr 每个内层列表为一页
    /// </summary>
    public class licateall
    {
        public string ID { get; set; }
        public string LC_NAME { get; set; }
        /// <summary>
        /// The outer list holds pages and each inner list holds one page of books; Program.category
        /// puts ten on a page, so twelve books give pages of ten and two.
        /// </summary>
        public List<List<teachbookall>> Lib_Arr { get; set; }
    }

    public class teachbookall
    {
        public string ID { get; set; }
        public string Lib_Name { get; set; }
        public string Img_Url { get; set; }
        public string Img_Name { get; set; }
    }

    /// <summary>
    /// 登录后取得的公共数据
    /// </summary>
    public class dataall
    {
        //封面下载地址
        public string Oss_Url { get; set; }
    }
}
