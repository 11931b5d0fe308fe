/*
 * On load it copies the sUrl request value into a public field and leaves sTitle empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using priroren;

namespace ixrefen
{
    public partial class km_detail_readlog_msg : System.Web.UI.Page
    {
        public string sUrl = "";
        public string sTitle = "";
        private void Page_Load(object sender, EventArgs e)
        {
            // A missing parameter becomes an empty string, so sUrl is never null.
            sUrl = (Request["sUrl"] == null ? "" : Request["sUrl"].ToString());
        }

        /// <summary>
        /// Page_Load is private, so it only runs because InitializeComponent attaches it to Load
        /// here.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
