/*
 * Reads travel plan codes: a year's list ordered by code, one plan by year and code, or the plan
 * an application belongs to.
 */
using DBModel;
using System.Collections.Generic;
using System.Linq;

namespace ShareTable.DAO
{
    public class codTrlPlanCodeDAO : BaseDAO
    {
        public List<codTrlPlanCode> getListByYear(short acmYear)
        {
            return Query("select * from codTrlPlanCode where acmYear = @p0 order by plnTrlPlanCode",
                ToModel<codTrlPlanCode>, acmYear);
        }

        public codTrlPlanCode getData(short acmYear, string plnTrlPlanCode)
        {
            // Null when the plan code is absent for that year.
            return Query("select * from codTrlPlanCode where acmYear = @p0 and plnTrlPlanCode = @p1",
                ToModel<codTrlPlanCode>, acmYear, plnTrlPlanCode).FirstOrDefault();
        }

        /// <summary>
        /// 申請案所屬的出國計畫
        /// </summary>
        public codTrlPlanCode GetDataByPlnTrlAppCode(short acmYear, int plnTrlAppCode)
        {
            // Null when the application is missing or its plan code has no row for that year.
            return Query(@"select p.* from codTrlPlanCode p join actPlanApproval a
                on a.acmYear = p.acmYear and a.plnTrlPlanCode = p.plnTrlPlanCode
                where a.acmYear = @p0 and a.plnTrlAppCode = @p1",
                ToModel<codTrlPlanCode>, acmYear, plnTrlAppCode).FirstOrDefault();
        }
    }
}
