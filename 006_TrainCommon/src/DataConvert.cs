/*
 * Maps one DataRow onto a new model by matching each column name to a public instance property,
 * ignoring case. Columns with no matching property are skipped, so queries may return extra
 * columns.
 */
using System;
using System.Data;
using System.Reflection;

namespace Train_Common
{
    /// <summary>
    /// 数据行转换为实体
    /// </summary>
    public static class DataConvert
    {
        /// <summary>
        /// 按栏位名给实体属性赋值，NULL 栏位设置对应的 DBNull_ 属性；数据行为 null 时返回 null
        /// </summary>
        public static T ToModel<T>(DataRow dr) where T : class, new()
        {
            if (dr == null)
                return null;
            T model = new T();
            Type type = typeof(T);
            foreach (DataColumn column in dr.Table.Columns)
            {
                PropertyInfo property = type.GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                    continue;
                object value = dr[column];
                // A NULL cell needs a DBNull_ property named after the matched property; without
                // one, GetProperty returns null and the assignment throws. Non-null Guid values
                // are assigned directly because Guid is not IConvertible. Other values go through
                // Convert.ChangeType, for example an int column into a long property.
                if (value == DBNull.Value)
                    type.GetProperty("DBNull_" + property.Name).SetValue(model, true, null);
                else
                    property.SetValue(model, property.PropertyType == typeof(Guid) ? value : Convert.ChangeType(value, property.PropertyType), null);
            }
            return model;
        }
    }
}
