/*
 * Adds a new term from a school-year drop-down and a term-name text box. On the first load the
 * drop-down is filled with the school-year options. On submit, Save builds a model with a fresh
 * Guid and the current time as both dates, then hands it to the BLL. Save returns 1 on success, 2
 * when the insert fails, and 3 when the name is too long. The click handler reloads the parent
 * window on 1 and shows an error on 2.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PS_BLL;
using PS_Model;
using Train_Common;

/// <summary>
/// 功能描述：学期管理，填写学年，
/// 创建日期：2013/3/21 13:34:48
/// </summary>
public partial class sys_Setting_Term_Term_Add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            N25175_SchoolYear_BLL bll = new N25175_SchoolYear_BLL();
            DataTable dt = bll.GetOption();
            StaticOper.FillDwList(dt, ddlSchoolYear, true);
        }
    }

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
        if (this.txtTerm.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "学期最多只能填写50个字符！当前"+this.txtTerm.Text.Length+"字符");
            // Code 3 needs no further handling because the message has already been shown.
            return 3;
        }
        // A selected value that is not a Guid string throws here, and nothing on this page catches
        // it.
        Guid year = new Guid(this.ddlSchoolYear.Text);
        string term = PageValidate.InputText(this.txtTerm.Text, 50);
        DateTime tr_cdate = DateTime.Now;
        DateTime tr_udate = DateTime.Now;


        N25175_Term_Model model = new N25175_Term_Model();
        N25175_Term_BLL bll = new N25175_Term_BLL();
        model.tr_id = Guid.NewGuid();
        model.tr_year = year;
        model.tr_name = term;
        model.tr_cdate = tr_cdate;
        model.tr_udate = tr_udate;
        if (!bll.Add(model))
        {
            return 2;
        }
        else
            return 1;
    }
}
