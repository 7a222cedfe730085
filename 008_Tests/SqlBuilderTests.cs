/*
 * Pins the text and parameters that the Train_DBUtility builders produce for list queries. The
 * tests check WHERE clauses with numbered parameters, ORDER BY lists, column aliases and joined
 * FROM clauses.
 */
using System;
using System.Data;
using Train_DBUtility;
using Xunit;

namespace Project25175.Tests
{
    /// <summary>
    /// 列表页所依赖的 SQL 构造规则
    /// </summary>
    public class SqlBuilderTests
    {
        [Fact]
        public void WhereLikeMatchesTextContainingTheValueAndComparesOtherValuesForEquality()
        {
            SqlWhere where = new SqlWhere();
            // An empty builder gives an empty clause and no parameters.
            Assert.Equal(string.Empty, where.ToWhere());
            Assert.Empty(where.ToParameter());

            Guid id = Guid.NewGuid();
            where.Add("c_name", "一班", OperType.Like);
            where.Add("c_year", 2021, OperType.Like);
            where.Add("c_id", id, OperType.Equal, false);
            where.Add("tr_name", "春", OperType.Equal);

            // Parameters are numbered in the order they are added. Like on a non-string value such
            // as 2021 renders as equality.
            Assert.Equal("c_name LIKE @where0 AND c_year = @where1 AND c_id = @where2 AND tr_name = @where3", where.ToWhere());
            var param = where.ToParameter();
            // Only the string compared with Like is wrapped in % signs; the other values pass
            // through as given.
            Assert.Equal(new object[] { "%一班%", 2021, id, "春" }, Array.ConvertAll(param, p => p.Value));
            Assert.Equal(new[] { SqlDbType.NVarChar, SqlDbType.Int, SqlDbType.UniqueIdentifier, SqlDbType.NVarChar }, Array.ConvertAll(param, p => p.SqlDbType));
        }

        [Fact]
        public void OrderColumnAndFromRenderTheirParts()
        {
            SqlOrder order = new SqlOrder();
            order.Add("id", true);
            order.Add("y_index", false);
            // true gives DESC and false gives ASC.
            Assert.Equal("id DESC,y_index ASC", order.ToOrder());

            SqlColumn column = new SqlColumn();
            column.Add("y_id", "id");
            column.Add("y_name");
            // The second argument becomes the AS alias.
            Assert.Equal("y_id AS id,y_name", column.ToColumn());

            SqlFrom from = new SqlFrom("N25175_Term");
            from.InnerJoin("N25175_Term", "N25175_SchoolYear", "tr_year", "y_id");
            Assert.Equal("N25175_Term INNER JOIN N25175_SchoolYear ON N25175_Term.tr_year = N25175_SchoolYear.y_id", from.ToFrom());
        }
    }
}
