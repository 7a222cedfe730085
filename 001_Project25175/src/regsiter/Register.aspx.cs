/*
 * Collects a customer's details and a new admin account, creates that account, and then registers
 * the client through RegisterClient. On first load, CheckDefault asks registerclient for the
 * current state: state 2 shows its message and state 3 moves to RegisterComplete.aspx. On submit,
 * the handler stops early if CheckKeyOnline succeeds or GetMAC yields nothing, and it rejects a
 * user name or phone number that already exists. It then adds the account and calls
 * RegisterServer. If RegisterServer fails, the new account is deleted again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using regsiter;

namespace Project25175
{
    public partial class Register : System.Web.UI.Page, IRequiresSessionState
    {
        /// <summary>
        /// GetMAC supplies the '|'-separated value read by both CheckDefault and btnSubmit_Click.
        /// </summary>
        ClientFunction sf = new ClientFunction();
        /// <summary>
        /// Built with a fixed argument each time the page object is created, which is once per
        /// request.
        /// </summary>
        RegisterClient registerclient = new RegisterClient("A013");
        protected regsiter_RHead RHead;
        protected RequiredFieldValidator rfvCustName;
        protected TextBox TxtCustName;
        protected RequiredFieldValidator rfvTxtContacts;
        protected TextBox TxtContacts;
        protected RequiredFieldValidator rfvQQ;
        protected TextBox TxtQQ;
        protected RequiredFieldValidator rfvTxtTelePhone;
        protected TextBox TxtTelePhone;
        protected RequiredFieldValidator rfvTxtEmail;
        protected TextBox TxtEmail;
        protected RequiredFieldValidator rfvt_user;
        protected RegularExpressionValidator revtxtu_user;
        protected TextBox txtt_user;
        protected RequiredFieldValidator rfvt_pass;
        protected TextBox txtt_pass;
        protected CompareValidator cbpass;
        protected TextBox txtt_pass2;
        protected TextBox txtNewQuestion;
        protected RequiredFieldValidator rfvNewQuestion;
        protected TextBox txtNewAnswer;
        protected RequiredFieldValidator rfvNewAnswer;
        protected Button btnSubmit;
        protected HtmlForm from1;
        protected regsiter_RFooter RFooter;
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on first load, so a form postback is not transferred or shown a state
            // message before btnSubmit_Click runs.
            if (!Page.IsPostBack)
            {
                CheckDefault();
            }


        }
        protected void CheckDefault()
        {
            string reslut;

            string mac = sf.GetMAC();
            string[] values = mac.Split(new char[1] { '|' });
            //检查当前客户状态
            int state = registerclient.CheckState(out reslut);
            // Any state other than 2 or 3 leaves the registration form shown.
            if (state == 2)
            {
                Train_Common.MessageBox.Show(this, reslut);
            }
            else if (state == 3)
            {
                Server.Transfer("RegisterComplete.aspx", true);
            }

        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            string msg = "";
            if (registerclient.CheckKeyOnline(out msg))
            {
                //说明该客户已授权到其他服务器，不必再注册
                return;

            }
            string mac = sf.GetMAC();
            if (string.IsNullOrEmpty(mac))
            {
                Train_Common.MessageBox.Show(this, "无法申请授权！");
                return;
            }
            // Only the host name of the current request is used as the registration URL; scheme,
            // port and path are dropped.
            string sq_server = Request.Url.Host.ToString();


            // GetMAC must return at least two '|'-separated parts: part 0 becomes the key and part
            // 1 the code. With no '|', message[1] throws IndexOutOfRangeException.
            string[] message = mac.Split(new char[1] { '|' });
            string code = message[1];
            string key = message[0];
            string unitName = TxtCustName.Text.ToString();
            string sq_url = sq_server;
            string sq_contacts = TxtContacts.Text.ToString();
            string sq_qq = TxtQQ.Text.ToString();
            string sq_phone = TxtTelePhone.Text.ToString();
            string sq_email = TxtEmail.Text.ToString();
            string remark = "";

            // Answer, question and password are trimmed and then passed through InputText with a
            // length of 100. The user name is given 50.
            string sq_answer = Train_Common.PageValidate.InputText(txtNewAnswer.Text.Trim(), 100);
            string sq_question = Train_Common.PageValidate.InputText(txtNewQuestion.Text.Trim(), 100);

            string user = Train_Common.PageValidate.InputText(txtt_user.Text.Trim(), 50);
            string pass = Train_Common.PageValidate.InputText(txtt_pass.Text.Trim(), 100);

            Train_BLL.N25175_SystemAdmin_BLL adminBll = new Train_BLL.N25175_SystemAdmin_BLL();

            // Both uniqueness checks run before anything is written, so a duplicate leaves no
            // record behind.
            if (adminBll.isExistUser(user))
            {
                Train_Common.MessageBox.Show(this, "用户名已存在，请重新填写！");
                return;
            }
            if (adminBll.isExistPhone(sq_phone))
            {
                Train_Common.MessageBox.Show(this, "该手机号码已存在，请重新填写！");
                return;
            }
            PS_Model.N25175_SystemAdmin_Model adminMod = new PS_Model.N25175_SystemAdmin_Model();
            adminMod.sa_id = Guid.NewGuid();
            adminMod.sa_name = unitName;
            adminMod.sa_user = user;
            // Only the encrypted password is stored. The name and the phone number come straight
            // from the form.
            adminMod.sa_pass = Train_BLL.N25175_SystemAdmin_BLL.EncryptPass(pass);
            adminMod.sa_answer = sq_answer;
            adminMod.sa_question = sq_question;
            adminMod.sa_phone = sq_phone;
            adminMod.sa_note = string.Empty;
            // Created and updated dates come from two separate DateTime.Now reads, so they can
            // differ by a few ticks.
            adminMod.sa_cdate = DateTime.Now;
            adminMod.sa_udate = DateTime.Now;

            // The account is added before the remote registration so that a failed RegisterServer
            // call can be undone by deleting it.
            if (!adminBll.Add(adminMod))
            {
                Train_Common.MessageBox.Show(this, "保存账号失败！");
                return;
            }

            //报名客户端
            if (registerclient.RegisterServer(code, key, unitName, sq_url, sq_contacts, sq_qq,
               sq_phone, sq_email, out remark))
            {

                // Passing true preserves the posted form for the target page.
                Server.Transfer("RegisterComplete.aspx", true);
            }
            else
            {

                // Rolls back the account added above. Without this, a retry with the same user
                // name would be refused by isExistUser, and one with the same phone by
                // isExistPhone.
                adminBll.Delete(adminMod.sa_id);
                Train_Common.MessageBox.Show(this, remark);
            }
        }

    }
}
