-- 選單權限、出國計畫代碼、出國計畫申請及報告
create table sysMenuBase (
    menuID varchar(50) not null,
    usrSysNo smallint not null,
    mod varchar(10),
    primary key (menuID, usrSysNo)
);

create table codTrlPlanCode (
    acmYear smallint not null,
    plnTrlPlanCode varchar(20) not null,
    plnTrlPlanName varchar(200),
    plnTrlKind varchar(6),
    plnTrlUsrNo smallint,
    primary key (acmYear, plnTrlPlanCode)
);

create table actPlanApproval (
    acmYear smallint not null,
    plnTrlAppCode int not null,
    plnTrlPlanCode varchar(20),
    plnTrlAppName varchar(200),
    appTrlCountry varchar(100),
    appTrlCity varchar(100),
    appTrlSDate date,
    appTrlEDate date,
    appTrlContent varchar(2000),
    ptdTrlRPTDate date,
    ptdTrlCause varchar(2000),
    ptdTrlRecomItem smallint,
    ptdTrlAdoptionItem smallint,
    ptdTrlNoAdoptionItem smallint,
    ptdTrlDiscussItem smallint,
    ptdOverdueCause varchar(2000),
    ptdTrlMemo varchar(2000),
    codCodeVer smallint not null,
    codModifyUser varchar(50),
    codModifyDTime timestamp,
    primary key (acmYear, plnTrlAppCode)
);
