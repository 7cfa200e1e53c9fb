-- BRIVATIX.mdb as SQLite: AccessMDB.Connect runs this when DB/BRIVATIX.mdb is missing or empty.
-- Tables and columns as the code reads and writes them (clsInitial.DataSets.cs, ThreadCallBack.cs,
-- DataSetSum.cs, BRIVATIX7203.cs); the declared types give the DataTable types the code casts to
-- (smallint = Int16, int = Int32, decimal, double, datetime, bit = Boolean, char/varchar = String).

-- Orders: the 32 columns of the INSERT in CreateReportDataSet; key as OrderTable.PrimaryKey.
CREATE TABLE Orders (
    network_id char(8),
    order_no char(10),
    order_date datetime,
    reply_date datetime,
    status varchar(10),
    batch_no smallint,
    acno char(7),
    sales_id char(4),
    comm_type char(1),
    offset char(1),
    condition char(1),
    comm_id char(10),
    comm_id_month char(6),
    excercise_price double,
    cp char(1),
    Sym char(20),
    bs char(1),
    price decimal,
    orig_qty smallint,
    change_qty smallint,
    trade_qty smallint,
    comm_id_month2 char(6),
    excercise_price2 double,
    cp2 char(1),
    Sym2 char(20),
    bs2 char(1),
    price2 decimal,
    orig_qty2 smallint,
    change_qty2 smallint,
    trade_qty2 smallint,
    order_premium int,
    order_im int,
    PRIMARY KEY (acno, order_no)
);

-- Trade: the columns before match_no are copied from the order row (ThreadCallBack.CreateNewTradeRecord);
-- key as TradeTable.PrimaryKey.
CREATE TABLE Trade (
    network_id char(8),
    order_no char(10),
    batch_no smallint,
    acno char(7),
    sales_id char(4),
    comm_type char(1),
    offset char(1),
    condition char(1),
    comm_id char(10),
    comm_id_month char(6),
    excercise_price double,
    cp char(1),
    Sym char(20),
    bs char(1),
    price decimal,
    orig_qty smallint,
    change_qty smallint,
    status varchar(10),
    match_no varchar(20),
    order_date datetime,
    reply_date datetime,
    trade_qty smallint,
    close_qty smallint,
    close_amt double,
    open_amt double,
    premium int,
    tax int,
    fee int,
    PRIMARY KEY (acno, order_no, match_no)
);

-- Order_Type: the presets of BRIVATIX7203; ind is left empty on insert, so it numbers itself.
CREATE TABLE Order_Type (
    bs_type char(1),
    order_comno varchar(20),
    order_qty int,
    order_price varchar(20),
    ind integer PRIMARY KEY
);
