/*
 * Serves the report list and report edits for applications. getList filters and pages one year's
 * applications with a derived report status. Add, Del and Modify only queue commands on this
 * instance's connection, and Save runs them in queued order before the DAO is disposed.
 */
using DBModel;
using Npgsql;
using ShareTable.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShareTable.DAO
{
    /// <summary>
    /// 出國報告：Add、Del、Modify 於 Save() 時才寫入
    /// </summary>
    public class actPlanAppRPTItemDAO : BaseDAO
    {
        private static readonly string[] reportColumns = { "appTrlContent", "ptdTrlRPTDate", "ptdTrlCause",
            "ptdTrlRecomItem", "ptdTrlAdoptionItem", "ptdTrlNoAdoptionItem", "ptdTrlDiscussItem", "ptdOverdueCause",
            "ptdTrlMemo", "codCodeVer", "codModifyUser", "codModifyDTime" };

        private const string keyWhere = " where acmYear = @p0 and plnTrlAppCode = @p1";

        /// <summary>
        /// If a command fails, the earlier ones stay executed and the list is not cleared.
        /// </summary>
        private readonly List<NpgsqlCommand> pending = new List<NpgsqlCommand>();

        /// <summary>
        /// 當年度申請案與報告狀態，Mod 為 U（承辦人）時只列其承辦計畫的申請案
        /// </summary>
        public IEnumerable<actPlanAppRPTItemModel> getList(short year, Dictionary<string, string> search,
            int pageIndex, int pageSize, out int recordCount)
        {
            // A missing or null key gives an empty string, which switches that filter off.
            string v(string key) => search.TryGetValue(key, out string s) && s != null ? s.Trim() : "";

            // Each filter is skipped when its value is empty, and the name filter matches any part
            // of the name. When mod is U, only plans whose plnTrlUsrNo equals default_usrNo
            // remain. The left join keeps applications whose plan has no row.
            string from = @" from (select a.*, p.plnTrlKind, p.plnTrlUsrNo,
                    case when a.ptdTrlRPTDate is not null or coalesce(a.ptdTrlCause, '') <> '' then '已填寫' else '未填寫' end as trlAppRPTStatus
                from actPlanApproval a left join codTrlPlanCode p on p.acmYear = a.acmYear and p.plnTrlPlanCode = a.plnTrlPlanCode) t
                where t.acmYear = @p0 and (@p1 = '' or t.plnTrlAppCode::text = @p1)
                and coalesce(t.plnTrlAppName, '') like '%' || @p2 || '%'
                and (@p3 = '' or t.plnTrlKind = @p3) and (@p4 = '' or t.trlAppRPTStatus = @p4)
                and (@p5 <> 'U' or t.plnTrlUsrNo::text = @p6)";
            var values = new List<object> { year, v("plnTrlAppCode"), v("plnTrlAppName"), v("plnTrlKind"),
                v("trlAppRPTStatus"), v("mod"), v("default_usrNo") };

            // Counted before the paging values are added, so recordCount covers all matches.
            recordCount = Convert.ToInt32(Scalar("select count(*)" + from, values.ToArray()));

            values.Add(pageSize);
            // Pages are zero-based: page 1 of size 3 skips 3 rows. Of the matches 2, 3, 4, 6 and
            // 7, this leaves 6 and 7.
            values.Add(pageIndex * pageSize);
            return Query("select *" + from + " order by t.plnTrlAppCode limit @p7 offset @p8", r =>
            {
                // The same row is mapped twice: plnTrlKind and trlAppRPTStatus go here, and the
                // table columns go into the nested model.
                var model = ToModel<actPlanAppRPTItemModel>(r);
                model.actPlanApprovalModel_B = ToModel<actPlanApproval>(r);
                return model;
            }, values.ToArray());
        }

        public void Add(actPlanApproval pl)
        {
            var props = typeof(actPlanApproval).GetProperties();
            // Column names and values come from the same props array, so they stay paired.
            pending.Add(Command("insert into actPlanApproval (" + string.Join(", ", props.Select(p => p.Name)) +
                ") values (" + string.Join(", ", props.Select((p, i) => "@p" + i)) + ")",
                props.Select(p => p.GetValue(pl)).ToArray()));
        }

        public void Del(actPlanApproval pl)
        {
            pending.Add(Command("delete from actPlanApproval" + keyWhere, pl.acmYear, pl.plnTrlAppCode));
        }

        /// <summary>
        /// 寫回報告欄位；無此主鍵的資料時回傳 false
        /// </summary>
        public bool Modify(actPlanApproval pl)
        {
            // Checked at once rather than queued, so a row from an unsaved Add is not found.
            if (Convert.ToInt32(Scalar("select count(*) from actPlanApproval" + keyWhere, pl.acmYear, pl.plnTrlAppCode)) == 0)
                return false;

            var values = new List<object> { pl.acmYear, pl.plnTrlAppCode };
            values.AddRange(reportColumns.Select(c => typeof(actPlanApproval).GetProperty(c).GetValue(pl)));
            // Example: appTrlContent = @p2 through codModifyDTime = @p13.
            pending.Add(Command("update actPlanApproval set " +
                string.Join(", ", reportColumns.Select((c, i) => c + " = @p" + (i + 2))) + keyWhere, values.ToArray()));
            return true;
        }

        public void Save()
        {
            foreach (var cmd in pending)
                cmd.ExecuteNonQuery();
            pending.Clear();
        }
    }
}
