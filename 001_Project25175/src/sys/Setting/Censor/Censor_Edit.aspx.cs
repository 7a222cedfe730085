/*
 * Edits one censor record, chosen by the id query value. The first load reads the record through
 * GetModel and fills the form. It keeps the id in ViewState["key"] so that Save, on the submit
 * postback, can rebuild the same Guid. Save repeats the add page's length checks and return codes,
 * sets only the fields the form holds plus a fresh cr_udate, and calls Update.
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

public partial class sys_Setting_Censor_Censor_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without an id the page writes a message and ends; a malformed id makes new Guid
            // throw.
            if (Request["id"] != null)
            {
                ViewState["key"] = Request["id"].ToString();
                N25175_Censor_BLL myBll = new N25175_Censor_BLL();
                N25175_Censor_Model myModel = myBll.GetModel(new Guid(ViewState["key"].ToString()));
                // Response.End stops the request here, so the field assignments below never see a
                // null model.
                if (myModel == null)
                {
                    Response.Write("信息已不存在！"); Response.End();
                }
                // The password box is never filled from the record, so it starts empty on each
                // edit.
                txtcr_name.Text = myModel.DBNull_cr_name ? string.Empty : myModel.cr_name;//暂不考虑特殊字符的替换，直接显示源值
                txtcr_phone.Text = myModel.DBNull_cr_phone ? string.Empty : myModel.cr_phone;//暂不考虑特殊字符的替换，直接显示源值
                txtcr_user.Text = myModel.DBNull_cr_user ? string.Empty : myModel.cr_user;//暂不考虑特殊字符的替换，直接显示源值
                txtcr_note.Text = myModel.DBNull_cr_note ? string.Empty : myModel.cr_note;//暂不考虑特殊字符的替换，直接显示源值
                // Checked only when the column is not DB null and holds true.
                chkcr_cancel.Checked = !myModel.DBNull_cr_cancel && myModel.cr_cancel;
            }
            else
            { Response.Write("无效参数！"); Response.End(); }
        }
    }


    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();
        if (result == 1)
            MessageBox.WriterScript(this, "window.parent.reload();");
        else if (result == 2) MessageBox.Show(this, "错误！保存失败");
    }
    //保存
    private int Save()
    {
        #region 长度验证

        if (txtcr_name.Text.Length > 10)
        {
            MessageBox.Show(this.Page, "姓名最多只能填写10个字符！当前" + txtcr_name.Text.Length + "字符");
            return 3;
        }

        if (txtcr_phone.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "手机号码最多只能填写50个字符！当前" + txtcr_phone.Text.Length + "字符");
            return 3;
        }

        if (txtcr_user.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "用户名最多只能填写50个字符！当前" + txtcr_user.Text.Length + "字符");
            return 3;
        }

        if (txtcr_pass.Text.Length > 20)
        {
            MessageBox.Show(this.Page, "密码最多只能填写20个字符！当前" + txtcr_pass.Text.Length + "字符");
            return 3;
        }

        if (txtcr_note.Text.Length > 255)
        {
            MessageBox.Show(this.Page, "备注最多只能填写255个字符！当前" + txtcr_note.Text.Length + "字符");
            return 3;
        }

        #endregion
        //声明变量-清除HTML小于号和大于号
        string cr_name = PageValidate.InputText(txtcr_name.Text, 10);
        string cr_phone = PageValidate.InputText(txtcr_phone.Text, 50);
        string cr_user = PageValidate.InputText(txtcr_user.Text, 50);
        string cr_pass = PageValidate.InputText(txtcr_pass.Text, 255);//密码
        string cr_note = PageValidate.InputText(txtcr_note.Text, 255);        
        bool cr_cancel = chkcr_cancel.Checked;
        DateTime cr_udate = DateTime.Now;
        //创建Model
        N25175_Censor_Model model = new N25175_Censor_Model();
        N25175_Censor_BLL bll = new N25175_Censor_BLL();
        // The key comes from ViewState, not the request, so the record updated is the one loaded
        // on the first visit.
        model.cr_id = new Guid(ViewState["key"].ToString());
        model.cr_name = cr_name;
        model.cr_phone = cr_phone;
        model.cr_user = cr_user;
        // A blank password box leaves model.cr_pass unassigned; changing only the phone, for
        // example, passes no new password to Update.
        if (!string.IsNullOrEmpty(cr_pass)) model.cr_pass = N25175_Censor_BLL.EncryptPass(cr_pass);        
        model.cr_note = cr_note;        
        model.cr_cancel = cr_cancel;
        // cr_cdate is never set on this model.
        model.cr_udate = cr_udate;
        //调用更新方法
        if (bll.Update(model) == false)
            return 2;
        return 1;
    }
}
