/*
 * Static helpers for decoding base64 feedback text to a UTF-8 string and for loading a picture
 * only when its file exists.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common
{
    public class PubMethod
    {
        /// <summary>
        /// base64 解码为 UTF-8 文本，格式错误时抛出异常
        /// </summary>
        public static string DecodeBase64(string code)
        {
            // Only malformed base64 throws; byte runs that are not valid UTF-8 become replacement
            // characters.
            return Encoding.UTF8.GetString(Convert.FromBase64String(code));
        }

        /// <summary>
        /// 读取图片，文件不存在时返回 null
        /// </summary>
        public static ImageSource getImageSourceByPath(string path)
        {
            if (File.Exists(path))
                return new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
            return null;
        }
    }
}
