/*
 * Edits one class record. The first GET loads the record named by the id parameter into the form
 * and keeps its c_id in ViewState. On submit, Save validates as the add page does, rebuilds a
 * model from that key and the form, and updates the record with a fresh c_udate.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Train_Common;

public partial class sys_Setting_Class_Class_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without an id, the page writes an error text and ends the response.
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                PS_BLL.N25175_Class_BLL bll = new PS_BLL.N25175_Class_BLL();
                // new Guid throws when id is not a valid Guid string.
                PS_Model.N25175_Class_Model model = bll.GetModel(new Guid(Request["id"]));
                if (model == null)
                {
                    // Response.End stops the request here, so the field assignments below are not
                    // reached when the record is gone.
                    Response.Write("信息已不存在！"); Response.End();
                }
                txt_year.Text = model.c_year.ToString();
                txtClassName.Text = model.c_name;
                // The key is kept in ViewState because the id is read from the request only on the
                // first load, not on the postback.
                this.ViewState["key"] = model.c_id.ToString();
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
        if (txtClassName.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "班级名称最多只能填写50个字符！当前" + txtClassName.Text.Length + "字符");
            return 3;
        }
        int c_year;
        if (!int.TryParse(txt_year.Text.Trim(), out c_year))
        {
            MessageBox.Show(this.Page, "年级只能填写数字！");
            return 3;
        }
        string c_name = PageValidate.InputText(txtClassName.Text, 50);
        DateTime c_udate = DateTime.Now;
        PS_Model.N25175_Class_Model model = new PS_Model.N25175_Class_Model();
        PS_BLL.N25175_Class_BLL bll = new PS_BLL.N25175_Class_BLL();

        // The key comes from the ViewState filled on the first load.
        model.c_id = new Guid(this.ViewState["key"].ToString());
        model.c_year = c_year;
        model.c_name = c_name;
        model.c_udate = c_udate;
        
        // A false result from Update gives state 2.
        if (!bll.Update(model))
            return 2;//保存失败
        else
            return 1;
    }
}
