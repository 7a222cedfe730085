/*
 * Shows the patrol records for the current day that belong to the logged-in censor, bound to a
 * repeater. The login check runs before any data is read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Train_BLL;
using System.Data;

public partial class phone_PatrolRecord_CurrentDayPatrolRecord : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PS_BLL.N25175_Censor_BLL.NotLoginBack();
        // Data is bound only on the first load, so postbacks keep the repeater's contents from
        // view state.
        if (!IsPostBack)
        {
            PS_BLL.N25175_PatrolRecord_BLL patrolRecordBll = new PS_BLL.N25175_PatrolRecord_BLL();
            DataTable dt = patrolRecordBll.CurrentDayPatrolRecord(DateTime.Now,
                PS_BLL.N25175_Censor_BLL.GetLoginKey());

            rptLesson.DataSource = dt;
            rptLesson.DataBind();

        }
    }
}
