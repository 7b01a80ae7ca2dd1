/*
 * Reads a user's permission string for a menu; "as string" turns both a missing row and a NULL
 * column into null.
 */
namespace ShareTable.DAO
{
    public class sysMenuBaseDAO : BaseDAO
    {
        /// <summary>
        /// 使用者於選單的權限，無權限時為 null
        /// </summary>
        public string checkMenu(string menuID, short userSysNo)
        {
            return Scalar("select mod from sysMenuBase where menuID = @p0 and usrSysNo = @p1", menuID, userSysNo) as string;
        }
    }
}
