/*
 * Handles product registration. On first load it reads the drive serial, encodes it into
 * larkDriverNo for display, and sends the parent frame to index.aspx when the licence check
 * reports an existing registration. On postback it passes the user count, name and password to the
 * licence class. It then answers with a script that goes to index.aspx on success or back to
 * register.aspx on failure.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ixrefen
{
    public class register : System.Web.UI.Page
    {
        public string larkDriverNo="";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["sn"]  != null && !Request["sn"] .Equals(""))
            {
                // On a postback larkDriverNo keeps this sn value; on first load it is overwritten
                // below by the encoded serial.
                larkDriverNo = Request["sn"];
            }
            if (this.Page.IsPostBack)
            {
                try{
                    string name="";
                    string pwd="";
                    string users="0";
                    bool m=false;
                    // All three inputs must be present and non-empty; otherwise nothing is written
                    // and the page renders as usual.
                    if (Request["Username"] != null && Request["pwd"] != null && !Request["Username"].Equals("") && !Request["pwd"].Equals("") && Request["radiobutton"] != null && !Request["radiobutton"].Equals(""))
                    {
                        name = Request["Username"];
                        pwd  = Request["pwd"];
                        users= Request["radiobutton"];
                        larkLic.LicClass myreg=new larkLic.LicClass();
                        // radiobutton carries the user count as text; a non-numeric value makes
                        // int.Parse throw, and the catch writes the exception text to the
                        // response.
                        m = myreg.Register(int.Parse(users), name, pwd);
                        myreg = null;
                        if (m)
                        {
                            Response.Write("<script language=javascript>alert('注册成功!');parent.location.href='index.aspx';</script>");
                        }
                        else
                        {
                            Response.Write("<script language=javascript>alert('注册失败!请检查你的验证码是否正确或与经销商联系!');parent.location.href='register.aspx';</script>");
                        }
                    }
                }
                catch (Exception ooo){
                    Response.Write(ooo.ToString());
                }
            }
            else{
                larkReg.enCodeClass ecode = new larkReg.enCodeClass();
                larkLic.LicClass myreg=new larkLic.LicClass();

                bool m = false;
                larkDriverNo = ecode.DriveSerial();//获取磁盘ID
                object tcode = larkDriverNo;
                // enCodeValue takes its argument by ref as an object, so the serial is passed
                // through tcode, and its return value replaces the raw serial.
                larkDriverNo = ecode.enCodeValue(ref tcode);
                m = myreg.IsReg();
                myreg = null;
                ecode = null;
                if (m)
                {
                    Response.Write("<script language=javascript>parent.location.href='index.aspx';</script>");
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
