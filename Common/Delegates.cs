namespace Common
{
    /// <summary>
    /// 加载系统消息：msg 为接口返回的 Msg（JSON 文本），type 为标签（"1" 系统消息 … "5" 回复已发送）
    /// </summary>
    public delegate void LoadSysMessage(string msg, string type);

    /// <summary>
    /// 绑定手机号之后，传出所绑定的手机号
    /// </summary>
    public delegate void ClickPhone(string phone);

    /// <summary>
    /// 点击书籍，传出书籍ID
    /// </summary>
    public delegate void ShowBooKDetail(string bookid);
}
