/*
 * Business layer for the school year table. It forwards CRUD, paging and option calls to
 * N25175_SchoolYear_DAL without a transaction. Batch delete goes through BLLHelper.Delete, which
 * counts only keys that parse and delete without a SqlException.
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
    /// 学年业务逻辑
    /// </summary>
    public class N25175_SchoolYear_BLL
    {
        private readonly N25175_SchoolYear_DAL dal = new N25175_SchoolYear_DAL();

        /// <summary>
        /// 新增
        /// </summary>
        public bool Add(N25175_SchoolYear_Model model)
        {
            return dal.Add(model, null);
        }

        /// <summary>
        /// 更新已赋值的栏位
        /// </summary>
        public bool Update(N25175_SchoolYear_Model model)
        {
            return dal.Update(model, null);
        }

        /// <summary>
        /// 取实体，不存在时返回 null
        /// </summary>
        public N25175_SchoolYear_Model GetModel(Guid key)
        {
            return DataConvert.ToModel<N25175_SchoolYear_Model>(dal.GetModelData(key, null));
        }

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(Guid key)
        {
            // Matches on y_id only; the key is sent as a parameter that the DAL builds.
            return dal.Delete("y_id=@y_id", null, dal.y_idParam(key));
        }

        /// <summary>
        /// 批量删除，返回删除的数量
        /// </summary>
        public int Delete(string[] ids)
        {
            return BLLHelper.Delete(ids, Delete);
        }

        /// <summary>
        /// 分页，取第 start 至 end 行
        /// </summary>
        public DataTable Pageing(string column, string from, string where, string order, SqlParameter[] param, int start, int end, ref int count)
        {
            // start and end are row positions, and the DAL overwrites count as an out argument.
            return dal.Pageing(column, from, where, order, param, start, end, out count);
        }

        /// <summary>
        /// 下拉选项
        /// </summary>
        public DataTable GetOption()
        {
            return dal.GetOption();
        }
    }
}
