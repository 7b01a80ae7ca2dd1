/*
 * Gives the next sequence number within a year, which the database computes as the stored maximum
 * plus one.
 */
using ShareTable.DAO;
using System;

namespace ShareFunc
{
    public static class MellavelFunc
    {
        /// <summary>
        /// 該年度的下一個編號：已存最大值加一，該年度無資料時為 1。
        /// 表格、欄位名稱與 strWhere 來自程式，年度以參數傳入。
        /// </summary>
        public static int GetSystemNo(string table, string yearColumn, object yearValue, string noColumn, string strWhere)
        {
            // Example: stored numbers 1 to 7 give 8. strWhere is appended with "and".
            using (var dao = new BaseDAO())
                return Convert.ToInt32(dao.Scalar("select coalesce(max(" + noColumn + "), 0) + 1 from " + table +
                    " where " + yearColumn + " = @p0" + (strWhere == null ? "" : " and " + strWhere), yearValue));
        }
    }
}
