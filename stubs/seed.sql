-- Stand-in data: what the portal's other units would hold (menu rights, plan codes, applications),
-- for the current ROC year. Users: 1 has Mod A, 2 is a handler (Mod U) of plan P02, 3 has no rights.
create temp table y as select (extract(year from current_date)::int - 1911)::smallint as acmYear;

insert into sysMenuBase (menuID, usrSysNo, mod) values ('PlanRPT', 1, 'A'), ('PlanRPT', 2, 'U');

insert into codTrlPlanCode (acmYear, plnTrlPlanCode, plnTrlPlanName, plnTrlKind, plnTrlUsrNo)
select acmYear, code, name, kind, usr from y, (values
    ('P01', '兩岸學術交流', '029201', 1),
    ('P02', '海外研討會', '029301', 2),
    ('P03', '國外短期研習', '020102', 1)) v(code, name, kind, usr);

insert into actPlanApproval (acmYear, plnTrlAppCode, plnTrlPlanCode, plnTrlAppName, appTrlCountry, appTrlCity,
    appTrlSDate, appTrlEDate, ptdTrlRPTDate, ptdTrlCause, ptdTrlRecomItem, ptdTrlAdoptionItem, ptdTrlDiscussItem, codCodeVer)
select acmYear, code, plan, name, country, city, sdate::date, edate::date, rpt::date, cause, recom, adopt, discuss, acmYear from y, (values
    (1, 'P01', '上海學術交流', '中國大陸', '上海', '2026-03-01', '2026-03-05', '2026-03-20', null, 3, 2, 1),
    (2, 'P02', '東京研討會', '日本', '東京', '2026-04-10', '2026-04-15', null, null, null, null, null),
    (3, 'P02', '首爾研討會', '韓國', '首爾', '2026-05-01', '2026-05-04', null, '計畫取消', null, null, null),
    (4, 'P03', '柏林研習', '德國', '柏林', '2026-06-01', '2026-06-20', null, null, null, null, null),
    (5, 'P01', '北京交流', '中國大陸', '北京', '2026-07-01', '2026-07-03', null, null, null, null, null),
    (6, 'P03', '巴黎研習', '法國', '巴黎', '2026-08-01', '2026-08-10', null, null, null, null, null),
    (7, 'P02', '大阪研討會', '日本', '大阪', '2026-09-01', '2026-09-05', null, null, null, null, null)
) v(code, plan, name, country, city, sdate, edate, rpt, cause, recom, adopt, discuss);
