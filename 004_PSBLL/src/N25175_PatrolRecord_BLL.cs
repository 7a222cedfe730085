/*
 * Business layer for patrol records. Every method forwards to N25175_PatrolRecord_DAL, and
 * single-row calls run outside any transaction. A record's key is also a lesson's key, and
 * N25175_Lesson_BLL.Delete removes both together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PS_DAL;
using PS_Model;
using Train_Common;

namespace PS_BLL
{
    /// <summary>
    /// 巡查报告业务逻辑
    /// </summary>
    public class N25175_PatrolRecord_BLL
    {
        private readonly N25175_PatrolRecord_DAL dal = new N25175_PatrolRecord_DAL();

        /// <summary>
        /// 新增
        /// </summary>
        public bool Add(N25175_PatrolRecord_Model model)
        {
            return dal.Add(model, null);
        }

        /// <summary>
        /// 更新已赋值的栏位
        /// </summary>
        public bool Update(N25175_PatrolRecord_Model model)
        {
            return dal.Update(model, null);
        }

        /// <summary>
        /// 取实体，不存在时返回 null
        /// </summary>
        public N25175_PatrolRecord_Model GetModel(Guid key)
        {
            return DataConvert.ToModel<N25175_PatrolRecord_Model>(dal.GetModelData(key, null));
        }

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(Guid key)
        {
            // Deletes only the record; the lesson with the same key stays in place.
            return dal.Delete("pr_id=@pr_id", null, dal.pr_idParam(key));
        }

        /// <summary>
        /// 巡查员当天提交的巡查报告
        /// </summary>
        public DataTable CurrentDayPatrolRecord(DateTime date, Guid censor)
        {
            return dal.CurrentDayPatrolRecord(date, censor);
        }

        /// <summary>
        /// 上课记录，取第 start 至 end 行
        /// </summary>
        public DataTable PageingTeacherPatrolRecord(int start, int end, Guid term, Guid censor, DateTime startTime, DateTime endTime, ref int total)
        {
            // The incoming value of total is ignored, because it is passed on as out. start and
            // end are row positions, not page numbers.
            return dal.PageingTeacherPatrolRecord(start, end, term, censor, startTime, endTime, out total);
        }
    }
}
