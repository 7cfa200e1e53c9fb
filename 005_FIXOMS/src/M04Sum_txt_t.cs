/*
 * Describes one fixed-width text record as a marshalable layout: 99 char-array fields placed end
 * to end in declaration order, each exactly as wide as its SizeConst. Sequential layout with Pack
 * = 1 keeps that order with no gaps. Under the default ANSI character set each char marshals as
 * one byte, so the record is 1203 bytes: a 21-byte header (4 + 7 + 10), ten 15-wide fields and
 * eighty-six 12-wide fields. Any code that converts a byte buffer to this class, or back, relies
 * on that exact order and width. Inserting, removing or resizing a field shifts every later
 * offset.
 */
using System.DirectoryServices;
using System.Data.SqlClient;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

namespace FIXOMS
{
    #region struct t_Stock

    /// <summary>
    /// Sequential layout fixes field order as declared, and Pack = 1 rules out padding, so each
    /// field starts right after the one before. No CharSet is given, so the default ANSI applies
    /// and Marshal.SizeOf for this type gives 1203, one byte per declared char. Because this is a
    /// class and not a struct, Marshal.PtrToStructure can fill an existing instance as well as
    /// create a new one. Every array field stays null until something assigns it or marshaling
    /// fills it.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal class M04Sum_txt_t
    {
        /// <summary>
        /// Occupies bytes 0 to 3, the start of the record. When an instance is marshaled to
        /// unmanaged memory, each ByValArray field's managed array must have exactly its declared
        /// length, here 4, or marshaling throws.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        internal char[] branch_no;         //分公司 //4  
        /// <summary>
        /// Occupies bytes 4 to 10, directly after the 4-byte branch_no.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 7)]
        internal char[] cust_no;           //客户编号 //7
        /// <summary>
        /// Occupies bytes 11 to 20. This closes the 21-byte header, so the first data field starts
        /// at offset 21.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
        internal char[] rep_id;            //营销员  //10
        /// <summary>
        /// Starts the eight-field cn_ block at offset 21. Share-count fields are 15 wide and amount
        /// fields are 12 wide, and the two widths alternate. This field covers 21 to 35,
        /// cn_buy_ord_amt covers 36 to 47, cn_buy_mth_shr covers 48 to 62, and the block ends at
        /// cn_sel_mth_amt, bytes 117 to 128, 108 bytes in all.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] cn_buy_ord_shr;    //(现金买入成交总额)当日现金类成交买入委托股数 //15 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cn_buy_ord_amt;      //当日现金类成交买入委托金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] cn_buy_mth_shr;     //当月现金类成交买入委托股数 //15
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cn_buy_mth_amt;       //当月现金类成交买入委托金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] cn_sel_ord_shr;          //当日现金类成交卖出委托股数 //15
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cn_sel_ord_amt;          //当日现金类成交卖出委托金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] cn_sel_mth_shr;        //期初至今现金类成交卖出委托股数 //15
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cn_sel_mth_amt;       //期初至今现金类成交卖出委托金额 //12
        /// <summary>
        /// Starts the cr_ block at offset 129. It has eleven fields, all 12 wide, so it covers 129
        /// to 260. Unlike the cn_ block, the qty fields here are the same width as the amt fields.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_buy_ord_qty;        //(融资买入额)当日融资成交买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_buy_ord_amt;         //现金偿还当日融资成交买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_buy_ord_mon;        //卖券还款当日融资成交买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_buy_mth_qty;        //当月融资成交买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_buy_mth_amt;         //现金偿还当月融资成交买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_buy_mth_mon;     //卖券还款当月融资成交买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_sel_ord_qty;           //当日融资成交卖出金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_sel_ord_amt;     //当日融资成交卖出实缴部分 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_sel_mth_qty;        //当月融资成交卖出金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_sel_mth_amt;        //当月融资成交卖出实缴部分 //12

        /// <summary>
        /// The blank line above has no effect on layout. This field follows cr_sel_mth_amt directly
        /// at bytes 249 to 260 and is the last field of the cr_ block.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cr_sel_mth_mon;         //当月融资成交卖出返款部分 //12
        /// <summary>
        /// Starts the db_ block at offset 261. It has eight 12-wide fields, buy then sell and day
        /// then month, covering 261 to 356.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_buy_ord_qty;           //(融券卖出额)当日融券成交借入股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_buy_ord_amt;          //券还股当日融券成交借入股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_buy_mth_qty;          //当月融券成交借入额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_buy_mth_amt;          //券还股当月融券成交借入额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_sel_ord_qty;         //当日融券成交卖出金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_sel_ord_amt;         //券还股当日融券成交卖出实缴部分 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_sel_mth_qty;           //当月融券成交实缴部分 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_sel_mth_amt;           //券还股当月融券成交卖出实缴部分 //12
        /// <summary>
        /// Starts the crdb_ block at offset 357, which mixes 12- and 15-wide fields. Traced: this
        /// field is 357 to 368, crdb_buy_ord_amt 369 to 383, crdb_buy_mth_qty 384 to 395,
        /// crdb_buy_mth_amt 396 to 410, and crdb_buy_avg_amt 411 to 422. The sell side repeats the
        /// pattern from 423, so the block ends at crdb_sel_avg_amt, 477 to 488, 132 bytes in all.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] crdb_buy_ord_qty;           //当日融资融券成交买入股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] crdb_buy_ord_amt;           //当日融资融券成交买入金额  //15
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] crdb_buy_mth_qty;           //当月融资融券成交买入股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] crdb_buy_mth_amt;            //当月融资融券成交买入金额 //15
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] crdb_buy_avg_amt;            //当日融资融券平均成交买入价均价 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] crdb_sel_ord_qty;          //当日融资融券成交卖出股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] crdb_sel_ord_amt;       //当日融资融券成交卖出金额  //15
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] crdb_sel_mth_qty;         //当月融资融券成交卖出股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] crdb_sel_mth_amt;         //当月融资融券成交卖出金额 //15
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] crdb_sel_avg_amt;         //当日融资融券平均成交卖出价均价 //12
        /// <summary>
        /// Starts the ecn_ block at offset 489. Its widths alternate 15 and 12, so the fields cover
        /// 489 to 503, 504 to 515, 516 to 530 and 531 to 542.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] ecn_buy_ord_shr;         //当日开放式基金申购委托股数 //15 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ecn_buy_ord_amt;         //当日开放式基金申购委托金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        internal char[] ecn_buy_mth_shr;       //当月开放式基金申购委托股数 //15
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ecn_buy_mth_amt;      //(开放式基金)当月开放式基金申购委托金额 //12
        /// <summary>
        /// Starts the ecr_ block at offset 543. It has six 12-wide fields, day qty/amt/mon then
        /// month qty/amt/mon, covering 543 to 614.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ecr_buy_ord_qty;             //当日开放式基金现金偿还买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ecr_buy_ord_amt;           //当日开放式基金融资买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ecr_buy_ord_mon;          //(开放式基金追加申购额)当日开放式基金卖券还款买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ecr_buy_mth_qty;          //当月开放式基金现金偿还买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ecr_buy_mth_amt;            //当月开放式基金融资买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ecr_buy_mth_mon;         //当月开放式基金卖券还款买入金额 //12
        /// <summary>
        /// Starts the edb_ block at offset 615. It has five 12-wide fields, four totals and one
        /// average, covering 615 to 674.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] edb_sel_ord_qty;        //当日开放式基金融券卖出股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] edb_sel_ord_amt;        //当日开放式基金融券卖出金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] edb_sel_mth_qty;         //当月开放式基金融券卖出股数 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] edb_sel_mth_amt;      //当月开放式基金融券卖出金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] edb_sel_avg_amt;         //当日开放式基金融券平均成交卖出价均价 //12
        /// <summary>
        /// Starts the ycr_ buy group at offset 675. It has six 12-wide fields covering 675 to 746,
        /// and uses the same qty/amt/mon order as the ecr_ block.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_buy_ord_qty;          //东方现金偿还金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_buy_ord_amt;           //东方融资金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_buy_ord_mon;         //东方卖券还款金额  //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_buy_mth_qty;          //东方当月现金偿还金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_buy_mth_amt;        //东方当月融资金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_buy_mth_mon;          //东方当月卖券还款金额 //12
        /// <summary>
        /// Starts the ncr_ buy group at offset 747. It has six 12-wide fields covering 747 to 818,
        /// with the same field order as the ycr_ buy group just before it.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_buy_ord_qty;             //农商现金偿还金额  //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_buy_ord_amt;           //农商融资金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_buy_ord_mon;            //农商卖券还款金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_buy_mth_qty;     //农商当月现金偿还金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_buy_mth_amt;        //农商当月融资金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_buy_mth_mon;          //农商当月卖券还款金额 //12
        /// <summary>
        /// Starts the ycr_ sell group at offset 819. It has five 12-wide fields covering 819 to
        /// 878, and it has no day-level mon field, only a month-level one.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_sel_ord_qty;     //东方成交当日卖出融资购买金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_sel_ord_amt;          //东方当日卖出现金归还金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_sel_mth_qty;         //东方当月卖出融资购买金额  //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_sel_mth_amt;          //东方当月卖出现金归还金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ycr_sel_mth_mon;          //东方当月卖出卖券还款金额 //12
        /// <summary>
        /// Starts the ncr_ sell group at offset 879. It has five 12-wide fields covering 879 to
        /// 938, with the same order as the ycr_ sell group.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_sel_ord_qty;           //农商成交当日卖出融资购买金额  //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_sel_ord_amt;         //农商当日卖出现金归还金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_sel_mth_qty;       //农商当月卖出融资购买金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_sel_mth_amt;          //农商当月卖出现金归还金额 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ncr_sel_mth_mon;            //农商当月卖出卖券还款金额 //12
        /// <summary>
        /// Starts the ydb_ buy group at offset 939. It has four 12-wide fields covering 939 to 986.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ydb_buy_ord_qty;           //东方成交当日卖出融券买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ydb_buy_ord_amt;        //东方当日卖出券还款金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ydb_buy_mth_qty;          //东方当月卖出融券买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ydb_buy_mth_amt;          //东方当月卖出券还款金额 //12 
        /// <summary>
        /// Starts the ndb_ buy group at offset 987. It has four 12-wide fields covering 987 to
        /// 1034.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_buy_ord_qty;            //农商成交当日卖出融券买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_buy_ord_amt;          //农商当日卖出券还款金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_buy_mth_qty;           //农商当月卖出融券买入金额 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_buy_mth_amt;         //农商当月卖出券还款金额 //12 
        /// <summary>
        /// Starts the ydb_ sell group at offset 1035. It has four 12-wide fields covering 1035 to
        /// 1082.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ydb_sel_ord_qty;         //东方成交当日卖出融券归还金额 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ydb_sel_ord_amt;        //东方当日卖出融券归还金额 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ydb_sel_mth_qty;          //东方当月卖出融券归还金额 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ydb_sel_mth_amt;        //东方当月卖出融券归还金额 //12 
        /// <summary>
        /// Starts the ndb_ sell group at offset 1083. It has four 12-wide fields covering 1083 to
        /// 1130.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_sel_ord_qty;         //农商成交当日卖出融券归还金额 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_sel_ord_amt;        //农商当日卖出融券归还金额 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_sel_mth_qty;          //农商当月卖出融券归还金额 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_sel_mth_amt;          //农商当月卖出融券归还金额 //12         
        /// <summary>
        /// Starts six trailing 12-wide fields at offset 1131. Despite its name, this field is 12
        /// wide, whereas cn_buy_ord_shr at offset 21 is 15 wide, so the two cannot share one
        /// fixed-width buffer or formatting routine.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cn_buy_ord_shr_0;      //现金委托买入委托股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] cn_sel_ord_shr_0;           //现金委托卖出委托股数 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] ndb_buy_ord_avg_amt;    //农商当日卖出融券平均成交买入价 //12
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] db_buy_ord_avg_amt;      //当日融券平均成交买入价 //12 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] crdb_amt;      //孖展金额 //12 
        /// <summary>
        /// The final field, bytes 1191 to 1202, so the record ends at 1203. A field added after it
        /// grows the marshaled size, and any buffer read or written with this layout must grow by
        /// the same amount.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        internal char[] day_trade_amt;      //所有当日借入项平均值 //12 
    }
    #endregion
}
