/*
 * Client for the platform API. Each public method names an action and its form fields, and the
 * shared Post sends them as a form POST to global.G_ApiUrl + "/" + action, then parses the reply
 * as a baseinfo. G_ApiUrl, and for these calls global.G_token, must be set first. Every failure
 * (no server, an HTTP error status, unreadable JSON) collapses into null, so callers see either
 * null or an envelope whose Status they must check, with Msg's content depending on the action.
 */
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// 平台接口：表单（UTF-8）提交到 global.G_ApiUrl，返回 baseinfo；网络或解析失败返回 null
    /// </summary>
    public class Service
    {
        /// <summary>
        /// 系统消息列表
        /// </summary>
        public static baseinfo Post_SysMessageList(string token)
        {
            return Post("SysMessageList", new NameValueCollection { { "token", token } });
        }

        /// <summary>
        /// 系统消息设为已读
        /// </summary>
        public static baseinfo Post_ChangeStatus(string token, string id)
        {
            return Post("ChangeStatus", new NameValueCollection { { "token", token }, { "id", id } });
        }

        /// <summary>
        /// 历史反馈列表
        /// </summary>
        public static baseinfo Post_HistoryList(string page, string token, string pagesize)
        {
            return Post("HistoryList", new NameValueCollection { { "page", page }, { "token", token }, { "pagesize", pagesize } });
        }

        /// <summary>
        /// 保存反馈：type "1" 新反馈，"2" 回复反馈 id
        /// </summary>
        public static baseinfo Post_SaveReturnDetail(string type, string id, string title, string token, string contact, string content)
        {
            return Post("SaveReturnDetail", new NameValueCollection
            {
                { "type", type }, { "id", id }, { "title", title }, { "token", token }, { "contact", contact }, { "content", content }
            });
        }

        /// <summary>
        /// 反馈详情及回复记录
        /// </summary>
        public static baseinfo Post_ReturnDetail(string token, string id)
        {
            return Post("ReturnDetail", new NameValueCollection { { "token", token }, { "id", id } });
        }

        /// <summary>
        /// 绑定手机号
        /// </summary>
        public static baseinfo Post_BindPhone(string token, string phone)
        {
            return Post("BindPhone", new NameValueCollection { { "token", token }, { "phone", phone } });
        }

        private static baseinfo Post(string action, NameValueCollection fields)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    // UploadValues throws WebException on a non-success status such as 404, and
                    // the catch turns that into null; a reply body that is not JSON throws in
                    // DeserializeObject and also yields null.
                    byte[] answer = client.UploadValues(global.G_ApiUrl + "/" + action, "POST", fields);
                    return JsonConvert.DeserializeObject<baseinfo>(Encoding.UTF8.GetString(answer));
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
