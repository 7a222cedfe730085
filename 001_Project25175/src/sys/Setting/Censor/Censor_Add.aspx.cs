/*
 * Creates a censor record from the add form. btnSubmit_Click calls Save and acts on its code: 1
 * writes the script window.parent.reload(), 2 shows a save error, and 3 means a length message was
 * already shown. Save checks raw lengths first, then passes each field through
 * PageValidate.InputText. It then stamps a new Guid and the current time, stores the password only
 * through N25175_Censor_BLL.EncryptPass and hands the model to Add.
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

public partial class sys_Setting_Censor_Censor_Add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        { }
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

        // Checks run in order on the untrimmed text and stop at the first field over its limit: an
        // 11-character name returns 3 before the phone is looked at.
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
        // These are two separate DateTime.Now reads, so cdate and udate can differ by the time
        // that passes between them.
        DateTime cr_cdate = DateTime.Now;
        DateTime cr_udate = DateTime.Now;

        //创建Model
        N25175_Censor_Model model = new N25175_Censor_Model();
        N25175_Censor_BLL bll = new N25175_Censor_BLL();
        model.cr_id = Guid.NewGuid();

        model.cr_udate = cr_udate;
        model.cr_name = cr_name;
        model.cr_phone = cr_phone;
        model.cr_user = cr_user;
        model.cr_pass = N25175_Censor_BLL.EncryptPass(cr_pass);
        model.cr_note = cr_note;
        model.cr_cancel = cr_cancel;
        model.cr_cdate = cr_cdate;

        //调用创建方法
        if (bll.Add(model) == false)
            return 2;
        return 1;
    }
}
