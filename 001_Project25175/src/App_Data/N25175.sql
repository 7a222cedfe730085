-- 巡课系统数据库结构 (SQL Server)
CREATE TABLE N25175_SystemAdmin (
    sa_id uniqueidentifier NOT NULL PRIMARY KEY,
    sa_index int IDENTITY(1,1) NOT NULL,
    sa_user nvarchar(255) NOT NULL,
    sa_pass nvarchar(255) NOT NULL,
    sa_name nvarchar(255) NULL,
    sa_note nvarchar(255) NULL,
    sa_question nvarchar(100) NULL,
    sa_answer nvarchar(100) NULL,
    sa_phone nvarchar(50) NULL,
    sa_cdate datetime NULL,
    sa_udate datetime NULL
);
GO
CREATE TABLE N25175_Censor (
    cr_id uniqueidentifier NOT NULL PRIMARY KEY,
    cr_index int IDENTITY(1,1) NOT NULL,
    cr_name nvarchar(10) NULL,
    cr_phone nvarchar(50) NULL,
    cr_user nvarchar(255) NOT NULL,
    cr_pass nvarchar(255) NOT NULL,
    cr_note nvarchar(255) NULL,
    cr_cancel bit NOT NULL DEFAULT 0,
    cr_cdate datetime NULL,
    cr_udate datetime NULL
);
GO
CREATE TABLE N25175_Class (
    c_id uniqueidentifier NOT NULL PRIMARY KEY,
    c_index int IDENTITY(1,1) NOT NULL,
    c_year int NULL,
    c_name nvarchar(50) NOT NULL,
    c_cdate datetime NULL,
    c_udate datetime NULL
);
GO
CREATE TABLE N25175_Course (
    ce_id uniqueidentifier NOT NULL PRIMARY KEY,
    ce_index int IDENTITY(1,1) NOT NULL,
    ce_name nvarchar(50) NOT NULL,
    ce_cdate datetime NULL,
    ce_udate datetime NULL
);
GO
CREATE TABLE N25175_SchoolYear (
    y_id uniqueidentifier NOT NULL PRIMARY KEY,
    y_index int IDENTITY(1,1) NOT NULL,
    y_name nvarchar(50) NOT NULL,
    y_cdate datetime NULL,
    y_udate datetime NULL
);
GO
CREATE TABLE N25175_Teacher (
    t_id uniqueidentifier NOT NULL PRIMARY KEY,
    t_index int IDENTITY(1,1) NOT NULL,
    t_name nvarchar(50) NOT NULL,
    t_phone nvarchar(50) NULL,
    t_idNumber nvarchar(50) NULL,
    t_note nvarchar(255) NULL,
    t_cdate datetime NULL,
    t_udate datetime NULL
);
GO
CREATE TABLE N25175_Term (
    tr_id uniqueidentifier NOT NULL PRIMARY KEY,
    tr_index int IDENTITY(1,1) NOT NULL,
    tr_year uniqueidentifier NOT NULL REFERENCES N25175_SchoolYear (y_id),
    tr_name nvarchar(50) NOT NULL,
    tr_cdate datetime NULL,
    tr_udate datetime NULL
);
GO
CREATE TABLE N25175_Lesson (
    l_id uniqueidentifier NOT NULL PRIMARY KEY,
    l_index int IDENTITY(1,1) NOT NULL,
    l_term uniqueidentifier NOT NULL REFERENCES N25175_Term (tr_id),
    l_class uniqueidentifier NOT NULL REFERENCES N25175_Class (c_id),
    l_teacher uniqueidentifier NULL REFERENCES N25175_Teacher (t_id),
    l_timeSlot nvarchar(50) NOT NULL,
    l_section int NOT NULL,
    l_course uniqueidentifier NOT NULL REFERENCES N25175_Course (ce_id),
    l_classroom nvarchar(50) NULL,
    l_sectionDate date NOT NULL,
    l_cdate datetime NULL,
    l_udate datetime NULL
);
GO
CREATE TABLE N25175_PatrolRecord (
    pr_id uniqueidentifier NOT NULL PRIMARY KEY REFERENCES N25175_Lesson (l_id),
    pr_index int IDENTITY(1,1) NOT NULL,
    pr_censor uniqueidentifier NOT NULL REFERENCES N25175_Censor (cr_id),
    pr_tState int NOT NULL,
    pr_truancyCauses int NOT NULL,
    pr_tNote nvarchar(255) NULL,
    pr_attendance int NOT NULL,
    pr_sState bit NOT NULL,
    pr_cnsh bit NOT NULL,
    pr_qt bit NOT NULL,
    pr_qtnote nvarchar(255) NULL,
    pr_wsj bit NOT NULL,
    pr_sj bit NOT NULL,
    pr_cdx bit NOT NULL,
    pr_prDate date NULL,
    pr_cdate datetime NULL,
    pr_udate datetime NULL
);
GO
