/*
 * Loads one application by year and number, or null when no such row exists.
 */
using DBModel;
using System.Linq;

namespace ShareTable.DAO
{
    public class actPlanApprovalDAO : BaseDAO
    {
        public actPlanApproval getData(short acmYear, int plnTrlAppCode)
        {
            return Query("select * from actPlanApproval where acmYear = @p0 and plnTrlAppCode = @p1",
                ToModel<actPlanApproval>, acmYear, plnTrlAppCode).FirstOrDefault();
        }
    }
}
