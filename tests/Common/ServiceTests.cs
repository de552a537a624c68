/*
 * Integration tests that run Common.Service over real HTTP against an in-process ApiServer. xUnit
 * builds a new instance for each test, so every test gets a fresh server loaded from data.json on
 * a free loopback port, with global.G_ApiUrl repointed to it, and Dispose stops it. The assertions
 * rely on that data: the teacher token has a bound phone and exactly one unread notice, feedback 1
 * carries a support reply still marked new, and another known token has no phone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs;
using Xunit;

namespace Components.Tests.Common
{
    /// <summary>
    /// Common.Service 对接 stubs/ 中的接口替身：每个测试在空闲的本机端口上启动一份新的替身（数据来自 data.json），
    /// 并通过 global.G_ApiUrl 指向它。
    /// </summary>
    public class ServiceTests : IDisposable
    {
        private const string m_teacher = "token-teacher";
        private readonly ApiServer m_server;

        public ServiceTests()
        {
            int port = freePort();
            m_server = new ApiServer(AppDomain.CurrentDomain.BaseDirectory);
            m_server.Start(port);
            global.G_ApiUrl = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            m_server.Stop();
        }

        private static int freePort()
        {
            // Port 0 lets the OS pick an unused port; the listener stops at once so the server can
            // bind it, and the port is only known to be free at that moment.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static sysMessagedata notices(string token)
        {
            return JsonConvert.DeserializeObject<sysMessagedata>(Service.Post_SysMessageList(token).Msg);
        }

        private static List<question> history(string page, string pagesize)
        {
            return JsonConvert.DeserializeObject<List<question>>(Service.Post_HistoryList(page, m_teacher, pagesize).Msg);
        }

        [Fact]
        public void Notices_CarryTheBoundPhone_AndChangeStatusMarksOneRead()
        {
            sysMessagedata data = notices(m_teacher);
            Assert.Equal("13800000001", data.GetSystemMobile);
            // Single fails the test unless exactly one notice starts unread.
            sysMessage unread = data.Data.Single(m => m.ReadStatus == "0");

            Assert.Equal("1", Service.Post_ChangeStatus(m_teacher, unread.ID).Status);

            Assert.Equal("1", notices(m_teacher).Data.Single(m => m.ID == unread.ID).ReadStatus);
        }

        [Fact]
        public void SavedFeedback_ComesBackFirstInTheHistory_PagedNewestFirst()
        {
            string content = "封面显示不出来 & 页码 1+1=2";
            // The content mixes & and + so that form encoding on the way out and base64 on the way
            // back are both exercised; type "1" with an empty id creates a new feedback.
            baseinfo saved = Service.Post_SaveReturnDetail("1", "", "新的反馈", m_teacher, "13800000001", content);
            Assert.Equal("1", saved.Status);

            question first = history("1", "15")[0];
            Assert.Equal("新的反馈", first.Title);
            Assert.Equal(content, PubMethod.DecodeBase64(first.Content));
            Assert.Equal("0", first.Is_Read);
            // 每页一条时第二页是较早的那条反馈
            Assert.Equal("1", history("2", "1").Single().ID);
        }

        [Fact]
        public void Detail_ListsSupportThenUserReplies_AndClearsTheNewReplyMark()
        {
            // Feedback 1 starts with a support reply flagged as new; the type "2" save then
            // appends the user's reply after it, giving statuses "1" then "2".
            Assert.Equal("1", history("1", "15").Single(q => q.ID == "1").Is_Read);
            Assert.Equal("1", Service.Post_SaveReturnDetail("2", "1", "", m_teacher, "", "已经解决了").Status);

            JObject detail = JObject.Parse(Service.Post_ReturnDetail(m_teacher, "1").Msg);
            List<historyreturn> replies = detail["Has_Many"].ToObject<List<historyreturn>>();

            Assert.Equal("1", (string)detail["ID"]);
            Assert.Equal(new[] { "1", "2" }, replies.Select(r => r.Status));
            Assert.Equal("已经解决了", PubMethod.DecodeBase64(replies[1].Rec_content));
            Assert.Equal("0", history("1", "15").Single(q => q.ID == "1").Is_Read);
        }

        [Fact]
        public void BindingAPhone_IsReturnedByTheNoticeList()
        {
            // This token is known but has no phone; an unknown token would return the 1005
            // failure, whose Msg is not a sysMessagedata document.
            Assert.Equal("", notices("token-new").GetSystemMobile);

            Assert.Equal("1", Service.Post_BindPhone("token-new", "13900000002").Status);

            Assert.Equal("13900000002", notices("token-new").GetSystemMobile);
        }

        [Fact]
        public void UnknownTokenOrId_FailWithTheirCodes()
        {
            baseinfo bi = Service.Post_HistoryList("1", "no-such-token", "15");
            Assert.Equal("0", bi.Status);
            Assert.Equal("1005", bi.Error_Code);

            bi = Service.Post_ReturnDetail(m_teacher, "999");
            Assert.Equal("0", bi.Status);
            // Only "not 1005" is checked, so a known token with a missing id must not be reported
            // as an expired login.
            Assert.NotEqual("1005", bi.Error_Code);
        }

        [Fact]
        public void NothingListening_ReturnsNull()
        {
            // A freshly freed port has no listener, so the connection fails and Post returns null
            // rather than throwing.
            global.G_ApiUrl = "http://127.0.0.1:" + freePort();

            Assert.Null(Service.Post_SysMessageList(m_teacher));
        }
    }
}
