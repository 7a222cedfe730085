/*
 * Edits one course name. The first GET loads the record for the id parameter and keeps its ce_id
 * in ViewState. On submit, Save checks the name length, rebuilds a model from that key and the
 * form, and updates the record with a fresh ce_udate.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Train_Common;

public partial class sys_Setting_Course_Course_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without an id, the page writes an error text and ends the response.
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                PS_BLL.N25175_Course_BLL bll = new PS_BLL.N25175_Course_BLL();
                // new Guid throws when id is not a valid Guid string.
                PS_Model.N25175_Course_Model model = bll.GetModel(new Guid(Request["id"]));
                if (model == null)
                {
                    // Response.End stops the request here, so the assignments below are not
                    // reached for a missing record.
                    Response.Write("信息已不存在！"); Response.End();
                }
                txtce_name.Text = model.ce_name;
                // The key is kept in ViewState because the id is read from the request only on the
                // first load.
                this.ViewState["key"] = model.ce_id.ToString();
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
        if (txtce_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "课程名称最多只能填写50个字符！当前" + txtce_name.Text.Length + "字符");
            return 3;
        }
        string ce_name = PageValidate.InputText(txtce_name.Text, 50);
        DateTime ce_udate = DateTime.Now;
        PS_Model.N25175_Course_Model model = new PS_Model.N25175_Course_Model();
        PS_BLL.N25175_Course_BLL bll = new PS_BLL.N25175_Course_BLL();

        // The key comes from the ViewState filled on the first load; Update returning false gives
        // state 2.
        model.ce_id = new Guid(this.ViewState["key"].ToString());
        model.ce_name = ce_name;
        model.ce_udate = ce_udate;

        if (!bll.Update(model))
            return 2;//保存失败
        else
            return 1;
    }
}
