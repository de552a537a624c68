/*
 * A WPF user control shows an item as two layered images: image1 is a frame picked by M_type, and
 * image2 is a picture loaded from the absolute URI in ImgStr. The constructor scales both images
 * once, relative to a 1920x1040 work area, and setting M_type also moves image2's margin.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace UCBook
{
    /// <summary>
    /// UCBook.xaml 的交互逻辑
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        private string m_imgstr;
        public string ImgStr
        {
            get { return m_imgstr; }
            set 
            {
                m_imgstr = value;
                // A null or empty value keeps whatever image2 already shows.
                if (!string.IsNullOrEmpty(m_imgstr))
                {
                    // A relative or malformed string makes the Uri constructor throw, after
                    // m_imgstr has already been stored.
                    image2.Source = new BitmapImage(new Uri(m_imgstr, UriKind.Absolute));
                }
            }
        }
        private int m_type;
        public int M_type
        {
            get { return m_type; }
            set 
            {
                m_type = value; 
                // Only zero picks the first frame; any other value, negative ones included, picks
                // the second.
                if (m_type == 0)
                {
                    image1.Source = new BitmapImage(new Uri("/UCBook;component/教材.png", UriKind.Relative));
                    // Right and Bottom stay zero, so only the top-left offset changes, by 0 or 3
                    // pixels.
                    image2.Margin = new Thickness()
                    {
                        Left = 0,
                        Top =0
                    };
                }
                else
                {
                    image1.Source = new BitmapImage(new Uri("/UCBook;component/教案.png", UriKind.Relative));
                    image2.Margin = new Thickness()
                    {
                        Left = 3,
                        Top = 3
                    };
                }
            }
        }
        public UserControl1()
        {
            InitializeComponent();
            // For example, a 1280x680 work area gives image1 168*1280/1920 = 112 wide and
            // 223*680/1040 ≈ 145.8 high.
            UserControlZoom(168, 223, image1);
            // Sizes are computed only here, so a later change to the work area is not picked up.
            UserControlZoom(162, 215, image2);
        }
        /// <summary>
        /// 控件自动缩放
        /// </summary>
        /// <param name="control_w">控件原宽度</param>
        /// <param name="control_h">控件原高度</param>
        /// <param name="uc">控件</param>
        public static void UserControlZoom(double control_w, double control_h, Image uc)
        {
            //控件宽度 = 原宽度*当前分辨率宽度/1920 
            uc.Width = control_w * SystemParameters.WorkArea.Width / 1920;
            //控件高度 = 原高度*当前分辨率高度/1040 
            uc.Height = control_h * SystemParameters.WorkArea.Height / 1040;
        }
        
    }
}
