/*
 * Loads the teacher named by the id in the query string into the edit form on the first request,
 * then on submit checks field lengths, cleans the input and updates that record. Page_Load ends
 * the response with a plain message when the id is missing or no teacher is found. btnSubmit_Click
 * runs Save and turns its result into either a script that reloads the parent window or an error
 * message. Save rebuilds the key from the ViewState value that Page_Load stored, so the update
 * depends on that first load having happened.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Train_Common;
using Train_DBUtility;
using PS_BLL;
using PS_Model;

public partial class sys_Setting_Teacher_Teacher_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The boxes are filled only on the first request, so on postback they keep what the user
        // typed.
        if (!IsPostBack)
        {
            // A missing id and an empty id both fall through to the "无效参数！" message.
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                N25175_Teacher_BLL bll = new N25175_Teacher_BLL();

                // A malformed id throws in the Guid constructor.
                N25175_Teacher_Model tmodel = bll.GetModel(new Guid(Request["id"]));
                if (tmodel == null)
                {
                    // Response.End stops the request here, so the fields below are never filled
                    // from a null model.
                    Response.Write("信息已不存在！"); Response.End();
                }

                // The id is kept in ViewState so the postback save updates the same teacher.
                ViewState["key"] = tmodel.t_id;

                txtt_name.Text = tmodel.t_name;
                txtt_phone.Text = tmodel.t_phone;
                txtt_idNumber.Text = tmodel.t_idNumber;
                txtt_note.Text = tmodel.t_note;

            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }


    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Save returns 1 on success, 2 when the update fails and 3 when a length check has already
        // shown its message.
        int result = Save();
        if (result == 1)
            MessageBox.WriterScript(this, "window.parent.reload();");
        else if (result == 2) MessageBox.Show(this, "错误！保存失败");
    }
    //保存
    private int Save()
    {
        #region 长度验证

        // Lengths are checked on the raw text before trimming, so a name padded with spaces can be
        // rejected even when its trimmed form would fit.
        if (txtt_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "教师姓名最多只能填写50个字符！当前" + txtt_name.Text.Length + "字符");
            return 3;
        }

        if (txtt_phone.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "手机号码最多只能填写50个字符！当前" + txtt_phone.Text.Length + "字符");
            return 3;
        }

        if (txtt_idNumber.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "身份证号码最多只能填写50个字符！当前" + txtt_idNumber.Text.Length + "字符");
            return 3;
        }


        if (txtt_note.Text.Length > 255)
        {
            MessageBox.Show(this.Page, "备注最多只能填写255个字符！当前" + txtt_note.Text.Length + "字符");
            return 3;
        }

        #endregion
     
        //声明变量-清除HTML小于号和大于号
        string t_name = PageValidate.InputText(txtt_name.Text.Trim(), 50);
        string t_phone = PageValidate.InputText(txtt_phone.Text, 50);
        // Like the name, the id number is trimmed before cleaning; the phone and note are not.
        string t_idNumber = PageValidate.InputText(txtt_idNumber.Text.Trim(), 50);
        string t_note = PageValidate.InputText(txtt_note.Text, 255);
        DateTime t_udate = DateTime.Now;
        //创建Model
        N25175_Teacher_Model tmodel = new N25175_Teacher_Model();
        N25175_Teacher_BLL tbll = new N25175_Teacher_BLL();

        // Only the fields set below are given to Update; the creation date is not set on this
        // model.
        tmodel.t_id = new Guid(ViewState["key"].ToString());

        tmodel.t_name = t_name;
        tmodel.t_phone = t_phone;
        tmodel.t_idNumber = t_idNumber;       
        tmodel.t_note = t_note;

        tmodel.t_udate = t_udate;

        //调用更新方法
        if (tbll.Update(tmodel) == false)
            return 2;
        return 1;
    }
}
