namespace Common
{
    /// <summary>
    /// 提示信息
    /// </summary>
    public class MessageInfo
    {
        //接口调用失败
        public static string msg9001 = "操作失败，请稍后重试！";
    }
}
