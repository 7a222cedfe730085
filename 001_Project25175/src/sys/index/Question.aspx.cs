/*
 * Lets the logged-in system admin change the password-recovery question and answer. The first load
 * shows the current question and stores the login key in view state. Submit is allowed only when
 * the OpenUpdatePass setting is "true". It then compares the old answer with the stored one and
 * updates a model that carries only the id, the new question and the new answer.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Train_Common;
using Train_BLL;
using Train_DBUtility;
using PS_Model;

public partial class sys_index_Question : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断是否登陆
        N25175_SystemAdmin_BLL.NotLoginBack();

        if (!IsPostBack)
        {
            N25175_SystemAdmin_BLL bll = new N25175_SystemAdmin_BLL();
            N25175_SystemAdmin_Model model = bll.GetModel(N25175_SystemAdmin_BLL.GetLoginKey());
            this.litOldQuestion.Text = model.sa_question;

            ViewState["key"] = Train_BLL.N25175_SystemAdmin_BLL.GetLoginKey();
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        //演示程序适应
        if (ConfigurationManager.AppSettings["OpenUpdatePass"].Trim().ToLower() != "true")
        {
            MessageBox.Show(this, "演示程序禁止修改！");
            return;
        }

        //修改
        N25175_SystemAdmin_BLL bll = new N25175_SystemAdmin_BLL();
        N25175_SystemAdmin_Model model = bll.GetModel(N25175_SystemAdmin_BLL.GetLoginKey());
        string oldAnswer = this.txtOldAnswer.Text.Trim();
        string newQuestion = this.txtNewQuestion.Text.Trim();
        string newAnswer = this.txtNewAnswer.Text.Trim();
        // This is an exact, case-sensitive match against the trimmed input.
        if (model.sa_answer == oldAnswer)
        {
            //修改        
            N25175_SystemAdmin_Model m2 = new N25175_SystemAdmin_Model();
            // The id comes from view state, which was filled from the login key on the first load.
            m2.sa_id = new Guid(ViewState["key"].ToString());
            m2.sa_question = newQuestion;
            m2.sa_answer = newAnswer;
            if (!bll.Update(m2))
            {
                MessageBox.Show(this,"修改失败！");
                return;
            }
            else
            {
                // Shows the new question right away without reloading the model.
                this.litOldQuestion.Text = m2.sa_question;
                this.txtNewAnswer.Text = string.Empty;
                MessageBox.Show(this, "已成功修改，找回密码提问与回答！");
            }
        }
        else
        {
            MessageBox.Show(this, "修改失败，旧提问回答错误！");
        }

    }
}
