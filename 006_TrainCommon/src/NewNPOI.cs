/*
 * Writes a DataTable into an in-memory .xls workbook with NPOI and sends it to the browser as a
 * download, ending the current response. Row 0 holds the column names and data rows follow from
 * row 1.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Train_Common
{
    /// <summary>
    /// NPOI 导出 Excel
    /// </summary>
    public static class NewNPOI
    {
        /// <summary>
        /// 将数据表（按其 DefaultView 的排序）导出为 .xls，列名为表头，作为下载发送并结束响应
        /// </summary>
        public static void ExportDataTableToExcel(DataTable dt, string fileName, string sheetName)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(sheetName);
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < dt.Columns.Count; i++)
                header.CreateCell(i).SetCellValue(dt.Columns[i].ColumnName);
            int rowIndex = 1;
            // Iterating DefaultView instead of Rows applies any Sort or RowFilter set on it.
            foreach (DataRowView drv in dt.DefaultView)
            {
                IRow row = sheet.CreateRow(rowIndex++);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    object value = drv[i];
                    ICell cell = row.CreateCell(i);
                    // Only these four types become numeric cells. Everything else, including dates
                    // and float, is written as text, and DBNull becomes an empty string.
                    if (value is int || value is long || value is decimal || value is double)
                        cell.SetCellValue(Convert.ToDouble(value));
                    else
                        cell.SetCellValue(value.ToString());
                }
            }
            MemoryStream ms = new MemoryStream();
            workbook.Write(ms);

            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            // UrlEncode percent-encodes non-ASCII characters in the file name for the header
            // value.
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName));
            response.BinaryWrite(ms.ToArray());
            // Response.End aborts the request with a ThreadAbortException, so no code after the
            // call site runs and no page output is appended to the file.
            response.End();
        }
    }
}
