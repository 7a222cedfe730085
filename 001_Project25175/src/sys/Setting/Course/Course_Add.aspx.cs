/*
 * Handles the add-course form: on submit, Save checks the name length, builds a model with a new
 * Guid and the current time as both dates, and inserts it. Result 1 reloads the parent window, and
 * 2 shows an error.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Train_DBUtility;
using Train_Common;

public partial class sys_Setting_Course_Course_Add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Save returns 1 when saved, 2 when the insert failed and 3 when the name was too long;
        // for 3, Save has already shown a message.
        int state = Save();
        if (state == 1)
            MessageBox.WriterScript(this, "window.parent.reload();");
        else if (state == 2)
            MessageBox.Show(this, "错误！保存失败");
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <returns></returns>
    private int Save()
    {
        // The length is checked on the raw text, before InputText processes it.
        if (txtce_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "课程名称最多只能填写50个字符！当前" + txtce_name.Text.Length + "字符");
            return 3;
        }
        string ce_name = PageValidate.InputText(txtce_name.Text, 50);
        DateTime ce_cdate = DateTime.Now;
        DateTime ce_udate = DateTime.Now;

        PS_Model.N25175_Course_Model model = new PS_Model.N25175_Course_Model();
        PS_BLL.N25175_Course_BLL bll = new PS_BLL.N25175_Course_BLL();

        model.ce_id = Guid.NewGuid();
        model.ce_name = ce_name;
        model.ce_cdate = ce_cdate;
        model.ce_udate = ce_udate;

        if (!bll.Add(model))
            return 2;//保存失败
        else
            return 1;
    }
}
