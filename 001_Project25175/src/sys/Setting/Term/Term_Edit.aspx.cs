/*
 * Edits the school year and name of one term. The first GET must carry "id"; it fills the
 * school-year dropdown, loads the term and shows its values, and keeps the id in ViewState for the
 * postback. A request without "id", or with an id that matches no term, gets a message and the
 * response is ended. On submit, Save checks the name length, updates the term and returns a code:
 * 1 makes the parent window reload, 2 shows a save error, and 3 means the length message was
 * already shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PS_DAL;
using PS_BLL;
using PS_Model;
using Train_Common;

/// <summary>
/// 功能描述：学期管理，填写学年，
/// 创建日期：2013/3/21 13:34:48
/// </summary>
public partial class sys_Setting_Term_Term_Edit : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                //初始化dropdownlist
                N25175_SchoolYear_BLL sybll = new N25175_SchoolYear_BLL();
                DataTable dtsy = sybll.GetOption();
                // The dropdown is filled before its Text is set below, so the stored year can be
                // matched to an existing item.
                StaticOper.FillDwList(dtsy, ddlSchoolYear, true);

                // Save reads the key on postback, when the query string value is no longer used,
                // so the key must be kept in ViewState here.
                ViewState["key"] = Request["id"].ToString() ;
                N25175_Term_BLL bll = new N25175_Term_BLL();
                N25175_Term_Model model = bll.GetModel(new System.Guid(ViewState["key"].ToString()));

                if (model == null)
                {
                    Response.Write("信息已不存在！");
                    // Response.End stops the request, so the model fields below are not read when
                    // no term was found.
                    Response.End();
                }

                //绑定dropdownlist
                this.ddlSchoolYear.Text = model.tr_year.ToString();
                this.txtTerm.Text = model.tr_name;
            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }

        }
    }

    #region 页面控制

    protected void btnSubmit_Click(object sender, System.EventArgs e)
    {
        int resultCode = Save();
        if (resultCode == 1)
        {
            MessageBox.WriterScript(this, "window.parent.reload();");
        }
        else if (resultCode == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    //保存信息
    private int Save()
    {
        // Checked before PageValidate.InputText, which is given the same 50 limit, so an over-long
        // name is reported and not silently shortened.
        if (this.txtTerm.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "学期最多只能填写50个字符！当前" + this.txtTerm.Text.Length + "字符");
            return 3;
        }
        // Throws when the empty "--请选择--" item is selected, as its value is not a Guid.
        Guid year=new Guid(this.ddlSchoolYear.Text);
        string term = PageValidate.InputText(this.txtTerm.Text, 50);
        DateTime tr_udate = DateTime.Now;

        N25175_Term_Model model = new N25175_Term_Model();
        N25175_Term_BLL bll = new N25175_Term_BLL();
        // The update model carries the original key, the chosen year, the name and the current
        // time as tr_udate; tr_cdate and tr_index are not set here.
        model.tr_id = new Guid(ViewState["key"].ToString());
        model.tr_year = year;
        model.tr_name = term;
        model.tr_udate =tr_udate;
        if (!bll.Update(model))
        {
            return 2;
        }
        else
            return 1;
    }

    #endregion
}
