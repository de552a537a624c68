/*
 * Runs a WPF user control with four views, picked by the value written to m_Type: a system message
 * list (1), a new feedback form (2), a feedback history list (3) and one feedback thread with a
 * reply box (4). Each switch shows and hides a fixed set of named controls and swaps the
 * background image. For views 1 to 3 it also sends a Common.Service request and passes bi.Msg out
 * through the loadsysmessage event with a code string. The m_SysData, m_QuestionData and
 * m_Has_Many setters take data from outside and fill the two lists and the thread text. Most
 * responses are handled alike: Status "1" raises the event, Status "0" with Error_Code "1005"
 * shows the server text and shuts the application down, anything else shows msg9001, and a null
 * response does nothing. The constructor sizes and places every control once, from the primary
 * screen size, by scaling design values made for 1920 by 1080.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Common;
using System.ComponentModel;


namespace UCMessage
{
    /// <summary>
    /// UCMessage.xaml 的交互逻辑
    /// </summary>
    
    public partial class UCMessage : UserControl
    {
        /// <summary>
        /// Read once, when the class is first used, from the primary screen. Every size and margin
        /// below comes from these values, not from the actual size of the window or the parent
        /// element.
        /// </summary>
        static double width = SystemParameters.PrimaryScreenWidth;
        static double heigth = SystemParameters.PrimaryScreenHeight;
        /// <summary>
        /// Reference resolution of the design. A size of N design pixels becomes N * width /
        /// width_d across and N * heigth / heigth_d down. On a 1366 by 768 screen a 137-pixel-wide
        /// image becomes 137 * 1366 / 1920 ≈ 97.5 pixels. Font sizes also follow the width ratio.
        /// </summary>
        static double width_d = 1920.0;
        static double heigth_d = 1080.0;
        /// <summary>
        /// Base folder for every image path. It is taken from the process working directory at
        /// class initialization, which can differ from the folder that holds the executable.
        /// </summary>
        static string basePath = Environment.CurrentDirectory + "\\";

        /// <summary>
        /// Current view: 1 system messages, 2 new feedback form, 3 feedback history, 4 feedback
        /// detail. listView1's double-click reads it to reload the same view.
        /// </summary>
        private int m_type;
       
        /// <summary>
        /// Backing value for m_NewReturn. Later switches to view 2 or 3 set img_newreturn's
        /// visibility directly, so they can override what this flag last showed.
        /// </summary>
        private bool m_newreturn;

        /// <summary>
        /// Last command written to m_ReturnTag. Values other than 1 and 2 are stored and have no
        /// other effect.
        /// </summary>
        private int m_returntag = 0;

        private sysMessagedata m_sysdata;

        /// <summary>
        /// The list last given to m_QuestionData. That setter changes its items in place.
        /// </summary>
        private List<question> m_questiondata;

        private List<historyreturn> m_has_many;

        /// <summary>
        /// Feedback ID used by the m_ReturnTag 2 refresh and by the reply posted from image_ok. In
        /// this class only the m_Msgid setter writes it, so it must be set before either of those
        /// paths runs.
        /// </summary>
        private string m_msgid;

        /// <summary>
        /// Mirror of chk_systerm's checked state. The constructor sets it from the checkbox, and
        /// lb_systerm_MouseDown copies it back to the checkbox.
        /// </summary>
        private bool m_check;

        /// <summary>
        /// Every write reruns messageTabChanged, even a write of the current value. Assigning 3
        /// while view 3 is already showing therefore sends the history request again.
        /// </summary>
        public int m_Type
        {
            set
            {
                m_type = value;
                messageTabChanged(m_type);
            }
            get { return m_type; }
        }

        /// <summary>
        /// Only toggles the reply indicator image. Hidden, unlike Collapsed, keeps the image's
        /// layout space.
        /// </summary>
        public bool m_NewReturn
        {
            set 
            { 
                m_newreturn = value;
                if (m_newreturn)
                {
                    img_newreturn.Visibility = Visibility.Visible;
                }
                else
                {
                    img_newreturn.Visibility = Visibility.Hidden;
                }
            }
            get 
            { 
                return m_newreturn;
            }
        }
        
        /// <summary>
        /// Acts as a command rather than as state. 1 clears the three feedback text boxes and
        /// resets the counter. 2 refetches the thread named by m_msgid.
        /// </summary>
        public int m_ReturnTag
        {
            set 
            {
                this.m_returntag = value;

                if (m_returntag == 1)   //重置
                {
          
                    txt_MainSuggest1.Text = string.Empty;
                    txt_MainSuggest2.Text = string.Empty;
                    txt_MainSuggest.Text = string.Empty;
                    lb_bitian4.Content = "0/120";
                }
                else if (m_returntag == 2)
                {
                    // Uses m_msgid, not the selected list row, so m_msgid must already hold the ID
                    // of the thread on screen.
                    baseinfo bi = Common.Service.Post_ReturnDetail(Common.global.G_token,m_msgid);
                    if (bi != null)
                    {
                        if (bi.Status == "1")
                        {
                            // Code "4" hands the refreshed thread to the event handler. The reply
                            // box is cleared only on this success path, so after a failed refresh
                            // the typed reply stays.
                            loadsysmessage(bi.Msg, "4");
                            txt_backdetail.Text = string.Empty;

                        }
                        else if (bi.Status == "0" && bi.Error_Code == "1005")
                        {
                            // Status "0" with error code 1005 is fatal: the server's message is
                            // shown modally and the whole application shuts down when it closes.
                            FrmMessage frm = new FrmMessage(1, bi.Msg);
                            frm.ShowDialog();
                            Application.Current.Shutdown();

                        }
                        else
                        {
                            // Any other failure, including a Status that is neither "0" nor "1",
                            // shows the generic msg9001 text and leaves the view unchanged.
                            FrmMessage frm = new FrmMessage(1, MessageInfo.msg9001);
                            frm.ShowDialog();

                        }
                    }
                
                }
               
            }
            get { return m_returntag; }
        }

        /// <summary>
        /// A non-null value copies its mobile number into global.G_SystemMobile and checks
        /// chk_systerm when that number is non-empty. A null value is stored but changes nothing on
        /// screen.
        /// </summary>
        public sysMessagedata m_SysData
        {
            set
            {
                this.m_sysdata = value;
                if (m_sysdata!=null)
                {
                    global.G_SystemMobile = m_sysdata.GetSystemMobile;
                    chk_systerm.IsChecked =  !string.IsNullOrEmpty(global.G_SystemMobile);



               
                    // A null Data list leaves listView1 showing its old rows. An empty list clears
                    // it, because dealSysMessage then returns an empty list.
                    List<sysMessage> mlist = m_sysdata.Data;
                    if (mlist != null)
                    {
                        // Clearing ItemsSource first drops the old rows before the newly built
                        // sysMessageMore list is bound.
                        this.listView1.ItemsSource = null;
                        this.listView1.ItemsSource = dealSysMessage(mlist);
                    }


                }
            }
            get { return m_sysdata; }
        }

        /// <summary>
        /// Prepares the history for listView2 by changing the given items in place. Items with
        /// Is_Read equal to "1" get a fixed marker appended to Title, and Content is
        /// Base64-decoded. Because the caller's objects change, assigning the same list again
        /// appends the marker a second time and decodes the text again.
        /// </summary>
        public List<question> m_QuestionData
        {
            set
            {
                m_questiondata = value;
                List<question> data = new List<question>();
                // A null or empty list leaves listView2 with whatever it showed before.
                if (m_questiondata != null && m_questiondata.Count > 0)
                {
                    for (int i = 0; i < m_questiondata.Count; i++)
                    {
                        if (m_questiondata[i].Is_Read =="1")
                        {
                            m_questiondata[i].Title = m_questiondata[i].Title + "【有新回复】";
                        }

                        // If DecodeBase64 throws, for example on text that is not Base64, Content
                        // is kept as received and the loop goes on with the next item.
                        try
                        {
                            m_questiondata[i].Content = PubMethod.DecodeBase64(m_questiondata[i].Content);
                        }
                        catch { }
                        data.Add(m_questiondata[i]);

                    }

                    // listView2 is bound to a new list holding the same item objects, so later
                    // edits to those items also show in the rows.
                    this.listView2.ItemsSource = null;
                    this.listView2.ItemsSource = data;
                }
               
                
            }
            get { return m_questiondata; }
        }

        /// <summary>
        /// Every assignment rebuilds txt_returndetail from the list through sethasMany, which
        /// clears the box first.
        /// </summary>
        public List<historyreturn> m_Has_Many
            {
                set 
                {
                    m_has_many = value;
                    sethasMany(m_has_many);
                }
                get
                {
                    return m_has_many;             
                }    
            }

        public string m_Msgid
            {
                set 
                {
                    m_msgid = value;         
                }
                get
                {
                    return m_msgid;             
                }    
            }


        /// <summary>
        /// Plain storage. The checkbox changes only when lb_systerm_MouseDown copies this value
        /// back to it.
        /// </summary>
        public bool m_Check
        {
            set
            {
                m_check = value;
            }
            get
            {
                return m_check;
            }
        }

        /// <summary>
        /// Prepares the control with view 1's background but does not call messageTabChanged. So no
        /// service request is made here, and controls not touched below keep the visibility the
        /// markup gives them.
        /// </summary>
        public UCMessage()
        {
            InitializeComponent();
            // In design mode all of this is skipped, so the designer reads no images from basePath
            // and no screen-based sizes.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                ImageBrush img = new ImageBrush();
                img.ImageSource = getImageSourceByString("img/系统消息框.png");
                img.Stretch = Stretch.Fill;
                this.Background = img;
                //第1
                bookLableSet(width, heigth, 34.5, 26, lb1);
                //第2
                bookLableSet(width, heigth, 48.3, 26, lb2);
                //第3
                SysMessageListSet(width, heigth, 8, 80, listView1);
                // listView2 uses py 115, lower than listView1's 80, and is 490 rather than 480
                // design pixels tall.
                backMessageListSet(width, heigth, 8,115, listView2);
                //第4
                SystermLableSet(width, heigth, 40, 177, chk_systerm);
                // lb_systerm is the clickable label next to chk_systerm. Its click handler opens
                // the phone dialog.
                bookLableSet1(width, heigth, 44, 160, lb_systerm);
          
                //第5
                image_suggest.Source = getImageSourceByString("img/新增反馈.png");
                SuggestimgSet(width, heigth, 75, 45, image_suggest);
                // formOffset shifts the new-feedback form fields down together. Changing it moves
                // the labels, boxes, required-field markers and the reply indicator at once.
                int formOffset=15;


                MainSuguestLableSet(width, heigth, 9, 31+formOffset, lb_MainSuggest1);
                MainSuguestLableSet(width, heigth, 9, 42+formOffset, lb_MainSuggest2);
                // The marker beside the contact field uses the wider LableBiTianSet1 size, not the
                // tall LableBiTianSet one used by the other two markers.
                LableBiTianSet1(width, heigth, 41, 131 + formOffset, lb_bitian3);
                MainSuguestLableSet(width, heigth, 9, 130+formOffset, lb_MainSuggest3); 

                MainLableSet1(width, heigth, 32, 32+formOffset, txt_MainSuggest1);
                MainLableSet2(width, heigth, 32, 65+formOffset, txt_MainSuggest);
                MainLableSet3(width, heigth, 20, 130 + formOffset, txt_MainSuggest2);

                img_MainSuggest1.Source = getImageSourceByString("img/历史反馈.png");
                img_MainSuggest2.Source = getImageSourceByString("img/提交反馈.png");
                img_newreturn.Source = getImageSourceByString("img/历史反馈有回复.png");
                // The history and submit buttons sit on the fixed row 170, which does not include
                // formOffset, so changing formOffset moves the fields but not these two buttons.
                SuggestimgSet1(width, heigth, 32, 170, img_MainSuggest1);
                SuggestimgSet1(width, heigth, 52, 170, img_MainSuggest2);
                // The indicator uses 158.2 + formOffset, about 11.8 rows above the buttons when
                // formOffset is 15, so it lands just above the history button.
                NewReturnimgSet(width, heigth, 40.8, 158.2 + formOffset, img_newreturn);

                image_return.Source = getImageSourceByString("img/历史反馈返回.png");
                HistoryImgSet(width, heigth, 71, 175, image_return);
                image_ok.Source = getImageSourceByString("img/历史反馈反馈.png");
                HistoryImgSet(width, heigth, 78, 175, image_ok);
      

                TitleLableSet(width, heigth, 7, 6, lb_tag1);
                // Required-field markers for the form are tied to formOffset. The detail-view
                // labels next to them use fixed rows.
                LableBiTianSet(width, heigth, 3.5,55+formOffset, lb_bitian1);
                TitleLableSet(width, heigth, 7, 20, lb_tag2);
                LableBiTianSet(width, heigth, 3.5, 71.3 + formOffset, lb_bitian2);
                txtDetailSet(width, heigth, 7, 33, txt_detail);

                TitleLableSet(width, heigth, 7, 55, lb_tag3);
                txtReturnDetailSet(width, heigth, 7, 95, txt_returndetail);

                txtgroupDetailSet(width, heigth, 7, 170, groupBox1);
                // Position of the character counter that txt_MainSuggest_KeyUp and the view 2
                // reset update.
                LableBiTianSet2(width,heigth, 74, 128, lb_bitian4);

                // Taken from the checkbox before m_SysData is ever assigned, so it holds the
                // checkbox's initial state, not anything derived from a stored mobile number.
                m_Check = chk_systerm.IsChecked.Value;



               
            }
       

        }

        /// <summary>
        /// Every sizing helper follows one rule. Size and font are design pixels scaled by
        /// screen/1920 and screen/1080. px places the left edge at px/128 of the screen width left
        /// after the control's width, and py places the top at py/256 of the height left. At 1920
        /// by 1080 txt_detail becomes 1200 by 86 with font 20, margin left 7 * 720 / 128 = 39.375
        /// and top 33 * 994 / 256 ≈ 128.1.
        /// </summary>
        public static void txtDetailSet(double w, double h, double px, double py, TextBox txt)
        {

            txt.Width = 1200 * w / width_d;
            txt.Height = 86 * h / heigth_d;
            txt.FontSize = 20 * w / width_d;
            Thickness thickness1 = new Thickness();
            // Uses the already scaled Width, so wider controls get smaller margins for the same
            // px. px 64 puts the left edge at half of the leftover width.
            thickness1.Left = px * (w - txt.Width) / 128;
            thickness1.Top = py * (h - txt.Height) / 256;
            txt.Margin = thickness1;
        }

        /// <summary>
        /// Same rule with a 325-pixel-tall box. For txt_returndetail at 1920 by 1080 the top margin
        /// is 95 * (1080 - 325) / 256 ≈ 280.2.
        /// </summary>
        public static void txtReturnDetailSet(double w, double h, double px, double py, TextBox txt)
        {

            txt.Width = 1200 * w / width_d;
            txt.Height = 325 * h / heigth_d;
            txt.FontSize = 18 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - txt.Width) / 128;
            thickness1.Top = py * (h - txt.Height) / 256;
            txt.Margin = thickness1;
        }

        /// <summary>
        /// GroupBox version of the same rule. Its 24-pixel font also applies to the header and
        /// content, unless they set their own.
        /// </summary>
        public static void txtgroupDetailSet(double w, double h, double px, double py, GroupBox group)
        {

            group.Width = 1200 * w / width_d;
            group.Height = 140 * h / heigth_d;
            group.FontSize = 24 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - group.Width) / 128;
            thickness1.Top = py * (h - group.Height) / 256;
            group.Margin = thickness1;
        }




        //消息内容
        public static void captionlableSet(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 1080 * w / width_d;
            lb.Height = 40 * h / heigth_d;
            lb.FontSize = 24 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        //必填1
        public static void LableBiTianSet(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 80 * w / width_d;
            lb.Height = 408 * h / heigth_d;
            lb.FontSize = 22 * w / width_d;
            Thickness thickness1 = new Thickness();
            // Example for lb_bitian1 at 1920 by 1080 with formOffset 15: left 3.5 * (1920 - 80) /
            // 128 = 50.3125, top 70 * (1080 - 408) / 256 = 183.75.
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        /// <summary>
        /// Wider, shorter marker size, used for lb_bitian3.
        /// </summary>
        public static void LableBiTianSet1(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 160 * w / width_d;
            lb.Height = 48 * h / heigth_d;
            lb.FontSize = 22 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        /// <summary>
        /// Sizes the counter lb_bitian4. Its 100-pixel width holds text such as "120/120" at font
        /// 20.
        /// </summary>
        public static void LableBiTianSet2(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 100 * w / width_d;
            lb.Height = 48 * h / heigth_d;
            lb.FontSize = 20 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }


        //详情 标题
        public static void TitleLableSet(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 1200 * w / width_d;
            lb.Height = 48 * h / heigth_d;
            lb.FontSize = 24 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        //书本
        public static void bookLableSet(double w, double h, double px, double py, Label lb)
        {

            // Tab labels at 1920 by 1080: lb1's left margin is 34.5 * (1920 - 140) / 128 ≈ 479.8
            // and lb2's is 48.3 * 1780 / 128 ≈ 671.7. Both share the top 26 * 1038 / 256 ≈ 105.4.
            lb.Width = 140 * w / width_d;
            lb.Height = 42 * h / heigth_d;
            lb.FontSize = 24 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        /// <summary>
        /// Smaller variant with a 20-pixel font, used for lb_systerm.
        /// </summary>
        public static void bookLableSet1(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 140 * w / width_d;
            lb.Height = 40 * h / heigth_d;
            lb.FontSize = 20 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        //系统消息名称
        public static void SystermLableSet(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 1200 * w / width_d;
            lb.Height = 48 * h / heigth_d;
            lb.FontSize = 26 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        /// <summary>
        /// Same sizes and font as the Label overload of SystermLableSet.
        /// </summary>
        public static void SuguestLableSet(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 1200 * w / width_d;
            lb.Height = 48 * h / heigth_d;
            lb.FontSize = 26 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }


        /// <summary>
        /// Captions of the feedback form. All are called with px 9, so their left edges line up.
        /// </summary>
        public static void MainSuguestLableSet(double w, double h, double px, double py, Label lb)
        {

            lb.Width = 130 * w / width_d;
            lb.Height = 48 * h / heigth_d;
            lb.FontSize = 22 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        /// <summary>
        /// Overload picked for chk_systerm because its parameter is a CheckBox. It gives a 20 by 32
        /// box instead of the label's 1200 by 48.
        /// </summary>
        public static void SystermLableSet(double w, double h, double px, double py, CheckBox lb)
        {

            lb.Width = 20 * w / width_d;
            lb.Height = 32 * h / heigth_d;
            lb.FontSize = 20 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }


        /// <summary>
        /// 设置反馈标题
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="lb"></param>
        public static void MainLableSet1(double w, double h, double px, double py, TextBox lb)
        {

            lb.Width = 900 * w / width_d;
            lb.Height = 32 * h / heigth_d;
            lb.FontSize = 20 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        /// <summary>
        /// 设置反馈内容
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="lb"></param>
        public static void MainLableSet2(double w, double h, double px, double py, TextBox lb)
        {

            lb.Width = 900 * w / width_d;
            lb.Height = 300 * h / heigth_d;
            lb.FontSize = 20 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        /// <summary>
        /// 联系方式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="lb"></param>
        public static void MainLableSet3(double w, double h, double px, double py, TextBox lb)
        {

            lb.Width = 300 * w / width_d;
            lb.Height = 32 * h / heigth_d;
            lb.FontSize = 20 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }




        //主界面tab按钮图片
        public static void SystermimgSet(double w, double h, double px, double py, Image img)
        {

            img.Width = 26 * w / width_d;
            img.Height = 18 * h / heigth_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - img.Width) / 128;
            thickness1.Top = py * (h - img.Height) / 256;
            img.Margin = thickness1;
        }

        //返回，回复按钮图片
        public static void HistoryImgSet(double w, double h, double px, double py, Image img)
        {

            img.Width = 77 * w / width_d;
            img.Height = 42 * h / heigth_d;
            Thickness thickness1 = new Thickness();
            // Example at 1920 by 1080: image_return at px 71 gets left 71 * 1843 / 128 ≈ 1022.3,
            // image_ok at px 78 gets about 1123.1, and both get top 175 * 1038 / 256 ≈ 709.6.
            thickness1.Left = px * (w - img.Width) / 128;
            thickness1.Top = py * (h - img.Height) / 256;
            img.Margin = thickness1;
        }

        /// <summary>
        /// Size of the add-feedback image shown on view 3.
        /// </summary>
        public static void SuggestimgSet(double w, double h, double px, double py, Image img)
        {

            img.Width = 137 * w / width_d;
            img.Height = 42 * h / heigth_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - img.Width) / 128;
            thickness1.Top = py * (h - img.Height) / 256;
            img.Margin = thickness1;
        }

        /// <summary>
        /// Size of the history and submit buttons on the form.
        /// </summary>
        public static void SuggestimgSet1(double w, double h, double px, double py, Image img)
        {

            img.Width = 205 * w / width_d;
            img.Height = 64 * h / heigth_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - img.Width) / 128;
            thickness1.Top = py * (h - img.Height) / 256;
            img.Margin = thickness1;
        }

        /// <summary>
        /// Small reply indicator image placed near the history button.
        /// </summary>
        public static void NewReturnimgSet(double w, double h, double px, double py, Image img)
        {

            img.Width = 36 * w / width_d;
            img.Height = 38 * h / heigth_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - img.Width) / 128;
            thickness1.Top = py * (h - img.Height) / 256;
            img.Margin = thickness1;
        }

        /// <summary>
        /// 系统消息
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="lb"></param>
        public static void SysMessageListSet(double w, double h, double px, double py, ListView lb)
        {

            // listView1's size. The font set here is what its rows inherit unless the item
            // template sets its own.
            lb.Width = 1200 * w / width_d;
            lb.Height = 480 * h / heigth_d;
            lb.FontSize = 22 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }

        /// <summary>
        /// 系统消息
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="lb"></param>
        public static void backMessageListSet(double w, double h, double px, double py, ListView lb)
        {

            lb.Width = 1200 * w / width_d;
            lb.Height = 490 * h / heigth_d;
            lb.FontSize = 22 * w / width_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }


        /// <summary>
        /// Separators keep their full 1200-pixel design width and a 2-pixel design height.
        /// </summary>
        public static void splitSet(double w, double h, double px, double py, Separator lb)
        {

            lb.Width = 1200 * w / width_d;
            lb.Height = 2 * h / heigth_d;
            Thickness thickness1 = new Thickness();
            thickness1.Left = px * (w - lb.Width) / 128;
            thickness1.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness1;
        }




        /// <summary>
        /// Clicking the first tab label switches to the system message view, which also reloads
        /// that list.
        /// </summary>
        private void lb1_MouseDown(object sender, MouseButtonEventArgs e)
        {
           
            m_Type = 1;
        }

        /// <summary>
        /// Clicking the second tab label opens the empty feedback form.
        /// </summary>
        private void lb2_MouseDown(object sender, MouseButtonEventArgs e)
        {
         
            m_Type = 2;
        }



        /// <summary>
        /// 加载系统消息
        /// </summary>
        public event LoadSysMessage loadsysmessage;


        /// <summary>
        /// Shows one view's controls, hides the rest and, for views 1 to 3, fetches that view's
        /// data. A type outside 1 to 4 changes nothing. Each branch sets the visibility of its
        /// controls explicitly, so the result does not depend on which view was showing before.
        /// </summary>
        private void messageTabChanged(int type)
        {
             
            if (type == 1)
            {
                lb1.Visibility = Visibility.Visible;
                lb2.Visibility = Visibility.Visible;
                BrushConverter brushConverter = new BrushConverter();
                // The selected tab's label is drawn white and the other one in the accent colour.
                // Views 2 and 3 both highlight lb2.
                lb2.Foreground = (Brush)brushConverter.ConvertFromString("#bd790d");
                lb1.Foreground = (Brush)brushConverter.ConvertFromString("#ffffff");
                ImageBrush img = new ImageBrush();
                img.ImageSource = getImageSourceByString("img/系统消息框.png");
                img.Stretch = Stretch.Fill;
                this.Background = img;


                listView1.Visibility = Visibility.Visible;
                chk_systerm.Visibility = Visibility.Visible;
                lb_systerm.Visibility = Visibility.Visible;

                lb_MainSuggest1.Visibility = Visibility.Hidden;
                lb_MainSuggest2.Visibility = Visibility.Hidden;
                lb_MainSuggest3.Visibility = Visibility.Hidden;
                txt_MainSuggest1.Visibility = Visibility.Hidden;
                txt_MainSuggest2.Visibility = Visibility.Hidden;
                txt_MainSuggest.Visibility = Visibility.Hidden;
                img_MainSuggest1.Visibility = Visibility.Hidden;
                img_MainSuggest2.Visibility = Visibility.Hidden;
                lb_bitian1.Visibility = Visibility.Hidden;
                lb_bitian2.Visibility = Visibility.Hidden;
                lb_bitian3.Visibility = Visibility.Hidden;
                lb_bitian4.Visibility = Visibility.Hidden;
                img_newreturn.Visibility = Visibility.Hidden;
                image_suggest.Visibility = Visibility.Hidden;
                listView2.Visibility = Visibility.Hidden;

                lb_tag1.Visibility = Visibility.Hidden;
                lb_tag2.Visibility = Visibility.Hidden;
                txt_detail.Visibility = Visibility.Hidden;
                image_ok.Visibility = Visibility.Hidden;
                image_return.Visibility = Visibility.Hidden;
                lb_tag3.Visibility = Visibility.Hidden;
                txt_returndetail.Visibility = Visibility.Hidden;
                txt_backdetail.Visibility = Visibility.Hidden;
                groupBox1.Visibility = Visibility.Hidden;
                sp1.Visibility = Visibility.Hidden;
                sp2.Visibility = Visibility.Hidden;

                // The list request runs on the calling thread, so the UI waits until it returns.
                baseinfo bi = Common.Service.Post_SysMessageList(Common.global.G_token);
                if (bi != null)
                {

                    if (bi.Status == "1")
                    {
                        // Code "1" tells the handler that bi.Msg holds the system message list.
                        loadsysmessage(bi.Msg, "1");

                   }
                    else if (bi.Status == "0" && bi.Error_Code == "1005")
                    {
                        FrmMessage frm = new FrmMessage(1, bi.Msg);
                        frm.ShowDialog();
                        Application.Current.Shutdown();

                    }
                    else
                    {
                        FrmMessage frm = new FrmMessage(1, MessageInfo.msg9001);
                        frm.ShowDialog();

                    }
                }
            }
            else if (type == 2)          //问题反馈
            {
                lb1.Visibility = Visibility.Visible;
                lb2.Visibility = Visibility.Visible;
                BrushConverter brushConverter = new BrushConverter();
                lb2.Foreground = (Brush)brushConverter.ConvertFromString("#ffffff");
                lb1.Foreground = (Brush)brushConverter.ConvertFromString("#bd790d");
                ImageBrush img = new ImageBrush();
                img.ImageSource = getImageSourceByString("img/问题反馈框.png");
                img.Stretch = Stretch.Fill;
                this.Background = img;



                listView1.Visibility = Visibility.Hidden;
                chk_systerm.Visibility = Visibility.Hidden;
                listView2.Visibility = Visibility.Hidden;

                lb_systerm.Visibility = Visibility.Hidden;
                // The form is emptied every time view 2 is entered, so text typed before leaving
                // it is lost.
                this.txt_MainSuggest1.Text = string.Empty;
                this.txt_MainSuggest2.Text = string.Empty;
                this.txt_MainSuggest.Text = string.Empty;

                // Resets the counter to match the cleared content box, because KeyUp will not fire
                // for this change.
                this.lb_bitian4.Content = "0/120";

                lb_MainSuggest1.Visibility = Visibility.Visible;
                lb_MainSuggest2.Visibility = Visibility.Visible;
                lb_MainSuggest3.Visibility = Visibility.Visible;
                txt_MainSuggest1.Visibility = Visibility.Visible;
                txt_MainSuggest2.Visibility = Visibility.Visible;
                txt_MainSuggest.Visibility = Visibility.Visible;
                img_MainSuggest1.Visibility = Visibility.Visible;
                img_MainSuggest2.Visibility = Visibility.Visible;
                lb_bitian1.Visibility = Visibility.Visible;
                lb_bitian2.Visibility = Visibility.Visible;
                lb_bitian3.Visibility = Visibility.Visible;
                lb_bitian4.Visibility = Visibility.Visible;
                // Shown here whatever m_NewReturn holds, until something writes m_NewReturn again.
                img_newreturn.Visibility = Visibility.Visible;


                image_suggest.Visibility = Visibility.Hidden;
                this.listView2.Visibility = Visibility.Hidden;
              
                lb_tag1.Visibility = Visibility.Hidden;
                lb_tag2.Visibility = Visibility.Hidden;
                txt_detail.Visibility = Visibility.Hidden;
                image_ok.Visibility = Visibility.Hidden;
                image_return.Visibility = Visibility.Hidden;
                lb_tag3.Visibility = Visibility.Hidden;
                txt_returndetail.Visibility = Visibility.Hidden;
                txt_backdetail.Visibility = Visibility.Hidden;
                groupBox1.Visibility = Visibility.Hidden;

                // View 2 also requests the history list, with the arguments "1" and "15", and
                // raises code "2", even though listView2 stays hidden on this view.
                baseinfo bi = Common.Service.Post_HistoryList("1", Common.global.G_token, "15");
                if (bi != null)
                {
                    if (bi.Status == "1")
                    {
                        loadsysmessage(bi.Msg, "2");

              
                    }
                    else if (bi.Status == "0" && bi.Error_Code == "1005")
                    {
                        FrmMessage frm = new FrmMessage(1, bi.Msg);
                        frm.ShowDialog();
                        Application.Current.Shutdown();

                    }
                    else
                    {
                        FrmMessage frm = new FrmMessage(1, MessageInfo.msg9001);
                        frm.ShowDialog();

                    }
                }

                sp1.Visibility = Visibility.Hidden;
                sp2.Visibility = Visibility.Hidden;
            }
            else if (type == 3)          //问题反馈
            {
                lb1.Visibility = Visibility.Visible;
                lb2.Visibility = Visibility.Visible;
                BrushConverter brushConverter = new BrushConverter();
                lb2.Foreground = (Brush)brushConverter.ConvertFromString("#ffffff");
                lb1.Foreground = (Brush)brushConverter.ConvertFromString("#bd790d");
                ImageBrush img = new ImageBrush();
                img.ImageSource = getImageSourceByString("img/问题反馈框.png");
                img.Stretch = Stretch.Fill;
                this.Background = img;



                listView1.Visibility = Visibility.Hidden;
                chk_systerm.Visibility = Visibility.Hidden;
              
                lb_systerm.Visibility = Visibility.Hidden;

                lb_MainSuggest1.Visibility = Visibility.Hidden;
                lb_MainSuggest2.Visibility = Visibility.Hidden;
                lb_MainSuggest3.Visibility = Visibility.Hidden;
                txt_MainSuggest1.Visibility = Visibility.Hidden;
                txt_MainSuggest2.Visibility = Visibility.Hidden;
                txt_MainSuggest.Visibility = Visibility.Hidden;
                img_MainSuggest1.Visibility = Visibility.Hidden;
                img_MainSuggest2.Visibility = Visibility.Hidden;
                lb_bitian1.Visibility = Visibility.Hidden;
                lb_bitian2.Visibility = Visibility.Hidden;
                lb_bitian3.Visibility = Visibility.Hidden;
                lb_bitian4.Visibility = Visibility.Hidden;



                // The add-feedback image and the history list are the only content controls shown
                // on view 3.
                image_suggest.Visibility = Visibility.Visible;
                this.listView2.Visibility = Visibility.Visible;
                
                lb_tag1.Visibility = Visibility.Hidden;
                lb_tag2.Visibility = Visibility.Hidden;
                txt_detail.Visibility = Visibility.Hidden;
                image_ok.Visibility = Visibility.Hidden;
                image_return.Visibility = Visibility.Hidden;
                lb_tag3.Visibility = Visibility.Hidden;
                txt_returndetail.Visibility = Visibility.Hidden;
                txt_backdetail.Visibility = Visibility.Hidden;
                groupBox1.Visibility = Visibility.Hidden;

                sp1.Visibility = Visibility.Hidden;
                sp2.Visibility = Visibility.Hidden;



                // Same request and same event code as view 2.
                baseinfo bi = Common.Service.Post_HistoryList("1", Common.global.G_token, "15");
                if (bi != null)
                {

                    if (bi.Status == "1")
                    {
                        loadsysmessage(bi.Msg, "2");

                    }
                    else if (bi.Status == "0" && bi.Error_Code == "1005")
                    {
                        FrmMessage frm = new FrmMessage(1, bi.Msg);
                        frm.ShowDialog();
                        Application.Current.Shutdown();

                    }
                    else
                    {
                        FrmMessage frm = new FrmMessage(1, MessageInfo.msg9001);
                        frm.ShowDialog();

                    }
                }


                // Hidden after the request, so the indicator ends up hidden on view 3 even if an
                // event handler set m_NewReturn to true during the call.
                img_newreturn.Visibility = Visibility.Hidden;
            }
            else if (type == 4)          //历史反馈详情
            {
                // Both tab labels are hidden on the detail view, so within this class the way back
                // is image_return, which goes to view 3.
                lb1.Visibility = Visibility.Hidden;
                lb2.Visibility = Visibility.Hidden;
                ImageBrush img = new ImageBrush();
                img.ImageSource = getImageSourceByString("img/历史反馈详情.png");
                img.Stretch = Stretch.Fill;
                this.Background = img;


                listView1.Visibility = Visibility.Hidden;
                chk_systerm.Visibility = Visibility.Hidden;
               
                lb_systerm.Visibility = Visibility.Hidden;

                lb_MainSuggest1.Visibility = Visibility.Hidden;
                lb_MainSuggest2.Visibility = Visibility.Hidden;
                lb_MainSuggest3.Visibility = Visibility.Hidden;
                txt_MainSuggest1.Visibility = Visibility.Hidden;
                txt_MainSuggest2.Visibility = Visibility.Hidden;
                txt_MainSuggest.Visibility = Visibility.Hidden;
                img_MainSuggest1.Visibility = Visibility.Hidden;
                img_MainSuggest2.Visibility = Visibility.Hidden;
                lb_bitian1.Visibility = Visibility.Hidden;
                lb_bitian2.Visibility = Visibility.Hidden;
                lb_bitian3.Visibility = Visibility.Hidden;
                lb_bitian4.Visibility = Visibility.Hidden;
                img_newreturn.Visibility = Visibility.Hidden;
                image_suggest.Visibility = Visibility.Hidden;
                listView2.Visibility = Visibility.Hidden;

                lb_tag1.Visibility = Visibility.Visible;
                lb_tag2.Visibility = Visibility.Visible;
                txt_detail.Visibility = Visibility.Visible;
                image_ok.Visibility = Visibility.Visible;
                image_return.Visibility = Visibility.Visible;
                lb_tag3.Visibility = Visibility.Visible;
                txt_returndetail.Visibility = Visibility.Visible;
                txt_backdetail.Visibility = Visibility.Visible;
                // The reply box starts empty each time the detail view opens.
                this.txt_backdetail.Text = string.Empty;
                groupBox1.Visibility = Visibility.Visible;


                // The separators are shown only on the detail view.
                sp1.Visibility = Visibility.Visible;
                sp2.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// History button on the form opens view 3.
        /// </summary>
        private void img_MainSuggest1_MouseDown(object sender, MouseButtonEventArgs e)
        {
       
             m_Type = 3;
        }

        /// <summary>
        /// The add-feedback image on view 3 returns to the empty form of view 2.
        /// </summary>
        private void image_suggest_MouseDown(object sender, MouseButtonEventArgs e)
        {
      
            m_Type = 2;
        }

        private void img_MainSuggest2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Checks run in this order and stop at the first failure: title, content, content
            // length, contact. Each failure shows a modal message and sends nothing.
            if (string.IsNullOrEmpty(this.txt_MainSuggest1.Text.Trim()))
            {
                FrmMessage frm = new FrmMessage(1, "反馈标题不能为空！");
                frm.ShowDialog();
                return;
            }
            if (string.IsNullOrEmpty(this.txt_MainSuggest.Text.Trim()))
            {
                FrmMessage frm = new FrmMessage(1, "反馈内容不能为空！");
                frm.ShowDialog();
                return;
            }
            // Unlike the emptiness checks, the 500-character limit is applied to the untrimmed
            // text, so leading and trailing whitespace counts toward it.
            if (this.txt_MainSuggest.Text.Length > 500)
            {
                FrmMessage frm = new FrmMessage(1, "反馈内容不能超过500字！");
                frm.ShowDialog();
                return;
            }
            if (string.IsNullOrEmpty(this.txt_MainSuggest2.Text.Trim()))
            {
                FrmMessage frm = new FrmMessage(1, "联系方式不能为空！");
                frm.ShowDialog();
                return;
            }


            // The first argument is "1" here with an empty ID, while the reply in image_ok passes
            // "2" and m_msgid. Title, contact and content are trimmed before sending.
            baseinfo bi = Common.Service.Post_SaveReturnDetail("1", "", this.txt_MainSuggest1.Text.Trim(),
                                  global.G_token, this.txt_MainSuggest2.Text.Trim(),
                                  this.txt_MainSuggest.Text.Trim());
            if (bi != null)
            {
                if (bi.Status == "1")
                {
                    // Code "3" reports a successful submission. The form is not cleared here;
                    // m_ReturnTag 1 does that.
                    loadsysmessage(bi.Msg, "3");

                }
                else if (bi.Status == "0" && bi.Error_Code == "1005")
                {
                    FrmMessage frm = new FrmMessage(1, bi.Msg);
                    frm.ShowDialog();
                    Application.Current.Shutdown();
                }
                else
                {
                    FrmMessage frm = new FrmMessage(1, MessageInfo.msg9001);
                    frm.ShowDialog();
                } 

            }
        }


       

        /// <summary>
        /// Builds display rows from the server list without changing the input. Each title gets a
        /// fixed prefix, ReadStatus "0" picks one icon file and every other value, null included,
        /// picks the other. A null or empty input gives an empty list, never null.
        /// </summary>
        private List<sysMessageMore> dealSysMessage(List<sysMessage> sysList)
        {
            List<sysMessageMore> syslist = new List<sysMessageMore>();//有按钮的

            if (sysList!=null && sysList.Count > 0)
            {

                for (int i = 0; i < sysList.Count; i++)
                {
                    sysMessageMore syslistmore = new sysMessageMore();

                    syslistmore.ID = sysList[i].ID;
                    syslistmore.Msg_Title = "系统消息：" +sysList[i].Msg_Title;
                    syslistmore.Msg_Content = sysList[i].Msg_Content;
                    syslistmore.ReadStatus = sysList[i].ReadStatus;
                    syslistmore.Created_at = sysList[i].Created_at;


                    if (sysList[i].ReadStatus == "0")
                    {
                        // Stored as a full file path string under basePath, not loaded through
                        // getImageSourceByString like the control's own images.
                        syslistmore.ImageUrl = basePath + "img/未读消息.png";
                    }
                    else
                    {
                        syslistmore.ImageUrl = basePath + "img/已读消息.png";
                    }

                    syslist.Add(syslistmore);

                }

            }
            return syslist;
        }

        /// <summary>
        /// Opens the double-clicked message in a modal detail window. Afterwards, an unread message
        /// is reported as read.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            if (listView1.SelectedItem != null)
            {

                // A direct cast, so the rows in listView1 must be the sysMessageMore objects built
                // by dealSysMessage.
                sysMessageMore sysn = (sysMessageMore)listView1.SelectedItem;

                if (sysn != null)
                {
                    FrmMessageDetail frm = new FrmMessageDetail();

                    frm.m_Detail = sysn.Msg_Content;
                    frm.m_Time = sysn.Created_at;
                    frm.m_Title = sysn.Msg_Title;
                    // ShowDialog blocks until the window closes, so the status change below is
                    // sent only after the user has seen the message.
                    frm.ShowDialog();



                    // Only rows with ReadStatus "0" are reported. On success messageTabChanged is
                    // called directly with m_type, which sends the list request again and, on view
                    // 1, raises code "1" so the icon can change.
                    if (sysn.ReadStatus=="0")
                    {
                        baseinfo bi = Common.Service.Post_ChangeStatus(Common.global.G_token,sysn.ID);
                        if (bi != null)
                        {
                            if (bi.Status == "1")
                            {
                                messageTabChanged(m_type);


                            }
                            else if (bi.Status == "0" && bi.Error_Code == "1005")
                            {
                                FrmMessage frms = new FrmMessage(1, bi.Msg);
                                frms.ShowDialog();
                                Application.Current.Shutdown();
                            }
                            else
                            {
                                FrmMessage frms = new FrmMessage(1, MessageInfo.msg9001);
                                frms.ShowDialog();

                            }
                        }
                    
                    }
                }
            }

           
        }

        /// <summary>
        /// The title and content are filled in before the detail request, and the view switches to
        /// type 4 even if that request fails.
        /// </summary>
        private void listView2_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (listView2.SelectedItem != null)
            {

                // A direct cast, so listView2 must hold question objects, as the m_QuestionData
                // setter binds.
                question sysn = (question)listView2.SelectedItem;

                if (sysn != null)
                {

                    // Title and body come from the list row, whose Content the m_QuestionData
                    // setter has already tried to Base64-decode.
                    this.lb_tag1.Content = "反馈标题：" + sysn.Title;
                    this.txt_detail.Text = sysn.Content;

                    // Fetches the thread by the row's ID but does not copy that ID into m_msgid.
                    // The reply and the m_ReturnTag 2 refresh use whatever m_Msgid holds.
                    baseinfo bi = Common.Service.Post_ReturnDetail(Common.global.G_token, sysn.ID);
                    if (bi != null)
                    {
                        if (bi.Status == "1")
                        {
                            loadsysmessage(bi.Msg, "4");
                        }
                        else if (bi.Status == "0" && bi.Error_Code == "1005")
                        {
                            FrmMessage frm = new FrmMessage(1, bi.Msg);
                            frm.ShowDialog();
                            Application.Current.Shutdown();

                        }
                        else
                        {
                            FrmMessage frm = new FrmMessage(1, MessageInfo.msg9001);
                            frm.ShowDialog();

                        }
                    }

                }

                m_Type = 4;
            }
        }

        /// <summary>
        /// Turns the message thread into one block of text. Each entry becomes 96 spaces and its
        /// Created_at text, a blank line, a speaker prefix chosen by Status ("1" and "2" give the
        /// two prefixes) followed by the content, and another blank line. Entries appear in list
        /// order, so a thread of two items yields two such blocks one after another.
        /// </summary>
        private void sethasMany(List<historyreturn> haslist)
        {
            this.txt_returndetail.Text = string.Empty;
            // The box stays empty when the list is null, is empty, or its first item has no ID.
            // Later items are not checked for an ID.
            if ((haslist == null) || (haslist.Count == 0) || (string.IsNullOrEmpty(haslist[0].ID)))
            {
                return;
            }

            string revalue = string.Empty;

            string value = string.Empty;

            for (int i = 0; i < haslist.Count; i++)
            {
                if (haslist[i].Status == "1")
                { 
                    value = "客服：";
                }
                else if (haslist[i].Status == "2")
                { 
                    value = "我：";
                }

                try
                {
                    // Decoding writes back into the caller's items. Content that fails to decode
                    // is shown as received, and the next call on the same list decodes the already
                    // decoded text again.
                    haslist[i].Rec_content = PubMethod.DecodeBase64(haslist[i].Rec_content);
                }
                catch { }

                value = dealwithstring() + haslist[i].Created_at + "\r\n\r\n" + value + haslist[i].Rec_content + "\r\n\r\n";

                revalue = revalue + value;
            }

            this.txt_returndetail.Text = revalue;


        }

        /// <summary>
        /// Returns 48 copies of two spaces, 96 spaces in all, used to indent each timestamp line.
        /// </summary>
        private string dealwithstring()
        {
            string  value=string.Empty ;
            int nbs=48;
            for (int i = 0; i < nbs; i++)
            {
                value = value + "  " ;
            }

            return value;
        }

        /// <summary>
        /// An empty or whitespace-only reply is ignored without a message. Otherwise the text is
        /// sent untrimmed with action "2", the thread ID from m_msgid, and an empty title and
        /// contact.
        /// </summary>
        private void image_ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (string.IsNullOrEmpty(this.txt_backdetail.Text.Trim()))
            {
                return;
            }

            baseinfo bi = Common.Service.Post_SaveReturnDetail("2", m_msgid, "", Common.global.G_token, "", this.txt_backdetail.Text);
            if (bi != null)
            {
                if (bi.Status == "1")
                {
                    // Code "5" reports a successful reply. The reply box keeps its text until view
                    // 4 is entered again or m_ReturnTag 2 succeeds.
                    loadsysmessage(bi.Msg, "5");

                }
                else if (bi.Status == "0" && bi.Error_Code == "1005")
                {
                    FrmMessage frm = new FrmMessage(1, bi.Msg);
                    frm.ShowDialog();
                    Application.Current.Shutdown();

                }
                else
                {
                    FrmMessage frm = new FrmMessage(1, MessageInfo.msg9001);
                    frm.ShowDialog();

                }

            }
          
        }


        /// <summary>
        /// Return button on the detail view goes back to the history list, which sends the history
        /// request again.
        /// </summary>
        private void image_return_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_Type = 3;
        }



        /// <summary>
        /// Joins the given relative path to basePath, e.g. "img/x.png" becomes basePath +
        /// "img/x.png", and leaves loading the image to PubMethod.
        /// </summary>
        private static ImageSource getImageSourceByString(string path)
        {
            return PubMethod.getImageSourceByPath(basePath + path);
        }

           /// <summary>
        /// 绑定手机号
        /// </summary>
        public event ClickPhone clickphone;

        /// <summary>
        /// Opens the phone dialog with the current number filled in: Type 1 when no mobile is
        /// stored, Type 2 when one is.
        /// </summary>
        private void lb_systerm_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FrmGrantRole frm = new FrmGrantRole();
            frm.txt_phone.Text = Common.global.G_SystemMobile;
            if (string.IsNullOrEmpty(Common.global.G_SystemMobile))
            {
                frm.Type = 1;
            }
            else
            {
                frm.Type = 2;
            }

            // Runs modally. Everything below runs after the dialog closes and reads globals the
            // dialog may have changed.
            frm.ShowDialog();

            // clickphone fires only when global.g_phonereturndata is non-empty. It is not cleared
            // here, so the event fires again on later clicks while the value stays set.
            if (!string.IsNullOrEmpty(global.g_phonereturndata))
            {
                clickphone(global.g_phonereturndata);
            }

            // The system list is requested again after the dialog, whether or not anything was
            // changed.
            baseinfo bi = Common.Service.Post_SysMessageList(Common.global.G_token);
            if (bi != null)
            {

                if (bi.Status == "1")
                {
                    loadsysmessage(bi.Msg, "1");
                }
                else if (bi.Status == "0" && bi.Error_Code == "1005")
                {
                    FrmMessage frm1 = new FrmMessage(1, bi.Msg);
                    frm1.ShowDialog();
                    Application.Current.Shutdown();

                }
                else
                {
                    FrmMessage frm1 = new FrmMessage(1, MessageInfo.msg9001);
                    frm1.ShowDialog();

                }
            }


            // m_Check is recomputed from the stored mobile only when global.optype is 4. Otherwise
            // the checkbox gets the earlier m_Check value back.
            if (global.optype == 4)
            {
                m_Check = !string.IsNullOrEmpty(Common.global.G_SystemMobile);
   
            }
            this.chk_systerm.IsChecked = m_Check;
         
        }

        /// <summary>
        /// Updates the counter on key release and counts every character, spaces and line breaks
        /// included, so "ab cd" shows "5/120". The number is not capped at 120.
        /// </summary>
        private void txt_MainSuggest_KeyUp(object sender, KeyEventArgs e)
        {
            lb_bitian4.Content = "";
            if (string.IsNullOrEmpty(txt_MainSuggest.Text))
            {
                this.lb_bitian4.Content = "0/120";
            }
            else
            {
                this.lb_bitian4.Content = txt_MainSuggest.Text.Length.ToString() + "/120";
            }
 

        }

        private void listView1_Loaded(object sender, RoutedEventArgs e)
        {

        }



    }
}
