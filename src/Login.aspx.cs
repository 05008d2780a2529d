/*
 * Signs a user in by checking the typed name and password through ClsLogin. On a match, it fills
 * the session with fields from the user's row and with application settings, then redirects to a
 * page chosen by the user's type. The first GET abandons any session and blanks the session
 * cookie, so the session filled on the login post is a fresh one. A DALException raised inside the
 * click handler is shown in lblMsg, and other exceptions are not caught there.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using sbm.App_Code;

namespace sbm.Account
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Opening the page drops the session it came with, so a sign-in never takes over a
        /// session id handed out before it: the sign-in's post starts a new session.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Session.Abandon();
                // Overwriting the cookie with an empty value keeps the browser from sending the
                // abandoned id back on the sign-in post.
                Response.Cookies.Add(new HttpCookie("ASP.NET_SessionId", ""));
            }
        }

        protected void cmdLogin_Click(object sender, EventArgs e)
        {
            try
            {
                string HospitalCode, USERCODE;
                int SPAN1, SPAN2, SPAN3, USERTYPE, NOUNIT;
                bool PREFIXUNIT;
                ClsLogin Login = new ClsLogin();
                DataTable dt;
                int OUTCODE;
                string USERROLE;
                // Both fields are trimmed, so leading or trailing spaces in the name or password
                // are ignored. A non-empty table counts as a match, and only its first row is read
                // below.
                dt = Login.fncChklogin(txtUserName.Text.Trim(), txtUserPass.Text.Trim());
                if (dt.Rows.Count > 0)
                {
                    Session["S_USERPAGE"] = ConfigurationManager.AppSettings["StdUserPage"];
                    // This value is set again below by user type, and types 3 and 8 replace it
                    // with ALL.
                    Session["S_USERUNIT"] = dt.Rows[0]["UNITMST_CODE"];
                    Session["S_USERID"] = dt.Rows[0]["USER_CODE"];
                    Session["S_USERNAME"] = dt.Rows[0]["USER_NAME"];
                    Session["S_LOGDEVICE"] = "PC";
                    Session["S_LASTACCESSEDDATETIME"] = "abc";
                    Session["S_MACNAME"] = Request.ServerVariables["SERVER_NAME"];
                    Session["S_MACADDRESS"] = "x";

                    // The id comes from the session started on this post, not the one abandoned at
                    // page load.
                    USERCODE = Session.SessionID;
                    Session.Remove("USERCODE");
                    Session["USERCODE"] = USERCODE;

                    // Convert.ToInt32 throws if the USERTYPE column is DBNull or non-numeric, and
                    // the DALException handler does not catch that exception.
                    USERTYPE = Convert.ToInt32(dt.Rows[0]["USERTYPE"]);

                    Session["S_USERTYPE"] = USERTYPE;
                    Session["VALUE"] = ConfigurationManager.AppSettings["DefaultOptionValue"];
                    Session["DIVN"] = ConfigurationManager.AppSettings["DefaultOptionValue"];

                    // For example, a row with USERTYPE 8 gets S_USERUNIT "ALL", while DISPUNIT
                    // below still keeps the row's UNITMST_CODE.
                    if (USERTYPE == 8 || USERTYPE == 3)
                    {
                        Session["S_USERUNIT"] = "ALL";
                    }
                    else
                    {
                        Session["S_USERUNIT"] = dt.Rows[0]["UNITMST_CODE"];
                    }

                    HospitalCode = ConfigurationManager.AppSettings["HospitalCode"];
                    Session["DISPNAME"] = dt.Rows[0]["USER_NAME"];
                    Session["DISPUNIT"] = dt.Rows[0]["UNITMST_CODE"];

                    Session["hostpital_mst1_HOSPITAL_CODE"] = HospitalCode;
                    Session["hospital_mst1_HOSPITAL_NAME"] = "Hospital";
                    Session["mnusertransHINDNAME"] = "Hospital";
                    Session["hospital_mst1_ADDRESS1"] = "ADDRESS";

                    // A missing setting reads as null, which Convert.ToInt32 turns into 0 and
                    // Convert.ToBoolean turns into false, so absent keys give 0 or false rather
                    // than an error.
                    SPAN1 = Convert.ToInt32(ConfigurationManager.AppSettings["DefaultSPAN1"]);
                    SPAN2 = Convert.ToInt32(ConfigurationManager.AppSettings["DefaultSPAN2"]);
                    SPAN3 = Convert.ToInt32(ConfigurationManager.AppSettings["DefaultSPAN3"]);

                    Session["PARASPAN1"] = SPAN1;
                    Session["PARASPAN2"] = SPAN2;
                    Session["PARASPAN3"] = SPAN3;

                    NOUNIT = Convert.ToInt32(ConfigurationManager.AppSettings["NOUNIT"]);
                    Session["PARANOUNIT"] = NOUNIT;

                    PREFIXUNIT = Convert.ToBoolean(ConfigurationManager.AppSettings["PREFIXUNIT"]);
                    Session["PARAPREFIXUNIT"] = PREFIXUNIT;

                    // Compared as text, a USERTYPE of 3 stores SAdminUser and 8 stores SuperUser,
                    // while any other value stores StdUser. Only the PARA key of the matching
                    // branch is set.
                    USERROLE = dt.Rows[0]["USERTYPE"].ToString();
                    if (USERROLE == "3")
                    {
                        Session["S_USERLEVEL"] = ConfigurationManager.AppSettings["SAdminUser"];
                        Session["PARAADMINUSER"] = ConfigurationManager.AppSettings["SAdminUser"];

                    }
                    else if (USERROLE == "8")
                    {
                        Session["S_USERLEVEL"] = ConfigurationManager.AppSettings["SuperUser"];
                        Session["PARASUPERUSER"] = ConfigurationManager.AppSettings["SuperUser"];
                    }
                    else
                    {
                        Session["S_USERLEVEL"] = ConfigurationManager.AppSettings["StdUser"];
                        Session["PARASTDUSER"] = ConfigurationManager.AppSettings["StdUser"];
                    }

                    SPAN1 = Convert.ToInt32(ConfigurationManager.AppSettings["DefaultSPAN1"]);
                    SPAN2 = Convert.ToInt32(ConfigurationManager.AppSettings["DefaultSPAN2"]);
                    SPAN3 = Convert.ToInt32(ConfigurationManager.AppSettings["DefaultSPAN3"]);

                    Session["PARASPAN1"] = SPAN1;
                    Session["PARASPAN2"] = SPAN2;
                    Session["PARASPAN3"] = SPAN3;

                    NOUNIT = Convert.ToInt32(ConfigurationManager.AppSettings["NOUNIT"]);
                    Session["PARANOUNIT"] = NOUNIT;

                    PREFIXUNIT = Convert.ToBoolean(ConfigurationManager.AppSettings["PREFIXUNIT"]);
                    Session["PARAPREFIXUNIT"] = PREFIXUNIT;

                    PREFIXUNIT = Convert.ToBoolean(ConfigurationManager.AppSettings["BIFURCATEEMERGENCY"]);
                    Session["BIFURCATEEMERGENCY"] = PREFIXUNIT;

                    PREFIXUNIT = Convert.ToBoolean(ConfigurationManager.AppSettings["CAPITATION"]);
                    Session["CAPITATION"] = PREFIXUNIT;


                    // Unlike the Convert calls above, int.Parse throws when FINYEARSTARTCODE is
                    // missing or not a number.
                    OUTCODE = int.Parse(ConfigurationManager.AppSettings["FINYEARSTARTCODE"]);
                    Session["TRANSACTED_YEAR"] = OUTCODE;

                    // A DBNull MAPCODE becomes an empty string here.
                    Session["HospCode"] = dt.Rows[0]["MAPCODE"].ToString();

                    Login.Dispose();

                    // Types 1 and 9, and any type not listed, go to the main menu, while 4 and 10
                    // each get their own page. Passing false lets the request finish instead of
                    // aborting the thread, so dt.Dispose below still runs.
                    if (USERTYPE == 1 || USERTYPE == 9)
                    {
                        Response.Redirect("~/AdminPages/Processchange.aspx?OP=MAINMENU", false);
                    }
                    else if (USERTYPE == 4)
                    {
                        Response.Redirect("~/Masters/Master/CorporateMaster.aspx", false);
                    }
                    else if (USERTYPE == 10)
                    {
                        Response.Redirect("~/Masters/Master/SysMappingF.aspx?OP=ADMINDIV", false);
                    }
                    else
                    {
                        Response.Redirect("~/AdminPages/Processchange.aspx?OP=MAINMENU", false);
                    }

                }
                else
                {
                    // No session keys are written on this path, so the user stays on the page with
                    // the message.
                    lblMsg.Text = "Please Check User Name/Password";
                }

                dt.Dispose();
            }
            catch (DALException ex)
            {
                lblMsg.Text = ex.Message;
            }


        }
    }
}
