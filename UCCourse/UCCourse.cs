/*
 * A WPF page control that shows a teaching library as category tabs, each split into pages of up
 * to ten book covers in two rows of five. Every size and margin is a design pixel value scaled by
 * the work-area size against a 1920 by 1040 reference. Choosing a tab or a page arrow writes the
 * current tab and page into the shared Common.global state and redraws the tab background. It then
 * hides all ten slots, refills them from one page of the category's Lib_Arr, and downloads missing
 * covers into a local bookimg folder. Clicking a cover raises showBook with the ID stored for that
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common;
using System.IO;
using System.Net;

namespace UCCourse
{
    /// <summary>
    /// UCCourse.xaml 的交互逻辑
    /// </summary>
    public partial class UCCourse : UserControl
    {
        /// <summary>
        /// Backing field for NowPage. It is 1-based, so the page on screen is Lib_Arr[nowpage - 1].
        /// </summary>
        private int nowpage;
        /// <summary>
        /// Setting the page also saves it to Common.global.G_PageNum, updates the page label and
        /// swaps the previous-arrow image. It does not render any books. Callers follow it with
        /// setTeachingBookDefault and setTeachingBookResourceAndViseble, or with an m_TeachingInfo
        /// assignment.
        /// </summary>
        public int NowPage
        {
            get { return nowpage; }
            set 
            { 
                nowpage = value;
                //记录所点书籍的页码
                Common.global.G_PageNum = nowpage;
                lb_page.Content = nowpage.ToString();

                // Only the exact value 1 selects the first-page arrow image; any other value,
                // including 0, gets the normal one.
                if (nowpage == 1)
                {
                    this.pre_page.Source = getImageSourceByString(@"img/左不.png");
                }
                else
                {
                    this.pre_page.Source = getImageSourceByString(@"img/左.png");
                }
            }
        }
        //父组件页签
        private string m_licatetype;
        public string LicateType
        {
            get { return m_licatetype; }
            set { m_licatetype = value; }
        }
        private int m_type;
        /// <summary>
        /// Setting m_Type lays out the books and name labels again for that mode and passes the
        /// mode to every book control. The field is assigned before setBookPosition because that
        /// method branches on m_type: 1 selects one layout and any other value selects the other.
        /// </summary>
        public int m_Type
        {
            get { return m_type; }
            set 
            { 
                m_type = value;
                //书籍位置
                setBookPosition();
                //书籍图片
                setbookimg(m_type);//0上课，1备课
            }
        }
        /// <summary>
        /// Per-slot book IDs, filled by setTeachingBookResourceAndViseble and read by
        /// ucbook1_MouseDown. They are static, so every UCCourse instance reads and writes the same
        /// ten values. The last page rendered by any instance decides which ID a click sends.
        /// </summary>
        private static string bookid1 = string.Empty;
        private static string bookid2 = string.Empty;
        private static string bookid3 = string.Empty;
        private static string bookid4 = string.Empty;
        private static string bookid5 = string.Empty;
        private static string bookid6 = string.Empty;
        private static string bookid7 = string.Empty;
        private static string bookid8 = string.Empty;
        private static string bookid9 = string.Empty;
        private static string bookid10 = string.Empty;
        public string bookid = string.Empty;


        private Common.licateall m_teachinginfo;
        /// <summary>
        /// Assigning a category both publishes it as Common.global.G_Teachinfo and renders it. With
        /// a null value or a null Lib_Arr, only the global is updated and the screen keeps what it
        /// showed before.
        /// </summary>
        public Common.licateall m_TeachingInfo
        {
            get { return m_teachinginfo; }
            set 
            { 
                m_teachinginfo = value;
                Common.global.G_Teachinfo = m_teachinginfo;
                if (m_teachinginfo != null && m_teachinginfo.Lib_Arr != null)
                { 
                    //总页码
                    allpage = m_teachinginfo.Lib_Arr.Count;
                    // Tab texts and the background come from the global category list and
                    // G_TabType, not from the assigned value. Callers therefore set G_TabType
                    // first, as the tab handlers do.
                    setLiCaTeByType(Common.global.G_Licateall);
                    setimage1source(Common.global.G_TabType.ToString());
                    // Every slot is hidden before the page is filled, so slots beyond the page's
                    // book count stay hidden. Example: Lib_Arr holds 3 pages and nowpage is 5
                    // after a restore. The guard below fails, and all ten slots remain hidden.
                    setTeachingBookDefault();
                    if (m_teachinginfo.Lib_Arr.Count >= nowpage)
                    {
                        // nowpage is 1-based, hence the -1. Covers missing on disk show the
                        // placeholder in this render. saveImgToLocal runs afterwards and fetches
                        // them, so later renders of the page find them.
                        setTeachingBookResourceAndViseble(m_teachinginfo.Lib_Arr[nowpage - 1]);
                        saveImgToLocal(Common.global.G_DataALL.Oss_Url,m_teachinginfo.Lib_Arr[nowpage - 1]);
                    }
                    //页码
                    lb_page.Content = nowpage;
                }
            }
        }
        //总页码
        private int allpage = 0;
        /// <summary>
        /// Lays out the arrows, the page badge and the book grid for the current work area, and
        /// restores the page last stored in G_PageNum. setBookPosition runs while m_type still
        /// holds its default of 0, so the type 0 layout applies until m_Type is assigned.
        /// </summary>
        public UCCourse()
        {
            InitializeComponent();
            // In the designer none of the layout runs, so the globals and image files it reads are
            // not touched there.
            bool isDesign = System.ComponentModel.DesignerProperties.GetIsInDesignMode(this);
            if (!isDesign)
            {
                this.setBookPosition();
                //页数
                this.pre_page.Source = getImageSourceByString(@"img/左.png");
                // Example at a 1920 by 1040 work area: the 75 by 75 arrow gets Left 35 * (1920 -
                // 75) / 128 ≈ 504.5 and Top 199 * (1040 - 75) / 256 ≈ 750.1. The next arrow's px
                // of 50 gives Left ≈ 720.7.
                PrePageimgSet(UCCourse.width, UCCourse.heigth, 35, 199, pre_page);
                this.next_page.Source = getImageSourceByString(@"img/右.png");
                NextPageimgSet(UCCourse.width, UCCourse.heigth, 50, 199, next_page);
                this.page.Source = getImageSourceByString(@"img/页数选中.png");
                PageNumimgSet(UCCourse.width, UCCourse.heigth, 43, 190, this.page);
                LablePageNumimgSet(UCCourse.width, UCCourse.heigth, 43, 191, this.lb_page);

                // A stored page of 1 or below becomes 1. A larger value is restored even if it
                // exceeds the category's page count; the m_TeachingInfo setter and
                // pre_page_MouseDown both allow for that.
                if (Common.global.G_PageNum > 1)
                {
                    this.NowPage = Common.global.G_PageNum;
                }
                else
                {
                    this.NowPage = 1;
                }
                //跳转页签之前，已打开的书页码
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook1);
                // These calls run after setBookPosition. They reset every book control to 168 by
                // 223 design pixels but keep the margins setBookPosition computed. Without them,
                // ucbook2 to ucbook10 would keep the 226 height from NextbookimgSet.
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook2);
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook3);
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook4);
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook5);
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook6);
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook7);
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook8);
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook9);
                UserControlZoom(168, 223, UCCourse.width, UCCourse.heigth, ucbook10);
            }
        }

        /// <summary>
        /// Gives all ten book controls the same M_type value; what that value changes lies in
        /// UCBook.UserControl1.
        /// </summary>
        private void setbookimg(int type)
        {
            this.ucbook1.M_type = type;
            this.ucbook2.M_type = type;
            this.ucbook3.M_type = type;
            this.ucbook4.M_type = type;
            this.ucbook5.M_type = type;
            this.ucbook6.M_type = type;
            this.ucbook7.M_type = type;
            this.ucbook8.M_type = type;
            this.ucbook9.M_type = type;
            this.ucbook10.M_type = type;
        }

        //原始分辨率
        private static double width = System.Windows.SystemParameters.WorkArea.Width;
        /// <summary>
        /// This value and width are read once, when the class is first used. The layout methods
        /// never see later changes to the work area.
        /// </summary>
        private static double heigth = System.Windows.SystemParameters.WorkArea.Height;
        /// <summary>
        /// Captured once at type initialization, while getImageSourceByString reads
        /// Environment.CurrentDirectory on every call. If the process changes its current
        /// directory, covers and arrow images resolve against different folders.
        /// </summary>
        private static string basePath = Environment.CurrentDirectory;

        /// <summary>
        /// Reference resolution that every design pixel value is scaled against. A size s becomes s
        /// * run / 1920 horizontally and s * run / 1040 vertically, so at exactly 1920 by 1040 a
        /// design pixel stays one pixel.
        /// </summary>
        private static double width_d = 1920;
        private static double heigth_d = 1040;

        //本体控件转换比列
        public static void UserControlZoom(double control_w, double control_h, double run_w, double run_h, UCBook.UserControl1 uc)
        {
            // Example: a 1280 by 700 work area makes a book 168 * 1280 / 1920 = 112 wide and 223 *
            // 700 / 1040 ≈ 150.1 high. Only the size changes; the margin is left as it is.
            uc.Width = control_w * run_w / width_d;
            uc.Height = control_h * run_h / heigth_d;
        }

        /// <summary>
        /// 设置书本位置
        /// </summary>
        private void setBookPosition()
        {
            //首个页签坐标，上课，备课(都为第一行)
            if (m_type == 1)
            {
                //备课图片坐标
                setLbBookPosition(Common.global.G_Licateall.Count,m_type);
                // Both branches build the same two rows of five. The first book of each row is
                // placed absolutely, and each later book is offset by g from its left neighbour at
                // the same Top. Only the row heights and the label placement differ by mode.
                // Example at 1920 by 1040: ucbook1 gets Left 9.3 * (1920 - 168) / 128 ≈ 127.3 and
                // Top 56.5 * (1040 - 223) / 256 ≈ 180.3. ucbook2 sits 15.9 * (1920 - 168) / 128 ≈
                // 217.6 further right.
                double g = 15.9;
                double el = 55;
                double el2 = 146;
                //第一行(页头)
                FirstbookimgSet(UCCourse.width, UCCourse.heigth, 9.3, el+1.5, ucbook1);
                // Each call reads the previous book's Margin, so the calls must run left to right
                // within a row.
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el, ucbook1, ucbook2);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el, ucbook2, ucbook3);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el, ucbook3, ucbook4);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el, ucbook4, ucbook5);
                //第二行(页头)
                FirstbookimgSet(UCCourse.width, UCCourse.heigth, 9.3, el2, ucbook6);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el2, ucbook6, ucbook7);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el2, ucbook7, ucbook8);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el2, ucbook8, ucbook9);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el2, ucbook9, ucbook10);

                // In this mode names are placed by shixunbookimgnamelableSet, which pins each
                // label just above its book's bottom edge. It reads the books' margins and
                // heights, so it has to run after the books are placed.
                double ep = 0.8;
                double ep2 = 0.3;
                //包含弹出，然后执行，设置地址，图片不消失
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook1, img_lb1);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook2, img_lb2);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook3, img_lb3);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook4, img_lb4);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook5, img_lb5);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, 6.8, ucbook6, img_lb6);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, 6.8, ucbook7, img_lb7);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, 1.0, 6.8, ucbook8, img_lb8);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, 1.2, 6.8, ucbook9, img_lb9);
                shixunbookimgnamelableSet(UCCourse.width, UCCourse.heigth, 1.2, 6.8, ucbook10, img_lb10);
            }
            else
            {
                //上课图片坐标
                setLbBookPosition(Common.global.G_Licateall.Count, m_type);
                // Same grid, with row Tops from el 47 and el2 140.5. At 1920 by 1040 the first
                // row's Top is (47 + 1.5) * (1040 - 223) / 256 ≈ 154.8 and the second row's is
                // 140.5 * 817 / 256 ≈ 448.4.
                double g =15.9;
                double el = 47;
                double el2 = 140.5;
                //第一行(页头)
                FirstbookimgSet(UCCourse.width, UCCourse.heigth, 9.3, el+1.5, ucbook1);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el, ucbook1, ucbook2);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el, ucbook2, ucbook3);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el, ucbook3, ucbook4);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el, ucbook4, ucbook5);
                //第二行(页头)
                FirstbookimgSet(UCCourse.width, UCCourse.heigth, 9.3, el2, ucbook6);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el2, ucbook6, ucbook7);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el2, ucbook7, ucbook8);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el2, ucbook8, ucbook9);
                NextbookimgSet(UCCourse.width, UCCourse.heigth, g, el2, ucbook9, ucbook10);
                double ep = 0.8;
                double ep2 = 2;//按照备课
                // Labels sit below their books with a vertical gap scaled from py. At 1920 by
                // 1040, an ep2 of 2 adds 2 * (1040 - 223) / 256 ≈ 6.4 below ucbook1, while the
                // second row's 4.0 adds about 12.8.
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook1, img_lb1);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook2, img_lb2);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook3, img_lb3);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook4, img_lb4);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, ep2, ucbook5, img_lb5);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, 4.0, ucbook6, img_lb6);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, ep, 4.0, ucbook7, img_lb7);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, 1.0, 4.0, ucbook8, img_lb8);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, 1.2, 4.0, ucbook9, img_lb9);
                bookimgnamelableSet(UCCourse.width, UCCourse.heigth, 1.2, 4.0, ucbook10, img_lb10);
            }
        }
        //设置页签位置
        private void setLbBookPosition(int num,int type)
        {
            // Shows as many tab labels as there are categories (num) and spreads them
            // horizontally. A count outside 1 to 4 changes neither visibility nor position. With
            // one or two tabs, a type other than 0 or 1 only changes visibility. Example: one tab
            // in mode 0 at 1920 by 1040 gives lb_book1 Left 41.5 * (1920 - 131) / 128 ≈ 580 and
            // Top 24.7 * (1040 - 42) / 256 ≈ 96.3.
            double el = 24.7;//首页书的位置
            double el2 = 25;//备课页面书的位置

            if (num == 1)
            {
                this.lb_book1.Visibility = Visibility.Visible;
                this.lb_book2.Visibility = Visibility.Hidden;
                this.lb_book3.Visibility = Visibility.Hidden;
                this.lb_book4.Visibility = Visibility.Hidden;
                if (type == 0)
                {
                    //X=25:兀坐标不一致
                    bookLableSet(UCCourse.width, UCCourse.heigth, 41.5, el, this.lb_book1);
                }
                else
                {
                    if (type == 1)
                    {
                        //X=15，兀坐标一致
                        bookLableSet(UCCourse.width, UCCourse.heigth, 41.5, el2, this.lb_book1);

                    }
                }
            }
            else
            {
                if (num == 2)
                {
                    this.lb_book1.Visibility = Visibility.Visible;
                    this.lb_book2.Visibility = Visibility.Visible;
                    this.lb_book3.Visibility = Visibility.Hidden;
                    this.lb_book4.Visibility = Visibility.Hidden;
                    if (type == 0)
                    {
                        bookLableSet(UCCourse.width, UCCourse.heigth, 34.5, el, this.lb_book1);
                        bookLableSet(UCCourse.width, UCCourse.heigth, 48.5, el, this.lb_book2);
                    }
                    else
                    {
                        if (type == 1)
                        {
                            bookLableSet(UCCourse.width, UCCourse.heigth, 36, el2, this.lb_book1);
                            bookLableSet(UCCourse.width, UCCourse.heigth, 50, el2, this.lb_book2);
                        }
                    }
                }
                else
                {
                    if (num == 3)
                    {
                        this.lb_book1.Visibility = Visibility.Visible;
                        this.lb_book2.Visibility = Visibility.Visible;
                        this.lb_book3.Visibility = Visibility.Visible;
                        this.lb_book4.Visibility = Visibility.Hidden;
                        if (type == 0)
                        {
                            bookLableSet(UCCourse.width, UCCourse.heigth, 28, el, this.lb_book1);
                            bookLableSet(UCCourse.width, UCCourse.heigth, 42, el, this.lb_book2);
                            bookLableSet(UCCourse.width, UCCourse.heigth, 55.5, el, this.lb_book3);
                        }
                        else
                        {
                            // With three or four tabs, any non-zero type takes the el2 positions.
                            // The one- and two-tab cases test for 1 explicitly.
                            bookLableSet(UCCourse.width, UCCourse.heigth, 28, el2, this.lb_book1);
                            bookLableSet(UCCourse.width, UCCourse.heigth, 42, el2, this.lb_book2);
                            bookLableSet(UCCourse.width, UCCourse.heigth, 55.5, el2, this.lb_book3);
                        }
                    }
                    else
                    {
                        if (num == 4)
                        {
                            this.lb_book1.Visibility = Visibility.Visible;
                            this.lb_book2.Visibility = Visibility.Visible;
                            this.lb_book3.Visibility = Visibility.Visible;
                            this.lb_book4.Visibility = Visibility.Visible;
                            if (type == 0)
                            {
                                bookLableSet(UCCourse.width, UCCourse.heigth, 21.0, el, this.lb_book1);
                                bookLableSet(UCCourse.width, UCCourse.heigth, 34.7, el, this.lb_book2);
                                bookLableSet(UCCourse.width, UCCourse.heigth, 48.5, el, this.lb_book3);
                                bookLableSet(UCCourse.width, UCCourse.heigth, 62, el, this.lb_book4);
                            }
                            else
                            {
                                bookLableSet(UCCourse.width, UCCourse.heigth, 22.0, el2, this.lb_book1);
                                bookLableSet(UCCourse.width, UCCourse.heigth, 35, el2, this.lb_book2);
                                bookLableSet(UCCourse.width, UCCourse.heigth, 49.0, el2, this.lb_book3);
                                bookLableSet(UCCourse.width, UCCourse.heigth, 62, el2, this.lb_book4);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shortens a tab title to its first four characters, so a six-character name keeps only
        /// characters one to four. Null, empty and names of four or fewer characters are returned
        /// unchanged.
        /// </summary>
        private string Four(string str)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(str) && str.Length > 4)
            {
                result = str.Substring(0, 4);
            }
            else
            {
                result = str;
            }
            return result;
        }
        #region 页签切换
        /// <summary>
        /// The four tab handlers share one pattern for indexes 0 to 3 of Common.global.G_Licateall.
        /// Both arrows first get the images used when they cannot move. NowPage = 1 must come
        /// before the m_TeachingInfo assignment, because that setter renders Lib_Arr[nowpage - 1].
        /// In the other order it would use the old tab's page number in the new category.
        /// </summary>
        private void lb_book1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.pre_page.Source = getImageSourceByString(@"img/左不.png");
            this.next_page.Source = getImageSourceByString(@"img/右不.png");
            Common.global.G_TabType = Common.global.G_Licateall[0].ID;
            this.NowPage = 1;
            // The setter switches the next arrow back on when the new category's first page is
            // full and is not its last page.
            m_TeachingInfo = Common.global.G_Licateall[0];
            setBookPosition();
        }

        private void lb_book2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.pre_page.Source = getImageSourceByString(@"img/左不.png");
            this.next_page.Source = getImageSourceByString(@"img/右不.png");
            Common.global.G_TabType = Common.global.G_Licateall[1].ID;
            this.NowPage = 1;
            m_TeachingInfo = Common.global.G_Licateall[1];
            setBookPosition();
        }

        private void lb_book3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.pre_page.Source = getImageSourceByString(@"img/左不.png");
            this.next_page.Source = getImageSourceByString(@"img/右不.png");
            Common.global.G_TabType = Common.global.G_Licateall[2].ID;
            this.NowPage = 1;
            m_TeachingInfo = Common.global.G_Licateall[2];
            setBookPosition();
        }

        private void lb_book4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.pre_page.Source = getImageSourceByString(@"img/左不.png");
            this.next_page.Source = getImageSourceByString(@"img/右不.png");
            // This handler indexes G_Licateall[3], so it relies on lb_book4 being shown only when
            // four categories exist, as setLbBookPosition and setimage1source arrange.
            Common.global.G_TabType = Common.global.G_Licateall[3].ID;
            this.NowPage = 1;
            m_TeachingInfo = Common.global.G_Licateall[3];
            setBookPosition();
        }
        #endregion
        #region 设置界面
        /// <summary>
        /// Sizes a tab label to 131 by 42 design pixels, with a font of 24 scaled by width. Margins
        /// use a shared grid: Left is px 128ths of the horizontal space left beside the control,
        /// Top is py 256ths of the vertical space. Example at 1280 by 700: width ≈ 87.3, font 16,
        /// and px 28 gives Left 28 * (1280 - 87.3) / 128 ≈ 260.9.
        /// </summary>
        public static void bookLableSet(double w, double h, double px, double py, Label lb)
        {
            lb.Width = 131 * w / width_d;
            lb.Height = 42 * h / heigth_d;
            
            lb.FontSize = 24 * w / width_d;
            lb.Margin = new Thickness()
            {
                Left = px * (w - lb.Width) / 128,
                Top = py * (h - lb.Height) / 256
            };
        }

        /// <summary>
        /// 上课第一个
        /// </summary>
        public static void FirstbookimgSet(double w, double h, double px, double py, Image img)
        {
            // Same formula as bookLableSet, applied to a 168 by 226 image. The UserControl
            // overload below uses 223 for the height.
            img.Width = 168 * w / width_d;
            img.Height = 226 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }

        public static void FirstbookimgSet(double w, double h, double px, double py, UCBook.UserControl1 img)
        {
            img.Width = 168 * w / width_d;
            img.Height = 223 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }

        public static void FirstbookimgBackSet(double w, double h, double px, double py, Image img)
        {
            // Back image of 174 by 234 design pixels, scaled and placed on the same px/128, py/256
            // grid.
            img.Width = 174 * w / width_d;
            img.Height = 234 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }
        public static void bookimgnamelableSet(double w, double h, double px, double py, UCBook.UserControl1 img, Label lb)
        {
            // Places a name label relative to its book. Left adds px 128ths of the spare width to
            // the book's Left. Top starts at the book's bottom edge and adds py 256ths of the
            // spare height. The book must already be sized and placed, since its Margin, Width and
            // Height are read here.
            lb.Width = 142 * w / width_d;
            lb.Height = 44 * h / heigth_d;
            lb.Margin = new Thickness()
            {
                Left = img.Margin.Left + px * (w - img.Width) / 128,
                Top = img.Margin.Top + img.Height + py * (h - img.Height) / 256
            };
            lb.FontSize = 22 * w / width_d;
        }
        public static void shixunbookimgnamelableSet(double w, double h, double px, double py, UCBook.UserControl1 img, Label lb)
        {
            // Same size and font as bookimgnamelableSet, but Top is fixed 4 unscaled pixels above
            // the book's bottom edge. The label therefore overlaps the lower edge of the cover.
            lb.Width = 142 * w / width_d;
            lb.Height = 44 * h / heigth_d;
            lb.Margin = new Thickness()
            {
                Left = img.Margin.Left + px * (w - img.Width) / 128,
                Top = img.Margin.Top + img.Height - 4
            };
            lb.FontSize = 22 * w / width_d;
        }

        public static void BookLogSet(double w, double h, double px, double py, Image img)
        {
            // Logo image of 122 by 104 design pixels on the same placement grid.
            img.Width = 122 * w / width_d;
            img.Height = 104 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }

        /// <summary>
        /// Takes its Left from img_before, so img_before must be placed first; Top is copied
        /// unchanged, which keeps a row level. The offset is px 128ths of the spare width, computed
        /// with this control's own new Width.
        /// </summary>
        public static void NextbookimgSet(double w, double h, double px, double py, UserControl img_before, UserControl img)
        {
            img.Width = 168 * w / width_d;
            img.Height = 226 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = img_before.Margin.Left + px * (w - img.Width) / 128,
                Top = img_before.Margin.Top
            };
        }

        public static void PrePageimgSet(double w, double h, double px, double py, Image img)
        {
            // Both arrow methods size a 75 by 75 square and place it on the shared px/128, py/256
            // grid. They differ only in name.
            img.Width = 75 * w / width_d;
            img.Height = 75 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }
        public static void NextPageimgSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 75 * w / width_d;
            img.Height = 75 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }
        public static void PageNumimgSet(double w, double h, double px, double py, Image img)
        {
            // Badge behind the page number, 34 by 36. The constructor places the number label at
            // the same px of 43, one py step lower.
            img.Width = 34 * w / width_d;
            img.Height = 36 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }
        public static void LablePageNumimgSet(double w, double h, double px, double py, Label lb)
        {
            lb.Width = 34 * w / width_d;
            lb.Height = 42 * h / heigth_d;
            // The label's font is 20 scaled by width, e.g. 20 * 1280 / 1920 ≈ 13.3.
            lb.FontSize = 20 * w / width_d;
            lb.Margin = new Thickness()
            {
                Left = px * (w - lb.Width) / 128,
                Top = py * (h - lb.Height) / 256
            };
        }
        #endregion

        #region 切换页签，切换图书页
        /// <summary>
        /// Steps forward only while pages remain. With 3 pages and NowPage 2, it moves to 3 and
        /// renders Lib_Arr[2]; at NowPage 3 nothing happens.
        /// </summary>
        private void next_page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //总页码大于 当前页码,执行
            if (this.m_teachinginfo.Lib_Arr != null && this.m_teachinginfo.Lib_Arr.Count > NowPage)
            {
                NowPage++;
                // Uses G_Type, which setimage1source stored from the tab ID on its last call, so
                // the background and tab colours stay on the current tab.
                setimage1source(Common.global.G_Type.ToString());
                // Hiding all slots first keeps the previous page's books from showing when the new
                // page has fewer than ten.
                setTeachingBookDefault();
                setTeachingBookResourceAndViseble(m_teachinginfo.Lib_Arr[NowPage - 1]);
                saveImgToLocal(Common.global.G_DataALL.Oss_Url, m_teachinginfo.Lib_Arr[NowPage - 1]);
            }
        }

        private void pre_page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Page 1 is the floor; the previous arrow does nothing there, nor on a category without pages.
            if (NowPage < 2 || this.m_teachinginfo.Lib_Arr == null || this.m_teachinginfo.Lib_Arr.Count == 0)
            {
                return;
            }
            // A page restored beyond the category's last page steps back to that last page.
            NowPage = Math.Min(NowPage - 1, this.m_teachinginfo.Lib_Arr.Count);
            setimage1source(Common.global.G_Type.ToString());
            setTeachingBookDefault();
            setTeachingBookResourceAndViseble(m_teachinginfo.Lib_Arr[NowPage - 1]);
            saveImgToLocal(Common.global.G_DataALL.Oss_Url,m_teachinginfo.Lib_Arr[NowPage - 1]);
        }
        #endregion

        //设置四个菜单文字
        private void setLiCaTeByType(List<licateall> licatelist)
        {
            // Copies shortened names of up to the first four categories into the tab labels. Tabs
            // past the list's count keep their previous text, and a null or empty list changes
            // nothing.
            if (licatelist != null && licatelist.Count > 0)
            {
                for (int i = 0; i < licatelist.Count; i++)
                {
                    if (i == 0)
                        this.lb_book1.Content = Four(licatelist[i].LC_NAME);
                    else if (i == 1)
                        this.lb_book2.Content = Four(licatelist[i].LC_NAME);
                    else if (i == 2)
                        this.lb_book3.Content = Four(licatelist[i].LC_NAME);
                    else if (i == 3)
                        this.lb_book4.Content = Four(licatelist[i].LC_NAME);
                }
            }
        }

        /// <summary>
        /// Records the tab as an int in G_Type, then picks a background image. The choice depends
        /// on the number of categories, the index of the category whose ID equals type, and the
        /// mode: m_type 0 uses one image family, any other value the other. The matching tab's text
        /// turns white (#ffffff) and the others #bd790d. Convert.ToInt32 throws FormatException for
        /// a non-numeric ID.
        /// </summary>
        private void setimage1source(string type)
        {
            if (string.IsNullOrEmpty(type))
                return;
            Common.global.G_Type = Convert.ToInt32(type);
            ImageBrush imgBrush = new ImageBrush();
            if (Common.global.G_Licateall.Count == 4)
            {
                //改变页签的背景图和标题白字
                //4个页签
                this.lb_book1.Visibility = Visibility.Visible;
                this.lb_book2.Visibility = Visibility.Visible;
                this.lb_book3.Visibility = Visibility.Visible;
                this.lb_book4.Visibility = Visibility.Visible;

                // With four tabs, index 0 is never tested. Any type that matches none of indexes 1
                // to 3 gets the first-tab background and colours.
                if (type == Common.global.G_Licateall[1].ID)
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页4b.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案4b.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                    this.lb_book3.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book4.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                }
                else if (type == Common.global.G_Licateall[2].ID)
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页4c.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案4c.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book3.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                    this.lb_book4.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                }
                else if (type == Common.global.G_Licateall[3].ID)
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页4d.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案4d.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book3.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book4.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                }
                else
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页4a.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案4a.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book3.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book4.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                }
            }
            else if (Common.global.G_Licateall.Count == 3)
            {
                // Unused tabs are Collapsed here, which also gives up their layout space;
                // setLbBookPosition uses Hidden, which keeps it.
                this.lb_book1.Visibility = Visibility.Visible;
                this.lb_book2.Visibility = Visibility.Visible;
                this.lb_book3.Visibility = Visibility.Visible;
                this.lb_book4.Visibility = Visibility.Collapsed;

                if (type == Common.global.G_Licateall[0].ID)
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页3a.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案3a.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book3.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                }
                else if (type == Common.global.G_Licateall[1].ID)
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页3b.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案3b.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                    this.lb_book3.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                }
                else if (type == Common.global.G_Licateall[2].ID)
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页3c.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案3c.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book3.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                }
            }
            else if (Common.global.G_Licateall.Count == 2)
            {
                this.lb_book1.Visibility = Visibility.Visible;
                this.lb_book2.Visibility = Visibility.Visible;
                this.lb_book3.Visibility = Visibility.Collapsed;
                this.lb_book4.Visibility = Visibility.Collapsed;

                if (type == Common.global.G_Licateall[0].ID)
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页2a.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案2a.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                }
                else if (type == Common.global.G_Licateall[1].ID)
                {
                    if (m_type == 0)
                        imgBrush.ImageSource = getImageSourceByString(@"img/首页2b.png");
                    else
                        imgBrush.ImageSource = getImageSourceByString(@"img/教案2b.png");
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#bd790d");
                    this.lb_book2.Foreground = (Brush)bc.ConvertFromString("#ffffff");
                }
            }
            else if (Common.global.G_Licateall.Count == 1)
            {
                this.lb_book1.Visibility = Visibility.Visible;
                this.lb_book2.Visibility = Visibility.Collapsed;
                this.lb_book3.Visibility = Visibility.Collapsed;
                this.lb_book4.Visibility = Visibility.Collapsed;
                if (m_type == 0)
                    imgBrush.ImageSource = getImageSourceByString(@"img/首页1a.png");
                else
                    imgBrush.ImageSource = getImageSourceByString(@"img/教案1a.png");
                System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                this.lb_book1.Foreground = (Brush)bc.ConvertFromString("#ffffff");
            }
            // Fill stretches the chosen image over the whole control, whatever the work-area
            // ratio.
            imgBrush.Stretch = Stretch.Fill;
            this.Background = imgBrush;
        }

        /// <summary>
        /// Loads an image from a path relative to the current directory. A missing file yields
        /// null, which leaves the target Image blank rather than throwing.
        /// </summary>
        public ImageSource getImageSourceByString(string path)
        {
            string img_path = Environment.CurrentDirectory + "\\" + path;
            if (System.IO.File.Exists(img_path))
               return new BitmapImage(new Uri(img_path, UriKind.RelativeOrAbsolute));
            return null;
        }

        /// <summary>
        /// Fills the slots from one page of books and sets the next arrow. The arrow is on only
        /// when the page holds exactly 10 books and is not the last: with allpage 3, a full page 2
        /// turns it on, while page 3, or any page of 9 books, turns it off. A null page turns it
        /// off and leaves the slots as the caller set them.
        /// </summary>
        private void setTeachingBookResourceAndViseble(List<teachbookall> bookList)
        {
            if (bookList == null)
            {
                this.next_page.Source = getImageSourceByString(@"img/右不.png");
                return;
            }
            if (bookList.Count == 10)
            {
                if (nowpage != allpage)
                    this.next_page.Source = getImageSourceByString(@"img/右.png");
                else
                    this.next_page.Source = getImageSourceByString(@"img/右不.png");
            }
            else
            {
                this.next_page.Source = getImageSourceByString(@"img/右不.png");
            }
            for (int i = 0; i < bookList.Count; i++)
            {
                // Each cover is looked up by Img_Name in basePath\bookimg. If it is absent, the
                // shared placeholder under img is used, so every filled slot gets a path string.
                string img_path = basePath + "\\bookimg\\";
                if (!File.Exists(img_path + bookList[i].Img_Name))
                {
                    //图片地址重置
                    img_path = basePath + "\\img\\书籍素材.png";
                }
                else 
                {
                    img_path = img_path + bookList[i].Img_Name;
                }
                // Slot i receives book i for i from 0 to 9, and entries past the tenth are
                // skipped. Each ID goes to the static bookidN field that the click handler reads.
                if (i == 0)
                {
                    this.ucbook1.ImgStr = img_path;
                    this.ucbook1.Visibility = Visibility.Visible;
                    this.img_lb1.Content = bookList[i].Lib_Name;
                    this.img_lb1.Visibility = Visibility.Visible;
                    bookid1 = bookList[i].ID;
                }
                else if (i == 1)
                {
                    this.ucbook2.ImgStr = img_path;
                    this.ucbook2.Visibility = Visibility.Visible;
                    this.img_lb2.Content = bookList[i].Lib_Name;
                    this.img_lb2.Visibility = Visibility.Visible;
                    bookid2 = bookList[i].ID;
                }
                else if (i == 2)
                {
                    this.ucbook3.ImgStr = img_path;
                    this.ucbook3.Visibility = Visibility.Visible;
                    this.img_lb3.Content = bookList[i].Lib_Name;
                    this.img_lb3.Visibility = Visibility.Visible;
                    bookid3 = bookList[i].ID;
                }
                else if (i == 3)
                {
                    this.ucbook4.ImgStr = img_path;
                    this.ucbook4.Visibility = Visibility.Visible;
                    this.img_lb4.Content = bookList[i].Lib_Name;
                    this.img_lb4.Visibility = Visibility.Visible;
                    bookid4 = bookList[i].ID;
                }
                else if (i == 4)
                {
                    this.ucbook5.ImgStr = img_path;
                    this.ucbook5.Visibility = Visibility.Visible;
                    this.img_lb5.Content = bookList[i].Lib_Name;
                    this.img_lb5.Visibility = Visibility.Visible;
                    bookid5 = bookList[i].ID;
                }
                else if (i == 5)
                {
                    this.ucbook6.ImgStr = img_path;
                    this.ucbook6.Visibility = Visibility.Visible;
                    this.img_lb6.Content = bookList[i].Lib_Name;
                    this.img_lb6.Visibility = Visibility.Visible;
                    bookid6 = bookList[i].ID;
                }
                else if (i == 6)
                {
                    this.ucbook7.ImgStr = img_path;
                    this.ucbook7.Visibility = Visibility.Visible;
                    this.img_lb7.Content = bookList[i].Lib_Name;
                    this.img_lb7.Visibility = Visibility.Visible;
                    bookid7 = bookList[i].ID;
                }
                else if (i == 7)
                {
                    this.ucbook8.ImgStr = img_path;
                    this.ucbook8.Visibility = Visibility.Visible;
                    this.img_lb8.Content = bookList[i].Lib_Name;
                    this.img_lb8.Visibility = Visibility.Visible;
                    bookid8 = bookList[i].ID;
                }
                else if (i == 8)
                {
                    this.ucbook9.ImgStr = img_path;
                    this.ucbook9.Visibility = Visibility.Visible;
                    this.img_lb9.Content = bookList[i].Lib_Name;
                    this.img_lb9.Visibility = Visibility.Visible;
                    bookid9 = bookList[i].ID;
                }
                else if (i == 9)
                {
                    this.ucbook10.ImgStr = img_path;
                    this.ucbook10.Visibility = Visibility.Visible;
                    this.img_lb10.Content = bookList[i].Lib_Name;
                    this.img_lb10.Visibility = Visibility.Visible;
                    bookid10 = bookList[i].ID;
                }
            }
        }


        /// <summary>
        /// Hides all ten books and their names. Callers run it before
        /// setTeachingBookResourceAndViseble, which only makes visible the slots it fills.
        /// </summary>
        private void setTeachingBookDefault()
        {
            this.ucbook1.Visibility = Visibility.Hidden;
            this.ucbook2.Visibility = Visibility.Hidden;
            this.ucbook3.Visibility = Visibility.Hidden;
            this.ucbook4.Visibility = Visibility.Hidden;
            this.ucbook5.Visibility = Visibility.Hidden;
            this.ucbook6.Visibility = Visibility.Hidden;
            this.ucbook7.Visibility = Visibility.Hidden;
            this.ucbook8.Visibility = Visibility.Hidden;
            this.ucbook9.Visibility = Visibility.Hidden;
            this.ucbook10.Visibility = Visibility.Hidden;

            this.img_lb1.Visibility = Visibility.Hidden;
            this.img_lb2.Visibility = Visibility.Hidden;
            this.img_lb3.Visibility = Visibility.Hidden;
            this.img_lb4.Visibility = Visibility.Hidden;
            this.img_lb5.Visibility = Visibility.Hidden;
            this.img_lb6.Visibility = Visibility.Hidden;
            this.img_lb7.Visibility = Visibility.Hidden;
            this.img_lb8.Visibility = Visibility.Hidden;
            this.img_lb9.Visibility = Visibility.Hidden;
            this.img_lb10.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 将图片保存到本地
        /// </summary>
        /// <param name="basepath">基路径</param>
        /// <param name="booklist">书本</param>
        private  static void saveImgToLocal(string basepath,List<teachbookall> booklist)
        {
            // Downloads covers missing from basePath\bookimg one after another, synchronously on
            // the calling thread; from the click handlers that is the UI thread. Files already on
            // disk are skipped, so a cover is fetched at most once while it stays there. A null or
            // empty page, or a null entry, does nothing.
            if (booklist == null || booklist.Count == 0)
            {
                return;
            }
            for (int i = 0; i < booklist.Count; i++)
            {
                teachbookall book = booklist[i];
                if (book != null)
                {
                    // Img_Url and Img_Name are joined with nothing between them, so any separator
                    // has to come with Img_Url.
                    string url = basepath + "/" + book.Img_Url + book.Img_Name;
                    if (File.Exists(basePath + "\\bookimg\\" + book.Img_Name))
                    {
                        continue;
                    }
                    DownLoadUpdateFile(url,book.Img_Name,basePath + "\\bookimg");
                }
            }
        }

        private static string DownLoadUpdateFile(string url, string saveName,string savepath)
        {
            // Returns an empty string when any argument is empty. The save folder is created when
            // missing, before the target path is built.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(saveName) || string.IsNullOrEmpty(savepath))
            {
                return string.Empty;
            }
            if (!Directory.Exists(savepath))
            {
                Directory.CreateDirectory(savepath);
            }
            saveName = savepath + "\\" + saveName;
            try
            { 
                // The combined path is checked against savepath, so a saveName containing segments
                // such as ..\ cannot write outside it. Such names return an empty string without
                // downloading.
                if (!isInsideFolder(savepath, saveName))
                {
                    return string.Empty;
                }
                //创建WebClient对象
                using (WebClient client = new WebClient())
                {
                    //调用WebClient对象的方法DownloadFile指定更新文件的地址和下载到本地的文件路径
                    client.DownloadFile(url, saveName);
                }
            }
            catch (Exception ex)
            {
                // Errors, including network failures, are shown in a modal Common.FrmMessage and
                // are not rethrown. After the dialog closes, the loop in saveImgToLocal continues
                // with the next book.
                new Common.FrmMessage(2,ex.Message).ShowDialog();
            }
            // The joined path is returned after a download and also after a caught error;
            // saveImgToLocal does not use the result.
            return saveName;
        }

        private static bool isInsideFolder(string folder, string filePath)
        {
            // Both paths are normalized with Path.GetFullPath, so . and .. segments are resolved
            // before the comparison. The added trailing backslash stops a sibling such as
            // D:\app\bookimg2\x.png from matching D:\app\bookimg. Example: D:\app\bookimg\..\x.png
            // becomes D:\app\x.png and returns false.
            string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + "\\";
            string full = Path.GetFullPath(filePath);
            // The length test rejects the folder path itself, and the ordinal case-insensitive
            // match treats paths that differ only in letter case as the same.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }

        #region 鼠标以及点开事件
        /// <summary>
        /// All ten book controls share this handler and are told apart by their Name. Entering a
        /// cover bolds its name label, and ucbook1_MouseLeave sets it back to Normal. A sender with
        /// any other name changes nothing.
        /// </summary>
        private void ucbook1_MouseEnter(object sender, MouseEventArgs e)
        {
            UCBook.UserControl1 uc = (UCBook.UserControl1)sender;
            if (uc != null)
            { 
                if (uc.Name == "ucbook1")
                {
                    this.img_lb1.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook2")
                {
                    this.img_lb2.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook3")
                {
                    this.img_lb3.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook4")
                {
                    this.img_lb4.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook5")
                {
                    this.img_lb5.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook6")
                {
                    this.img_lb6.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook7")
                {
                    this.img_lb7.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook8")
                {
                    this.img_lb8.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook9")
                {
                    this.img_lb9.FontWeight = FontWeights.Bold;
                }
                else if (uc.Name == "ucbook10")
                {
                    this.img_lb10.FontWeight = FontWeights.Bold;
                }
            }
        }
        private void ucbook1_MouseLeave(object sender, MouseEventArgs e)
        {
            UCBook.UserControl1 uc = (UCBook.UserControl1)sender;
            if (uc != null)
            { 
                if (uc.Name == "ucbook1")
                {
                    this.img_lb1.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook2")
                {
                    this.img_lb2.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook3")
                {
                    this.img_lb3.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook4")
                {
                    this.img_lb4.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook5")
                {
                    this.img_lb5.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook6")
                {
                    this.img_lb6.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook7")
                {
                    this.img_lb7.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook8")
                {
                    this.img_lb8.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook9")
                {
                    this.img_lb9.FontWeight = FontWeights.Normal;
                }
                else if (uc.Name == "ucbook10")
                {
                    this.img_lb10.FontWeight = FontWeights.Normal;
                }
            }
        }
        #endregion
        /// <summary>
        /// Raised with the ID of the clicked book. It needs a subscriber before any cover is
        /// clicked, because ucbook1_MouseDown invokes it directly and invoking a null event throws
        /// NullReferenceException.
        /// </summary>
        public event ShowBooKDetail showBook;

        /// <summary>
        /// Maps the clicked control's Name to its slot and sends that slot's stored ID. Because the
        /// IDs are static, this is the one written by the most recent
        /// setTeachingBookResourceAndViseble call of any instance.
        /// </summary>
        private void ucbook1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            UCBook.UserControl1 uc = (UCBook.UserControl1)sender;
            if (uc != null)
            {
                if (uc.Name == "ucbook1")
                {
                    this.showBook(bookid1);
                }
                else if (uc.Name == "ucbook2")
                {
                    this.showBook(bookid2);
                }
                else if (uc.Name == "ucbook3")
                {
                    this.showBook(bookid3);
                }
                else if (uc.Name == "ucbook4")
                {
                    this.showBook(bookid4);
                }
                else if (uc.Name == "ucbook5")
                {
                    this.showBook(bookid5);
                }
                else if (uc.Name == "ucbook6")
                {
                    this.showBook(bookid6);
                }
                else if (uc.Name == "ucbook7")
                {
                    this.showBook(bookid7);
                }
                else if (uc.Name == "ucbook8")
                {
                    this.showBook(bookid8);
                }
                else if (uc.Name == "ucbook9")
                {
                    this.showBook(bookid9);
                }
                else if (uc.Name == "ucbook10")
                {
                    this.showBook(bookid10);
                }
            }
        }
    }
}
