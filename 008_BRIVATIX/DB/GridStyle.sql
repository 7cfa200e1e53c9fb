-- GridStyle.mdb as SQLite: TAccessMdb.OpenMdbFile runs this when DB/GridStyle.mdb is missing or empty.
-- Tables and columns as the code reads and writes them (LoadPersonalSettingFromMDB.cs,
-- MDBPersonalSetting.cs, BRIVATIX7103.cs, MainFrm.LastFormsAndPush.cs, TChangeStyleForm.cs).

-- The statement LoadPersonalSettingFromMDB runs when the table is missing.
create table tblPersonSetting (SettingKey varchar(32) not null, SettingValue varchar(64), primary key(SettingKey));

-- MainFrm.LastFormsAndPush.cs AddNewLastShowFormRecord / CreateLastFormShowDateTable (FormName as widened by SaveFormShow's retry).
CREATE TABLE tblLastFormShow (
    FormName varchar(255) NOT NULL,
    LeftPos int,
    TopPos int,
    WSize int,
    HSize int,
    WindowsState int,
    IsShow bit,
    PRIMARY KEY (FormName)
);

-- TChangeStyleForm: columns in the order its Rows.Add(new object[] {...}) takes them.
CREATE TABLE tblColumnSetting (
    Form_Grid varchar(255) NOT NULL,
    ColName varchar(64) NOT NULL,
    ColCaption varchar(255),
    ColIndex int,
    Visible bit,
    PRIMARY KEY (Form_Grid, ColName)
);

-- TChangeStyleForm: colours as Win32 integers.
CREATE TABLE tblColorSetting (
    TypeName varchar(32) NOT NULL,
    BackColor int,
    ForeColor int,
    PRIMARY KEY (TypeName)
);
