/*
 * Creates a school year from the name field. Save returns 1 on success, which runs a script that
 * reloads the parent window, 2 when Add fails, and 3 when validation has already shown its own
 * message. The click handler reacts only to 1 and 2.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using PS_BLL;
using PS_Model;
using Train_Common;

public partial class sys_Setting_SchoolYear_SchoolYear_Add : System.Web.UI.Page
{
    #region 属性
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
    #region 事件
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int intResult = Save();
        if (intResult == 1)
        {
            MessageBox.WriterScript(this.Page, "window.parent.reload();");
        }
        else if (intResult == 2)
        {
            MessageBox.Show(this.Page, "错误！保存失败");
        }
    }
    #endregion
    #region 方法
    /// <summary>
    /// 保存
    /// </summary>
    /// <returns></returns> 
    private int Save()
    {
        #region 验证
        // The raw length is checked before InputText, so a 51-character name shows the count 51
        // and returns 3 with no save attempt.
        if (this.txty_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "学年最多只能填写50个字符！当前" + this.txty_name.Text.Length + "字符");
            return 3;
        }
        string name = PageValidate.InputText(this.txty_name.Text, 50);
        #endregion
        DateTime y_cdate = DateTime.Now;//当前系统时间
        DateTime y_udate = DateTime.Now;//当前系统时间
        N25175_SchoolYear_Model model = new N25175_SchoolYear_Model();
        N25175_SchoolYear_BLL bll = new N25175_SchoolYear_BLL();
        // Only the id, name and dates are set on the new model.
        model.y_id = Guid.NewGuid();
        model.y_name = name;
        model.y_cdate = y_cdate;
        model.y_udate = y_udate;
        if(!bll.Add(model))
        {
            return 2;
        }
        return 1;
    }
    #endregion
}
