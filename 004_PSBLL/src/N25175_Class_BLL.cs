/*
 * Business layer for the class table. Single-row calls forward to N25175_Class_DAL outside any
 * transaction. Batch delete goes through BLLHelper.Delete, and AddList inserts a list within one
 * transaction. GetMaping turns the DAL's name lookup into a dictionary, so callers can resolve
 * names to keys.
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
    /// 班级业务逻辑
    /// </summary>
    public class N25175_Class_BLL
    {
        private readonly N25175_Class_DAL dal = new N25175_Class_DAL();

        /// <summary>
        /// 新增
        /// </summary>
        public bool Add(N25175_Class_Model model)
        {
            return dal.Add(model, null);
        }

        /// <summary>
        /// 更新已赋值的栏位
        /// </summary>
        public bool Update(N25175_Class_Model model)
        {
            return dal.Update(model, null);
        }

        /// <summary>
        /// 取实体，不存在时返回 null
        /// </summary>
        public N25175_Class_Model GetModel(Guid key)
        {
            return DataConvert.ToModel<N25175_Class_Model>(dal.GetModelData(key, null));
        }

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(Guid key)
        {
            return dal.Delete("c_id=@c_id", null, dal.c_idParam(key));
        }

        /// <summary>
        /// 批量删除，返回删除的数量
        /// </summary>
        public int Delete(string[] ids)
        {
            // Binds to Delete(Guid); ids that don't parse and deletes that raise a SqlException
            // are not counted.
            return BLLHelper.Delete(ids, Delete);
        }

        /// <summary>
        /// 分页，取第 start 至 end 行
        /// </summary>
        public DataTable Pageing(string column, string from, string where, string order, SqlParameter[] param, int start, int end, ref int count)
        {
            return dal.Pageing(column, from, where, order, param, start, end, out count);
        }

        /// <summary>
        /// 下拉选项
        /// </summary>
        public DataTable GetOption()
        {
            return dal.GetOption();
        }

        /// <summary>
        /// 已存在的名称与编号
        /// </summary>
        public Dictionary<string, Guid> GetMaping(List<string> names)
        {
            Dictionary<string, Guid> maping = new Dictionary<string, Guid>();
            DataTable dt = dal.GetMapingData(names);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                    maping[(string)dr[1]] = (Guid)dr[0];
            }
            return maping;
        }

        /// <summary>
        /// 在一个事务中新增，全部成功返回 true
        /// </summary>
        public bool AddList(List<N25175_Class_Model> list)
        {
            return BLLHelper.TryTransaction(tran =>
            {
                // Only a SqlException makes the result false and rolls back every row; the bool
                // returned by each dal.Add is not checked.
                foreach (N25175_Class_Model model in list)
                    dal.Add(model, tran);
            });
        }
    }
}
