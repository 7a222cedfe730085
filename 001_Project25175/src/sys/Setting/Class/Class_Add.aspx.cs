/*
 * Handles the add-class form: on submit, Save checks the name length and the year, builds a model
 * with a new Guid and the current time, and inserts it through the business layer. The result code
 * decides whether the parent window is reloaded or an error is shown.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Train_DBUtility;
using Train_Common;

public partial class sys_Setting_Class_Class_Add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Save returns 1 when saved, 2 when the insert failed and 3 when input was rejected; for
        // 3, Save has already shown its own message.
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
        if (txtClassName.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "班级名称最多只能填写50个字符！当前" + txtClassName.Text.Length + "字符");
            return 3;
        }
        int c_year;
        // The year is trimmed and must then parse as an int, so " 12a" is rejected.
        if (!int.TryParse(txt_year.Text.Trim(), out c_year))
        {
            MessageBox.Show(this.Page, "年级只能填写数字！");
            return 3;
        }
        string c_name = PageValidate.InputText(txtClassName.Text, 50);
        DateTime c_cdate = DateTime.Now;
        DateTime c_udate = DateTime.Now;

        PS_Model.N25175_Class_Model model = new PS_Model.N25175_Class_Model();
        PS_BLL.N25175_Class_BLL bll = new PS_BLL.N25175_Class_BLL();

        // A new Guid is made here, and both dates are the time of the insert.
        model.c_id = Guid.NewGuid();
        model.c_year = c_year;
        model.c_name = c_name;
        model.c_cdate = c_cdate;
        model.c_udate = c_udate;

        if (!bll.Add(model))
            return 2;//保存失败
        else
            return 1;
    }
}
