/*
 * 平台 Web 接口的替身（stand-in），不是真正的平台服务器。
 * 真正的接口无法取得；本程序在本机 127.0.0.1 上用 HttpListener 应答 Common.Service 的各个调用，
 * 状态保存在内存中，启动时从旁边的 data.json 读入（用户、系统消息、反馈及回复），
 * GET 请求从旁边的 oss 文件夹提供文件（书籍封面的下载地址）。
 * 运行：mono ApiServer.exe 端口
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace Stubs
{
    public class ApiServer
    {
        public class User
        {
            public string Token;
            public string Phone;
            //已读的系统消息ID
            public List<string> Read = new List<string>();
        }

        public class Notice
        {
            public string ID, Msg_Title, Msg_Content, Created_at;
        }

        public class Reply
        {
            //Status "1" 客服，"2" 用户本人
            public string ID, Status, Text, Created_at;
        }

        public class Feedback
        {
            public string ID, Token, Title, Contact, Content, Created_at;
            //有未查看的客服回复
            public bool Unseen;
            public List<Reply> Replies = new List<Reply>();
        }

        public class Data
        {
            public List<User> Users;
            public List<Notice> Notices;
            public List<Feedback> Feedbacks;
        }

        private readonly Data m_data;
        private readonly string m_ossPath;
        private readonly HttpListener m_listener = new HttpListener();
        private readonly object m_lock = new object();

        public ApiServer(string folder)
        {
            m_data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(Path.Combine(folder, "data.json")));
            m_ossPath = Path.Combine(folder, "oss");
        }

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            new ApiServer(AppDomain.CurrentDomain.BaseDirectory).Start(port);
            Console.WriteLine("ApiServer: http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            new Thread(listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }

        private void listen()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    handle(context);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void handle(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
            byte[] body;
            if (context.Request.HttpMethod == "GET")
            {
                //封面文件
                string file = Path.Combine(m_ossPath, path);
                body = File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            else
            {
                NameValueCollection form;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    form = HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8);
                }
                object answer;
                lock (m_lock)
                {
                    answer = answerFor(path, form);
                }
                body = answer == null ? null : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json; charset=utf-8";
            }
            if (body == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        private object answerFor(string action, NameValueCollection form)
        {
            User user = m_data.Users.Find(u => u.Token == form["token"]);
            if (user == null)
            {
                return fail("1005", "登录已失效，请重新登录！");
            }
            Feedback feedback = m_data.Feedbacks.Find(f => f.Token == user.Token && f.ID == form["id"]);
            switch (action)
            {
                case "SysMessageList":
                    return ok(new
                    {
                        GetSystemMobile = user.Phone,
                        Data = m_data.Notices.Select(n => new { n.ID, n.Msg_Title, n.Msg_Content, ReadStatus = user.Read.Contains(n.ID) ? "1" : "0", n.Created_at })
                    });
                case "ChangeStatus":
                    if (!m_data.Notices.Exists(n => n.ID == form["id"]))
                    {
                        return fail("1004", "消息不存在！");
                    }
                    if (!user.Read.Contains(form["id"]))
                    {
                        user.Read.Add(form["id"]);
                    }
                    return ok("");
                case "BindPhone":
                    user.Phone = form["phone"];
                    return ok("");
                case "HistoryList":
                    int page = int.Parse(form["page"]);
                    int pagesize = int.Parse(form["pagesize"]);
                    return ok(m_data.Feedbacks.Where(f => f.Token == user.Token)
                        .OrderByDescending(f => int.Parse(f.ID))
                        .Skip((page - 1) * pagesize).Take(pagesize)
                        .Select(f => new { f.ID, f.Title, Content = encode(f.Content), Is_Read = f.Unseen ? "1" : "0" }));
                case "ReturnDetail":
                    if (feedback == null)
                    {
                        return fail("1004", "反馈不存在！");
                    }
                    feedback.Unseen = false;
                    return ok(new
                    {
                        feedback.ID,
                        Has_Many = feedback.Replies.Select(r => new { r.ID, r.Status, Rec_content = encode(r.Text), r.Created_at })
                    });
                case "SaveReturnDetail":
                    if (form["type"] == "1")
                    {
                        feedback = new Feedback
                        {
                            ID = (m_data.Feedbacks.Select(f => int.Parse(f.ID)).DefaultIfEmpty(0).Max() + 1).ToString(),
                            Token = user.Token,
                            Title = form["title"],
                            Contact = form["contact"],
                            Content = form["content"],
                            Created_at = now()
                        };
                        m_data.Feedbacks.Add(feedback);
                    }
                    else if (form["type"] == "2" && feedback != null)
                    {
                        feedback.Replies.Add(new Reply { ID = (feedback.Replies.Count + 1).ToString(), Status = "2", Text = form["content"], Created_at = now() });
                    }
                    else
                    {
                        return fail("1004", "反馈不存在！");
                    }
                    return ok(new { feedback.ID });
                default:
                    return null;
            }
        }

        private static object ok(object data)
        {
            return new { Status = "1", Error_Code = "", Msg = data as string ?? JsonConvert.SerializeObject(data) };
        }

        private static object fail(string code, string msg)
        {
            return new { Status = "0", Error_Code = code, Msg = msg };
        }

        private static string encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        private static string now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
