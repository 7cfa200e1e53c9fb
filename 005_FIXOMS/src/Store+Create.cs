/*
 * Builds the DataTable schemas that the order system keeps in Global fields: code-to-description
 * lookup tables, column-style tables, system and report tables, and the order, reject and
 * execution-report tables. CreateDt_ALL runs five groups in a fixed sequence: static, style,
 * system, orders and positions. Each group either assigns new tables to Global fields or adds
 * columns to tables those fields already hold. Some order tables are first loaded through
 * PersistenceHelper.binLoad_Dt and get their schema rebuilt only when the loaded table has no
 * rows. The lookup builders, CreateOrderDT_Orig and CreateOrderDT_Resp catch and log their own
 * exceptions; the other builders have no handler, so a throw from them ends CreateDt_ALL before
 * its later groups run.
 */
using System;
using System.Data;
using FIXOMS.util;

namespace FIXOMS
{
    public static partial class Store
    {
        #region CreateDT_ALL

        /// <summary>
        /// Runs the groups one after another with no exception handling. Any exception that escapes
        /// a group therefore skips every group after it, so a failure in the orders group leaves
        /// the position tables uncreated.
        /// </summary>
        public static void CreateDt_ALL()
        {
            // The static lookup tables are rebuilt on every call and never loaded through
            // PersistenceHelper. Their rows come from Mapping lookups or from fixed values.
            CreateDt_ALLStatic();
            // The style tables are loaded through PersistenceHelper and then given any style
            // columns they lack, so saved style rows are kept.
            CreateDt_ALLStyle();

            CreateDt_ALLSystem();

            // The pre-market, ER and ER sum tables may come back from persisted files with rows.
            // The other order tables are built only from their schema methods.
            CreateDt_ALLOrders();

            CreateDt_ALLPos();
        }

        /// <summary>
        /// Each call replaces its own Global field with a new Code/Desc1 table and fills it. The
        /// calls share no table, so their order here does not change the result.
        /// </summary>
        public static void CreateDt_ALLStatic()
        {
            CreateRejectMsgTypeDT();
            CreateRoleDT();
            CreateAcctStatusDT();
            CreateSideDT();
            CreateSourceDT();
            CreateOrdTypeDT();
            CreateOrdStatusDT();
            CreateLockStatusDT();

            // This table gets fixed rows instead of Mapping lookups.
            CreateOrderPreMsgSettingDT();
        }

        /// <summary>
        /// None of these style methods catches exceptions. A saved table whose rows break the Name
        /// key therefore stops this group and the rest of CreateDt_ALL.
        /// </summary>
        public static void CreateDt_ALLStyle()
        {
            CreateRejectMsgStyleDT();
            CreateOrderPreStyleDT();
            CreateOrderManualStyleDT();
            CreatePosStyleDT();
            CreatePosShortStyleDT();
        }

        /// <summary>
        /// Builds the reject message, OptCompID setting and check-level tables from scratch. The
        /// *_Act and *_Col helpers further down are not called here; they add columns to a table
        /// their caller passes in.
        /// </summary>
        public static void CreateDt_ALLSystem()
        {
            CreateRejectMsgDT();

            CreateOptCompIDSettingDT();
            CreateRptCheckLevelDT();

        }

        public static void CreateDt_ALLOrders()
        {
            // Built new on every run and never loaded, unlike the pre-market table below.
            CreateOrderPRjSumDT();

            // Order Pre (盤前委託)
            Global.DtOrderPre = PersistenceHelper.binLoad_Dt(Global.P92_DtOrderPre);
            // A loaded table with zero rows counts as absent. A table that comes back with rows
            // keeps the columns it was saved with, and CreateOrderPreDT does not run. Changes to
            // that method's schema therefore show up only on runs where the saved table was empty.
            if (Global.DtOrderPre.Rows.Count <= 0)
            {
                // CreateOrderPreDT adds columns to Global.DtOrderPre as it stands, so it is first
                // replaced by a new table with the loaded name. That table must have no columns
                // yet, or adding a column name that already exists throws.
                Global.DtOrderPre = new DataTable(Global.DtOrderPre.TableName);
                CreateOrderPreDT();
            }

            // Order Reject (委託拒絕)
            CreateOrderRjDT();

            // Manual Order (手工單之一般單)
            CreateOrderManualDT();
            // CreateOrderManualOrigDT and CreateOrderManualRespDT create no table; they add
            // columns to whatever Global.DtOrderManualOrig and Global.DtOrderManualResp already
            // hold. Both fields must therefore be set before this point.
            CreateOrderManualOrigDT();
            CreateOrderManualRespDT();

            // Order Done, Src = ER (成交資訊回報, Src=ER)
            Global.DtOrderER = PersistenceHelper.binLoad_Dt(Global.P92_DtOrderER);
            // Here, as in the pre-market case, the loaded table is replaced by a new named one
            // before the schema is added. So columns from the loaded object do not matter.
            if (Global.DtOrderER.Rows.Count <= 0)
            {
                Global.DtOrderER = new DataTable("OrderER");
                // CreateOrderERDT is also used for the query table below, so both ER tables carry
                // the same columns and the same ExecID key.
                CreateOrderERDT(ref Global.DtOrderER);
            }

            // The sum table follows the same load-or-rebuild rule on its own. The ER table can
            // come back with rows while the sum table is rebuilt empty, or the other way round.
            Global.DtOrderER_Sum = PersistenceHelper.binLoad_Dt(Global.P92_DtOrderER_Sum);
            if (Global.DtOrderER_Sum.Rows.Count <= 0)
            {
                Global.DtOrderER_Sum = new DataTable("OrderER_Sum");
                CreateOrderERSumDT(ref Global.DtOrderER_Sum);
            }


            // OrderER_Qry
            Global.DtOrderER_Qry = new DataTable("OrderER_Qry");
            // Both query tables are new and empty on every run and are never loaded. They reuse
            // the schema builders of the persisted ER tables, so each pair shares column names,
            // types and keys.
            CreateOrderERDT(ref Global.DtOrderER_Qry);

            Global.DtOrderER_Qry_Sum = new DataTable("OrderER_Qry_Sum");
            CreateOrderERSumDT(ref Global.DtOrderER_Qry_Sum);
        }

        /// <summary>
        /// The Mapping.Pos.SideType value passed in decides which Global field each Store.Pos call
        /// replaces.
        /// </summary>
        public static void CreateDt_ALLPos()
        {
            Pos.CreatePositionDT(Mapping.Pos.SideType.Long);
            Pos.CreatePositionDT(Mapping.Pos.SideType.Short);
            Pos.CreatePositionImpDT(Mapping.Pos.SideType.Long);
            Pos.CreatePositionImpDT(Mapping.Pos.SideType.Short);
        }

        #endregion

        #region CreateDT_Static

        /// <summary>
        /// Replaces Global.DtRejectMsgType with a new Code/Desc1 table keyed on Code, filled from
        /// Mapping.RjMsg.RejectMsgType_Info. The key makes Code unique and non-nullable.
        /// CaseSensitive keeps codes such as "A" and "a" apart; without it, adding the second one
        /// would throw ConstraintException.
        /// </summary>
        public static void CreateRejectMsgTypeDT()
        {
            Global.DtRejectMsgType = new DataTable("RejectMsgType");
            DataTable dt = Global.DtRejectMsgType;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                string str = "";
                // Tries every char from '0' through 'z', which is 75 values. These include the
                // punctuation between '9' and 'A' and between 'Z' and 'a'. A char whose Name is
                // non-null and not blank after Trim becomes a row whose Code is that single char
                // as a string. For example, if 'F' has a name, the row is ("F", that name).
                for (char ii = '0'; ii <= 'z'; ii++)
                {
                    // If any lookup throws, the catch below ends the loop for all remaining chars,
                    // and rows already added stay in the table.
                    str = Mapping.RjMsg.RejectMsgType_Info(ii).Name;
                    if (str != null && str.Trim().Length > 0)
                        dt.Rows.Add(new object[] { ii.ToString(), str });
                }
            }
            catch (Exception Exp)
            {
                // The exception is logged at Info level and swallowed, so the caller gets a table
                // that may be partly filled or empty.
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        /// <summary>
        /// Builds Global.DtRole the same way as CreateRejectMsgTypeDT, walking '0' through 'z' with
        /// Mapping.Role_Info. A failed lookup stops the fill and is logged.
        /// </summary>
        public static void CreateRoleDT()
        {
            Global.DtRole = new DataTable("Role");
            DataTable dt = Global.DtRole;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                string str = "";
                for (char ii = '0'; ii <= 'z'; ii++)
                {
                    str = Mapping.Role_Info(ii).Name;
                    if (str != null && str.Trim().Length > 0)
                        dt.Rows.Add(new object[] { ii.ToString(), str });
                }
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        /// <summary>
        /// Builds Global.DtAcctStatus with the same char walk, using Mapping.AcctStatus_Info. Blank
        /// names are skipped, so only mapped codes become rows.
        /// </summary>
        public static void CreateAcctStatusDT()
        {
            Global.DtAcctStatus = new DataTable("AcctStatus");
            DataTable dt = Global.DtAcctStatus;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                string str = "";
                for (char ii = '0'; ii <= 'z'; ii++)
                {
                    str = Mapping.AcctStatus_Info(ii).Name;
                    if (str != null && str.Trim().Length > 0)
                        dt.Rows.Add(new object[] { ii.ToString(), str });
                }
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        /// <summary>
        /// Builds Global.DtSide with the same char walk, using Mapping.Side_Info. Codes differing
        /// only in case become separate rows because the table is case-sensitive.
        /// </summary>
        public static void CreateSideDT()
        {
            Global.DtSide = new DataTable("Side");
            DataTable dt = Global.DtSide;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                string str = "";
                for (char ii = '0'; ii <= 'z'; ii++)
                {
                    str = Mapping.Side_Info(ii).Name;
                    if (str != null && str.Trim().Length > 0)
                        dt.Rows.Add(new object[] { ii.ToString(), str });
                }
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        /// <summary>
        /// Takes its codes from a list instead of a char range. The Name of Source_Info("AllCases")
        /// is split on commas, and each entry is looked up again. Desc1 joins the code and its name
        /// with a hyphen. For example, for the list "A,B", where "A" is named "X" and "B" has a
        /// blank name, only the row ("A", "A-X") is added.
        /// </summary>
        public static void CreateSourceDT()
        {
            Global.DtSource = new DataTable("Source");
            DataTable dt = Global.DtSource;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                string str = "";
                str = Mapping.Source_Info("AllCases").Name;
                // Entries are not trimmed, so a list written "A, B" gives the code " B" with its
                // leading space. A repeated entry breaks the Code key, and the exception, caught
                // below, stops the loop at that entry.
                string[] arr = str.Split(new char[] { ',' });
                if (arr != null)
                {
                    for (int ii = 0; ii < arr.Length; ii++)
                    {
                        str = Mapping.Source_Info(arr[ii]).Name;
                        if (str != null && str.Trim().Length > 0)
                            dt.Rows.Add(new object[] { arr[ii], arr[ii] + "-" + str });
                    }
                }
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        /// <summary>
        /// Builds Global.DtOrdType with the char walk, using Mapping.OrdType_Info. Each code is a
        /// one-char string.
        /// </summary>
        public static void CreateOrdTypeDT()
        {
            Global.DtOrdType = new DataTable("OrdType");
            DataTable dt = Global.DtOrdType;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                string str = "";
                for (char ii = '0'; ii <= 'z'; ii++)
                {
                    str = Mapping.OrdType_Info(ii).Name;
                    if (str != null && str.Trim().Length > 0)
                        dt.Rows.Add(new object[] { ii.ToString(), str });
                }
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        /// <summary>
        /// Builds Global.DtOrdStatus with the char walk, using Mapping.OrdStatus_Info. Rows appear
        /// in char order, digits before capitals before lower case.
        /// </summary>
        public static void CreateOrdStatusDT()
        {
            Global.DtOrdStatus = new DataTable("OrdStatus");
            DataTable dt = Global.DtOrdStatus;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                string str = "";
                for (char ii = '0'; ii <= 'z'; ii++)
                {
                    str = Mapping.OrdStatus_Info(ii).Name;
                    if (str != null && str.Trim().Length > 0)
                        dt.Rows.Add(new object[] { ii.ToString(), str });
                }
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        /// <summary>
        /// Replaces Global.DtOrderPreMsgSetting with a Code/Desc1 table filled with fixed values
        /// instead of Mapping lookups.
        /// </summary>
        public static void CreateOrderPreMsgSettingDT()
        {
            Global.DtOrderPreMsgSetting = new DataTable("OrderPreMsgSetting");
            DataTable dt = Global.DtOrderPreMsgSetting;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                // In each of the four rows Code and Desc1 hold the same text. Since Code is the
                // key, adding any of these codes again throws ConstraintException, which the catch
                // logs.
                dt.Rows.Add(new object[] { "", "" });
                dt.Rows.Add(new object[] { "32011", "32011" });
                dt.Rows.Add(new object[] { "31020", "31020" });
                dt.Rows.Add(new object[] { "31033", "31033" });
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        /// <summary>
        /// Builds Global.DtLockStatus with the char walk, using Mapping.Pos.LockStatus_Info instead
        /// of the top-level Mapping lookups.
        /// </summary>
        public static void CreateLockStatusDT()
        {
            Global.DtLockStatus = new DataTable("LockStatus");
            DataTable dt = Global.DtLockStatus;
            dt.CaseSensitive = true;
            dt.Columns.Add("Code", Type.GetType("System.String"));
            dt.Columns.Add("Desc1", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Code"] };

            try
            {
                string str = "";
                for (char ii = '0'; ii <= 'z'; ii++)
                {
                    str = Mapping.Pos.LockStatus_Info(ii).Name;
                    if (str != null && str.Trim().Length > 0)
                        dt.Rows.Add(new object[] { ii.ToString(), str });
                }
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Info(Exp.ToString());
            }
        }

        #endregion

        #region CreateDT_Style

        /// <summary>
        /// Keeps the table loaded from Global.P2_RejectMsg_Style, rows included, as
        /// Global.DtRejectMsgStyle. CreateStyleColumn then adds only the columns it lacks and keys
        /// it on Name.
        /// </summary>
        public static void CreateRejectMsgStyleDT()
        {
            Global.DtRejectMsgStyle = PersistenceHelper.binLoad_Dt(Global.P2_RejectMsg_Style);
            DataTable dt = Global.DtRejectMsgStyle;
            dt.CaseSensitive = true;
            CreateStyleColumn(dt);
        }

        /// <summary>
        /// Same as the reject message style, loading from Global.P2_OrderPre_Style into
        /// Global.DtOrderPreStyle.
        /// </summary>
        public static void CreateOrderPreStyleDT()
        {
            Global.DtOrderPreStyle = PersistenceHelper.binLoad_Dt(Global.P2_OrderPre_Style);
            DataTable dt = Global.DtOrderPreStyle;
            dt.CaseSensitive = true;
            CreateStyleColumn(dt);
        }

        public static void CreateOrderManualStyleDT()
        {
            Global.DtOrderManualStyle = PersistenceHelper.binLoad_Dt(Global.P2_OrderManual_Style);
            Global.DtOrderManualStyle = new DataTable("OrderManualStyle");
            // The table styled here is the new, empty OrderManualStyle table, so CreateStyleColumn
            // adds all nine style columns to it.
            DataTable dt = Global.DtOrderManualStyle;
            dt.CaseSensitive = true;
            CreateStyleColumn(dt);
        }

        public static void CreatePosStyleDT()
        {
            // Long position styles load from P2_PosLong_Style. The short ones below have their own
            // file and Global field.
            Global.DtPosStyle = PersistenceHelper.binLoad_Dt(Global.P2_PosLong_Style);
            DataTable dt = Global.DtPosStyle;
            dt.CaseSensitive = true;
            CreateStyleColumn(dt);
        }

        public static void CreatePosShortStyleDT()
        {
            // Loads from Global.P2_PosShort_Style into Global.DtPosShortStyle and styles it like
            // the long table.
            Global.DtPosShortStyle = PersistenceHelper.binLoad_Dt(Global.P2_PosShort_Style);
            DataTable dt = Global.DtPosShortStyle;
            dt.CaseSensitive = true;
            CreateStyleColumn(dt);
        }

        /// <summary>
        /// Adds each of the nine style columns only when the table has no column of that name. It
        /// can therefore run on a new table or on a loaded one that already has some or all of
        /// them. An existing column keeps its saved type even when that type differs from the one
        /// given here. The D-prefixed columns repeat Caption, Width, Index and Visible with the
        /// same types.
        /// </summary>
        public static void CreateStyleColumn(DataTable dt)
        {
            // Looking up a column by name falls back to a case-insensitive match. A saved column
            // named "name" therefore counts as present, and no second column is added.
            if (dt.Columns["Name"] == null)
                dt.Columns.Add("Name", Type.GetType("System.String"));
            if (dt.Columns["Caption"] == null)
                dt.Columns.Add("Caption", Type.GetType("System.String"));
            if (dt.Columns["Width"] == null)
                dt.Columns.Add("Width", Type.GetType("System.Int32"));
            if (dt.Columns["Index"] == null)
                dt.Columns.Add("Index", Type.GetType("System.Int32"));
            if (dt.Columns["Visible"] == null)
                dt.Columns.Add("Visible", Type.GetType("System.Boolean"));

            if (dt.Columns["DCaption"] == null)
                dt.Columns.Add("DCaption", Type.GetType("System.String"));
            if (dt.Columns["DWidth"] == null)
                dt.Columns.Add("DWidth", Type.GetType("System.Int32"));
            if (dt.Columns["DIndex"] == null)
                dt.Columns.Add("DIndex", Type.GetType("System.Int32"));
            if (dt.Columns["DVisible"] == null)
                dt.Columns.Add("DVisible", Type.GetType("System.Boolean"));

            // Setting the key makes Name unique and non-nullable. If rows already loaded hold a
            // repeated or null Name, this assignment throws, and nothing in the style methods
            // catches it.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Name"] };
        }

        #endregion

        #region CreateDT_System

        // Account_Act
        public static void CreateDT_Account_Act(ref DataTable dt)
        {
            // Adds the account columns to the caller's table. The ref parameter is never
            // reassigned, so the table object the caller passed is the one that gains the columns.
            dt.CaseSensitive = true;
            CreateDT_Account_Col(ref dt);
        }

        /// <summary>
        /// Adds twelve columns, with Result, a single char, last. No primary key is set, so the
        /// table does not reject repeated accounts. Like every *_Col method here, it uses plain
        /// Columns.Add, so running it on a table that already has one of these names throws
        /// DuplicateNameException.
        /// </summary>
        public static void CreateDT_Account_Col(ref DataTable dt)
        {
            dt.Columns.Add("RecNo", Type.GetType("System.Int32"));
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.Columns.Add("CompSubID", Type.GetType("System.String"));
            dt.Columns.Add("BrokerID", Type.GetType("System.String"));
            dt.Columns.Add("Account", Type.GetType("System.String"));
            dt.Columns.Add("ClientCode", Type.GetType("System.String"));
            dt.Columns.Add("QFIIName", Type.GetType("System.String"));
            dt.Columns.Add("SalesID", Type.GetType("System.String"));
            dt.Columns.Add("SS_SalesID", Type.GetType("System.String"));

            dt.Columns.Add("TscdCheckYN", Type.GetType("System.String"));

            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.Columns.Add("Result", Type.GetType("System.Char"));
        }

        // BrhAuth_Act
        public static void CreateDT_BrhAuth_Act(ref DataTable dt)
        {
            // Unlike the Account pair, Result is added here after the _Col columns and key. A
            // table built with CreateDT_BrhAuth_Col alone therefore has no Result column.
            dt.CaseSensitive = true;
            CreateDT_BrhAuth_Col(ref dt);
            dt.Columns.Add("Result", Type.GetType("System.Char"));
        }

        /// <summary>
        /// Rows are keyed on the BKNO and OPR pair. One BKNO may appear with several OPR values,
        /// but each pair only once, and neither column may be null.
        /// </summary>
        public static void CreateDT_BrhAuth_Col(ref DataTable dt)
        {
            dt.Columns.Add("BKNO", Type.GetType("System.String"));
            dt.Columns.Add("OPR", Type.GetType("System.String"));
            dt.Columns.Add("TYPE", Type.GetType("System.String"));
            dt.Columns.Add("MEMO", Type.GetType("System.String"));
            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["BKNO"], dt.Columns["OPR"] };
        }

        // CIAN_Act
        public static void CreateDT_CIAN_Act(ref DataTable dt)
        {
            // Same shape as the Account pair: Result comes from the _Col method, not from this
            // one.
            dt.CaseSensitive = true;
            CreateDT_CIAN_Col(ref dt);
        }

        /// <summary>
        /// No key is set, so repeated CustAcct and Account rows are all kept.
        /// </summary>
        public static void CreateDT_CIAN_Col(ref DataTable dt)
        {
            dt.Columns.Add("RecNo", Type.GetType("System.Int32"));
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.Columns.Add("CompSubID", Type.GetType("System.String"));
            dt.Columns.Add("CustAcct", Type.GetType("System.String"));
            dt.Columns.Add("BrokerID", Type.GetType("System.String"));
            dt.Columns.Add("Account", Type.GetType("System.String"));
            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.Columns.Add("Result", Type.GetType("System.Char"));
        }

        // Config_Act
        public static void CreateDT_Cfg_Act(ref DataTable dt)
        {
            // Result is added after CreateDT_Cfg_Col has set the CompID/ConfigID key, so Result is
            // not part of it.
            dt.CaseSensitive = true;
            CreateDT_Cfg_Col(ref dt);
            dt.Columns.Add("Result", Type.GetType("System.Char"));
        }

        /// <summary>
        /// Keyed on CompID plus ConfigID. For example, rows ("C1","A") and ("C1","B") can coexist,
        /// but adding a second ("C1","A") throws ConstraintException.
        /// </summary>
        public static void CreateDT_Cfg_Col(ref DataTable dt)
        {
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.Columns.Add("ConfigID", Type.GetType("System.String"));
            dt.Columns.Add("FIXVersion", Type.GetType("System.String"));
            dt.Columns.Add("DMA_Manual", Type.GetType("System.String"));

            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["CompID"], dt.Columns["ConfigID"] };
        }

        // CheckLevel_Act
        public static void CreateDT_CheckLevel_Act(ref DataTable dt)
        {
            // Adds the check-level columns and then a trailing char Result column, following the
            // pattern of the other *_Act methods.
            dt.CaseSensitive = true;
            CreateDT_CheckLevel_Col(ref dt);
            dt.Columns.Add("Result", Type.GetType("System.Char"));
        }

        /// <summary>
        /// Keyed on SenderCompID alone, so the table holds at most one CheckLevel per SenderCompID.
        /// </summary>
        public static void CreateDT_CheckLevel_Col(ref DataTable dt)
        {
            dt.Columns.Add("SenderCompID", Type.GetType("System.String"));
            dt.Columns.Add("CheckLevel", Type.GetType("System.String"));

            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["SenderCompID"] };
        }

        // RiskCtrl_Act
        public static void CreateDT_RiskCtrl_Act(ref DataTable dt)
        {
            // Adds the risk-control columns and then a trailing char Result column.
            dt.CaseSensitive = true;
            CreateDT_RiskCtrl_Col(ref dt);
            dt.Columns.Add("Result", Type.GetType("System.Char"));
        }

        /// <summary>
        /// Keyed on CompID plus RiskRule, so each company can list a given rule only once.
        /// </summary>
        public static void CreateDT_RiskCtrl_Col(ref DataTable dt)
        {
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.Columns.Add("RiskRule", Type.GetType("System.String"));
            dt.Columns.Add("SessChkLevel", Type.GetType("System.String"));
            dt.Columns.Add("Condition1", Type.GetType("System.String"));
            dt.Columns.Add("Condition2", Type.GetType("System.String"));

            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["CompID"], dt.Columns["RiskRule"] };
        }

        // RiskCtrlSess_Act
        public static void CreateDT_RiskCtrlSess_Act(ref DataTable dt)
        {
            // Adds the session risk-control columns and then a trailing char Result column.
            dt.CaseSensitive = true;
            CreateDT_RiskCtrlSess_Col(ref dt);
            dt.Columns.Add("Result", Type.GetType("System.Char"));
        }

        /// <summary>
        /// No key is set, so the same CompID and RiskRule may repeat across different sender and
        /// on-behalf-of combinations.
        /// </summary>
        public static void CreateDT_RiskCtrlSess_Col(ref DataTable dt)
        {
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.Columns.Add("SessChkLevel", Type.GetType("System.String"));
            dt.Columns.Add("RiskRule", Type.GetType("System.String"));
            dt.Columns.Add("SenderCompID", Type.GetType("System.String"));
            dt.Columns.Add("SenderSubID", Type.GetType("System.String"));
            dt.Columns.Add("OnBehalfOfCompID", Type.GetType("System.String"));
            dt.Columns.Add("OnBehalfOfSubID", Type.GetType("System.String"));
            dt.Columns.Add("Condition1", Type.GetType("System.String"));
            dt.Columns.Add("Condition2", Type.GetType("System.String"));

            dt.Columns.Add("Message", Type.GetType("System.String"));
        }

        // ViewOrderCtrl_Act
        public static void CreateDT_ViewOrderCtrl_Act(ref DataTable dt)
        {
            // Adds the view-order control columns and then a trailing char Result column.
            dt.CaseSensitive = true;
            CreateDT_ViewOrderCtrl_Col(ref dt);
            dt.Columns.Add("Result", Type.GetType("System.Char"));
        }

        /// <summary>
        /// No key is set, so repeated ConsoleID, CompID and Account combinations are all kept.
        /// </summary>
        public static void CreateDT_ViewOrderCtrl_Col(ref DataTable dt)
        {
            dt.Columns.Add("ConsoleID", Type.GetType("System.String"));
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.Columns.Add("Account", Type.GetType("System.String"));
            dt.Columns.Add("Side", Type.GetType("System.String"));
            dt.Columns.Add("DMA_Manual", Type.GetType("System.String"));

            dt.Columns.Add("Message", Type.GetType("System.String"));
        }

        /// <summary>
        /// Replaces Global.DtOptCompIDSetting with an empty table. Its OptionID/CompID key lets one
        /// OptionID map to several CompIDs but forbids a repeated pair.
        /// </summary>
        public static void CreateOptCompIDSettingDT()
        {
            Global.DtOptCompIDSetting = new DataTable("OptCompIDSetting");
            DataTable dt = Global.DtOptCompIDSetting;
            dt.CaseSensitive = true;
            dt.Columns.Add("OptionID", Type.GetType("System.String"));
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["OptionID"], dt.Columns["CompID"] };
        }

        #endregion

        #region CreateDT_Report

        /// <summary>
        /// Replaces Global.DtbCheckLevel with a table that has one string column named "None" and
        /// no key or rows.
        /// </summary>
        public static void CreateRptCheckLevelDT()
        {
            Global.DtbCheckLevel = new DataTable("CheckLevel");
            DataTable dt = Global.DtbCheckLevel;
            dt.CaseSensitive = true;
            dt.Columns.Add("None", Type.GetType("System.String"));
        }

        #endregion

        #region CreateDT_Orders

        /// <summary>
        /// Replaces Global.DtOrderPRjSum with an empty summary table of 19 columns. Quantity and
        /// price are held as strings here, so rows match on text: "10" and "10.0" are different
        /// keys.
        /// </summary>
        public static void CreateOrderPRjSumDT()
        {
            Global.DtOrderPRjSum = new DataTable("OrderPRjSum");
            DataTable dt = Global.DtOrderPRjSum;
            dt.CaseSensitive = true;
            dt.Columns.Add("OrdStatus", Type.GetType("System.String"));
            dt.Columns.Add("CompID", Type.GetType("System.String"));
            dt.Columns.Add("SenderCompID", Type.GetType("System.String"));
            dt.Columns.Add("SenderSubID", Type.GetType("System.String"));
            dt.Columns.Add("DeliverToCompID", Type.GetType("System.String"));
            dt.Columns.Add("DeliverToSubID", Type.GetType("System.String"));
            dt.Columns.Add("Account", Type.GetType("System.String"));
            dt.Columns.Add("StockID", Type.GetType("System.String"));
            dt.Columns.Add("StockName", Type.GetType("System.String"));
            dt.Columns.Add("Side", Type.GetType("System.String"));
            dt.Columns.Add("OrderQty", Type.GetType("System.String"));
            dt.Columns.Add("OrdType", Type.GetType("System.String"));
            dt.Columns.Add("Price", Type.GetType("System.String"));
            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.Columns.Add("LastRecvTime", Type.GetType("System.String"));
            dt.Columns.Add("LastTransTime", Type.GetType("System.String"));
            dt.Columns.Add("RecCount", Type.GetType("System.Int32"));
            dt.Columns.Add("RecNo", Type.GetType("System.Int32"));

            dt.Columns.Add("IsWarnStock", Type.GetType("System.String"));

            // The key spans 13 columns, Message included, and all of them become non-nullable.
            // StockName, LastRecvTime, LastTransTime, RecCount, RecNo and IsWarnStock sit outside
            // the key, so each distinct key combination has one row whose other columns can be
            // updated in place.
            dt.PrimaryKey = new DataColumn[] {
                dt.Columns["OrdStatus"],
                dt.Columns["CompID"],
                dt.Columns["SenderCompID"],
                dt.Columns["SenderSubID"],
                dt.Columns["DeliverToCompID"],
                dt.Columns["DeliverToSubID"],
                dt.Columns["Account"],
                dt.Columns["StockID"],
                dt.Columns["Side"],
                dt.Columns["OrderQty"],
                dt.Columns["OrdType"],
                dt.Columns["Price"],
                dt.Columns["Message"]
            };
        }

        /// <summary>
        /// Adds columns to the table object currently in Global.DtOrderPre instead of creating one,
        /// so that field must already hold a table.
        /// </summary>
        public static void CreateOrderPreDT()
        {
            DataTable dt = Global.DtOrderPre;
            dt.CaseSensitive = true;
            StoreDetail.CreateOrderDT_Col_Conn(ref dt);

            // The pre-market table has both SeqNoAll and SeqNoRj, where the reject table has a
            // single SeqNo. The other columns added here match CreateOrderRjDT one for one.
            dt.Columns.Add("SeqNoAll", Type.GetType("System.Int32"));
            dt.Columns.Add("SeqNoRj", Type.GetType("System.Int32"));
            dt.Columns.Add("ExecID", Type.GetType("System.String"));
            dt.Columns.Add("OrderID", Type.GetType("System.String"));
            dt.Columns.Add("OMSOrderID", Type.GetType("System.String"));
            dt.Columns.Add("SecOrderID", Type.GetType("System.String"));
            dt.Columns.Add("ExOrderID", Type.GetType("System.String"));
            dt.Columns.Add("TargetCompID", Type.GetType("System.String"));
            dt.Columns.Add("HandlInst", Type.GetType("System.String"));
            dt.Columns.Add("ExecType", Type.GetType("System.Char"));
            dt.Columns.Add("OrdStatus", Type.GetType("System.Char"));
            dt.Columns.Add("StockID", Type.GetType("System.String"));
            dt.Columns.Add("StockName", Type.GetType("System.String"));
            dt.Columns.Add("Symbol", Type.GetType("System.String"));
            dt.Columns.Add("IDSource", Type.GetType("System.String"));
            dt.Columns.Add("SecurityID", Type.GetType("System.String"));

            dt.Columns.Add("IsWarnStock", Type.GetType("System.Char"));

            dt.Columns.Add("Side", Type.GetType("System.Char"));
            dt.Columns.Add("OrderQty", Type.GetType("System.String"));
            dt.Columns.Add("OrigOrderQty", Type.GetType("System.String"));
            dt.Columns.Add("OrdType", Type.GetType("System.Char"));
            dt.Columns.Add("Price", Type.GetType("System.String"));
            dt.Columns.Add("Source", Type.GetType("System.String"));
            dt.Columns.Add("TransactTime", Type.GetType("System.String"));

            dt.Columns.Add("ECode", Type.GetType("System.String"));
            dt.Columns.Add("MsgKind", Type.GetType("System.String"));
            dt.Columns.Add("Message", Type.GetType("System.String"));

            dt.Columns.Add("AcceptAgain", Type.GetType("System.String"));
            dt.Columns.Add("AmendedTag", Type.GetType("System.String"));

            // SenderCompID, ClOrdID and AcceptDate are not added in this method. The key relies on
            // StoreDetail.CreateOrderDT_Col_Conn having added them, because setting a key from a
            // missing column throws.
            dt.PrimaryKey = new DataColumn[] {
                dt.Columns["SenderCompID"],
                dt.Columns["ClOrdID"],
                dt.Columns["AcceptDate"]
            };
        }

        /// <summary>
        /// Replaces Global.DtOrderRj with a new table, so it is always empty after a run and never
        /// loaded.
        /// </summary>
        public static void CreateOrderRjDT()
        {
            Global.DtOrderRj = new DataTable("OrderRj");
            DataTable dt = Global.DtOrderRj;
            dt.CaseSensitive = true;
            StoreDetail.CreateOrderDT_Col_Conn(ref dt);

            dt.Columns.Add("SeqNo", Type.GetType("System.Int32"));
            dt.Columns.Add("ExecID", Type.GetType("System.String"));
            dt.Columns.Add("OrderID", Type.GetType("System.String"));
            dt.Columns.Add("OMSOrderID", Type.GetType("System.String"));
            dt.Columns.Add("SecOrderID", Type.GetType("System.String"));
            dt.Columns.Add("ExOrderID", Type.GetType("System.String"));
            dt.Columns.Add("TargetCompID", Type.GetType("System.String"));
            dt.Columns.Add("HandlInst", Type.GetType("System.String"));
            dt.Columns.Add("ExecType", Type.GetType("System.Char"));
            dt.Columns.Add("OrdStatus", Type.GetType("System.Char"));
            dt.Columns.Add("StockID", Type.GetType("System.String"));
            dt.Columns.Add("StockName", Type.GetType("System.String"));
            dt.Columns.Add("Symbol", Type.GetType("System.String"));
            dt.Columns.Add("IDSource", Type.GetType("System.String"));
            dt.Columns.Add("SecurityID", Type.GetType("System.String"));

            dt.Columns.Add("IsWarnStock", Type.GetType("System.Char"));

            dt.Columns.Add("Side", Type.GetType("System.Char"));
            dt.Columns.Add("OrderQty", Type.GetType("System.String"));
            dt.Columns.Add("OrigOrderQty", Type.GetType("System.String"));
            dt.Columns.Add("OrdType", Type.GetType("System.Char"));
            dt.Columns.Add("Price", Type.GetType("System.String"));
            dt.Columns.Add("Source", Type.GetType("System.String"));
            dt.Columns.Add("TransactTime", Type.GetType("System.String"));

            dt.Columns.Add("ECode", Type.GetType("System.String"));
            dt.Columns.Add("MsgKind", Type.GetType("System.String"));
            dt.Columns.Add("Message", Type.GetType("System.String"));

            dt.Columns.Add("AcceptAgain", Type.GetType("System.String"));
            dt.Columns.Add("AmendedTag", Type.GetType("System.String"));

            // Same three-column key as the pre-market table. A rejected order appears once per
            // SenderCompID, ClOrdID and AcceptDate.
            dt.PrimaryKey = new DataColumn[] {
                dt.Columns["SenderCompID"],
                dt.Columns["ClOrdID"],
                dt.Columns["AcceptDate"]
            };
        }

        /// <summary>
        /// CaseSensitive is set here, outside the catch in CreateOrderDT_Resp. A null field would
        /// therefore throw out of this method, while column errors are logged and swallowed.
        /// </summary>
        public static void CreateOrderManualRespDT()
        {
            DataTable dt = Global.DtOrderManualResp;
            dt.CaseSensitive = true;
            CreateOrderDT_Resp(ref dt);
        }

        /// <summary>
        /// Like the response table, this works on the existing Global.DtOrderManualOrig. Column
        /// errors are caught inside CreateOrderDT_Orig and leave the table with the columns added
        /// so far.
        /// </summary>
        public static void CreateOrderManualOrigDT()
        {
            DataTable dt = Global.DtOrderManualOrig;
            dt.CaseSensitive = true;
            CreateOrderDT_Orig(ref dt);
        }

        /// <summary>
        /// Adds the order columns to the existing Global.DtOrderManual and has no catch. A column
        /// name already present on that table throws DuplicateNameException out through
        /// CreateDt_ALLOrders.
        /// </summary>
        public static void CreateOrderManualDT()
        {
            DataTable dt = Global.DtOrderManual;
            dt.CaseSensitive = true;
            CreateOrderDT_CCol(ref dt);

            // Clone copies the finished columns, key and case setting but no rows, so it must come
            // after the column setup. Cloned any earlier, the pre table would have no columns.
            Global.DtOrderManualPre = dt.Clone();
            // The clone keeps the source table's name, so it is renamed to tell the two tables
            // apart.
            Global.DtOrderManualPre.TableName = "OrderManualPre";
        }

        /// <summary>
        /// Gives the table already held in Global.DtOrderDone the same schema as the manual order
        /// table.
        /// </summary>
        public static void CreateOrderDoneDT()
        {
            DataTable dt = Global.DtOrderDone;
            dt.CaseSensitive = true;
            CreateOrderDT_CCol(ref dt);
        }

        /// <summary>
        /// Columns appear in call order: SmallOrders, then the StoreDetail groups Sys, Conn, Place,
        /// Exec, Desc and JAS1, then Warn. A name repeated across those groups throws
        /// DuplicateNameException.
        /// </summary>
        public static void CreateOrderDT_CCol(ref DataTable dt)
        {
            dt.Columns.Add("SmallOrders", Type.GetType("System.String"));

            StoreDetail.CreateOrderDT_Col_Sys(ref dt);
            StoreDetail.CreateOrderDT_Col_Conn(ref dt);
            StoreDetail.CreateOrderDT_Col_Place(ref dt);
            StoreDetail.CreateOrderDT_Col_Exec(ref dt);
            StoreDetail.CreateOrderDT_Col_Desc(ref dt);
            StoreDetail.CreateOrderDT_Col_JAS1(ref dt);

            dt.Columns.Add("Warn", Type.GetType("System.Char"));

            // None of the three key columns is added in this method, so the key depends on the
            // StoreDetail groups above having added SenderCompID, ClOrdID and AcceptDate.
            dt.PrimaryKey = new DataColumn[] {
                dt.Columns["SenderCompID"],
                dt.Columns["ClOrdID"],
                dt.Columns["AcceptDate"]
            };
        }

        /// <summary>
        /// Column names are read from FIXParser.htTagNameMap, mostly by tag number as a string and
        /// also by keys such as "SmallOrders" and "RowStatus". Every key must resolve to a name. A
        /// failed lookup or a null entry throws, the catch logs it as an Error, and the table keeps
        /// only the columns added before that point.
        /// </summary>
        public static void CreateOrderDT_Orig(ref DataTable dt)
        {
            try
            {
                // ID numbers rows 1, 2, 3 and so on as they are added. It is not a key, and this
                // table has none, so repeated orders are kept.
                dt.Columns.Add("ID", Type.GetType("System.Int32"));
                dt.Columns["ID"].AutoIncrement = true;
                dt.Columns["ID"].AutoIncrementSeed = 1;
                dt.Columns["ID"].AutoIncrementStep = 1;
                // Quantities here are Int32 and prices Double, as in the entries commented
                // OrderQty and Price. The pre-market and reject tables store those two as strings,
                // so values copied between them need converting.
                dt.Columns.Add(FIXParser.htTagNameMap["1"].ToString(), Type.GetType("System.String"));    // Account
                dt.Columns.Add(FIXParser.htTagNameMap["6"].ToString(), Type.GetType("System.Double"));    // AvgPx
                dt.Columns.Add(FIXParser.htTagNameMap["11"].ToString(), Type.GetType("System.String"));   // ClOrdID
                dt.Columns.Add(FIXParser.htTagNameMap["14"].ToString(), Type.GetType("System.Int32"));    // CumQty
                dt.Columns.Add(FIXParser.htTagNameMap["15"].ToString(), Type.GetType("System.String"));   // Currency
                dt.Columns.Add(FIXParser.htTagNameMap["17"].ToString(), Type.GetType("System.String"));   // ExecID
                dt.Columns.Add(FIXParser.htTagNameMap["18"].ToString(), Type.GetType("System.Char"));     // ExecInst
                dt.Columns.Add(FIXParser.htTagNameMap["19"].ToString(), Type.GetType("System.String"));   // ExecRefID
                dt.Columns.Add(FIXParser.htTagNameMap["20"].ToString(), Type.GetType("System.Char"));     // ExecTransType
                dt.Columns.Add(FIXParser.htTagNameMap["21"].ToString(), Type.GetType("System.Char"));     // HandlInst
                dt.Columns.Add(FIXParser.htTagNameMap["22"].ToString(), Type.GetType("System.String"));   // IDSource
                dt.Columns.Add(FIXParser.htTagNameMap["31"].ToString(), Type.GetType("System.Double"));   // LastPx
                dt.Columns.Add(FIXParser.htTagNameMap["32"].ToString(), Type.GetType("System.Int32"));    // LastShares
                dt.Columns.Add(FIXParser.htTagNameMap["35"].ToString(), Type.GetType("System.String"));   // MsgType
                dt.Columns.Add(FIXParser.htTagNameMap["37"].ToString(), Type.GetType("System.String"));   // OrderID
                dt.Columns.Add(FIXParser.htTagNameMap["38"].ToString(), Type.GetType("System.Int32"));    // OrderQty
                dt.Columns.Add(FIXParser.htTagNameMap["39"].ToString(), Type.GetType("System.Char"));     // OrdStatus
                dt.Columns.Add(FIXParser.htTagNameMap["40"].ToString(), Type.GetType("System.Char"));     // OrdType
                dt.Columns.Add(FIXParser.htTagNameMap["41"].ToString(), Type.GetType("System.String"));   // OrigClOrdID
                dt.Columns.Add(FIXParser.htTagNameMap["44"].ToString(), Type.GetType("System.Double"));   // Price
                dt.Columns.Add(FIXParser.htTagNameMap["48"].ToString(), Type.GetType("System.String"));   // SecurityID
                dt.Columns.Add(FIXParser.htTagNameMap["49"].ToString(), Type.GetType("System.String"));   // SenderCompID
                dt.Columns.Add(FIXParser.htTagNameMap["50"].ToString(), Type.GetType("System.String"));   // SenderSubID
                dt.Columns.Add(FIXParser.htTagNameMap["54"].ToString(), Type.GetType("System.Char"));     // Side
                dt.Columns.Add(FIXParser.htTagNameMap["55"].ToString(), Type.GetType("System.String"));   // Symbol
                dt.Columns.Add(FIXParser.htTagNameMap["56"].ToString(), Type.GetType("System.String"));   // TargetCompID
                dt.Columns.Add(FIXParser.htTagNameMap["57"].ToString(), Type.GetType("System.String"));   // TargetSubID
                dt.Columns.Add(FIXParser.htTagNameMap["58"].ToString(), Type.GetType("System.String"));   // Text
                dt.Columns.Add(FIXParser.htTagNameMap["59"].ToString(), Type.GetType("System.String"));   // TimeInForce
                dt.Columns.Add(FIXParser.htTagNameMap["60"].ToString(), Type.GetType("System.String"));   // TransactTime
                dt.Columns.Add(FIXParser.htTagNameMap["76"].ToString(), Type.GetType("System.String"));   // ExecBroker
                dt.Columns.Add(FIXParser.htTagNameMap["77"].ToString(), Type.GetType("System.String"));   // PosEffect
                dt.Columns.Add(FIXParser.htTagNameMap["103"].ToString(), Type.GetType("System.String"));  // OrdReJectReason
                dt.Columns.Add(FIXParser.htTagNameMap["115"].ToString(), Type.GetType("System.String"));  // OnBehalfOfCompID
                dt.Columns.Add(FIXParser.htTagNameMap["116"].ToString(), Type.GetType("System.String"));  // OnBehalfOfSubID
                dt.Columns.Add(FIXParser.htTagNameMap["126"].ToString(), Type.GetType("System.String"));  // ExpireTime
                dt.Columns.Add(FIXParser.htTagNameMap["128"].ToString(), Type.GetType("System.String"));  // DeliverToCompID
                dt.Columns.Add(FIXParser.htTagNameMap["129"].ToString(), Type.GetType("System.String"));  // DeliverToSubID
                dt.Columns.Add(FIXParser.htTagNameMap["150"].ToString(), Type.GetType("System.Char"));    // ExecType
                dt.Columns.Add(FIXParser.htTagNameMap["151"].ToString(), Type.GetType("System.Int32"));   // LeavesQty
                dt.Columns.Add(FIXParser.htTagNameMap["167"].ToString(), Type.GetType("System.String"));  // SecurityType
                dt.Columns.Add(FIXParser.htTagNameMap["200"].ToString(), Type.GetType("System.String"));  // MaturityMonthYear
                dt.Columns.Add(FIXParser.htTagNameMap["198"].ToString(), Type.GetType("System.String"));  // SecondaryOrderID
                dt.Columns.Add(FIXParser.htTagNameMap["202"].ToString(), Type.GetType("System.Double"));  // StrikePrice
                dt.Columns.Add(FIXParser.htTagNameMap["424"].ToString(), Type.GetType("System.Int32"));   // MaxFloor
                dt.Columns.Add(FIXParser.htTagNameMap["425"].ToString(), Type.GetType("System.Int32"));   // AllOrNone
                dt.Columns.Add(FIXParser.htTagNameMap["426"].ToString(), Type.GetType("System.Double"));  // StopPx
                dt.Columns.Add(FIXParser.htTagNameMap["432"].ToString(), Type.GetType("System.Double"));  // LeavesValue
                dt.Columns.Add(FIXParser.htTagNameMap["434"].ToString(), Type.GetType("System.Double"));  // CumValue
                dt.Columns.Add(FIXParser.htTagNameMap["448"].ToString(), Type.GetType("System.String"));  // PartyID
                dt.Columns.Add(FIXParser.htTagNameMap["461"].ToString(), Type.GetType("System.String"));  // CFICode
                dt.Columns.Add(FIXParser.htTagNameMap["555"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["600"].ToString(), Type.GetType("System.String"));  // LegSymbol
                dt.Columns.Add(FIXParser.htTagNameMap["608"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["610"].ToString(), Type.GetType("System.String"));  // LegMaturityMonthYear
                dt.Columns.Add(FIXParser.htTagNameMap["624"].ToString(), Type.GetType("System.Char"));
                dt.Columns.Add(FIXParser.htTagNameMap["637"].ToString(), Type.GetType("System.String"));
                // Keys ending in _2 give a second set of the leg columns above. The map must give
                // them names different from the unsuffixed ones, or Add throws
                // DuplicateNameException and the rest of the list is skipped.
                dt.Columns.Add(FIXParser.htTagNameMap["600_2"].ToString(), Type.GetType("System.String"));  // LegSymbol
                dt.Columns.Add(FIXParser.htTagNameMap["608_2"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["610_2"].ToString(), Type.GetType("System.String"));  // LegMaturityMonthYear
                dt.Columns.Add(FIXParser.htTagNameMap["624_2"].ToString(), Type.GetType("System.Char"));
                dt.Columns.Add(FIXParser.htTagNameMap["637_2"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["5047"].ToString(), Type.GetType("System.String"));  // FIXVersion
                dt.Columns.Add(FIXParser.htTagNameMap["5177"].ToString(), Type.GetType("System.String"));  // TradingSessionID
                dt.Columns.Add(FIXParser.htTagNameMap["5784"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["20061"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["20065"].ToString(), Type.GetType("System.String")); // Risk Mgn 帳號
                dt.Columns.Add(FIXParser.htTagNameMap["20082"].ToString(), Type.GetType("System.String")); // Parent ID
                dt.Columns.Add(FIXParser.htTagNameMap["21020"].ToString(), Type.GetType("System.String")); // UserAccount
                dt.Columns.Add(FIXParser.htTagNameMap["21021"].ToString(), Type.GetType("System.String")); // UserAccount Subcategory
                dt.Columns.Add(FIXParser.htTagNameMap["21047"].ToString(), Type.GetType("System.String")); // UserAccount Broker
                dt.Columns.Add(FIXParser.htTagNameMap["21049"].ToString(), Type.GetType("System.String")); // UserAccount Branch
                dt.Columns.Add(FIXParser.htTagNameMap["21050"].ToString(), Type.GetType("System.String")); // UserAccount Administrator
                dt.Columns.Add(FIXParser.htTagNameMap["21053"].ToString(), Type.GetType("System.String")); // UserAccount Next In Chain
                dt.Columns.Add(FIXParser.htTagNameMap["21054"].ToString(), Type.GetType("System.String")); // UserAccount Sales Credit
                dt.Columns.Add(FIXParser.htTagNameMap["21055"].ToString(), Type.GetType("System.String")); // UserAccount Team
                dt.Columns.Add(FIXParser.htTagNameMap["21059"].ToString(), Type.GetType("System.String")); // UserAccount Branch Group
                dt.Columns.Add(FIXParser.htTagNameMap["21060"].ToString(), Type.GetType("System.String")); // UserAccount Branch Subcategory
                dt.Columns.Add(FIXParser.htTagNameMap["21061"].ToString(), Type.GetType("System.String")); // UserAccount Jurisdiction
                dt.Columns.Add(FIXParser.htTagNameMap["21062"].ToString(), Type.GetType("System.String")); // UserAccount Sales Credit Subcategory
                dt.Columns.Add(FIXParser.htTagNameMap["21065"].ToString(), Type.GetType("System.String")); // UserAccount Branch Type
                dt.Columns.Add(FIXParser.htTagNameMap["21068"].ToString(), Type.GetType("System.String")); // UserAccount Delivery Method
                dt.Columns.Add(FIXParser.htTagNameMap["22001"].ToString(), Type.GetType("System.String")); // FIXCustomData
                dt.Columns.Add(FIXParser.htTagNameMap["22008"].ToString(), Type.GetType("System.Int32"));  // TSA_PermQuantity
                dt.Columns.Add(FIXParser.htTagNameMap["22009"].ToString(), Type.GetType("System.Double")); // TSA_PriceDeviation
                dt.Columns.Add(FIXParser.htTagNameMap["22010"].ToString(), Type.GetType("System.Double")); // TSA_PermPrice
                dt.Columns.Add(FIXParser.htTagNameMap["26352"].ToString(), Type.GetType("System.Double")); // LegLastQty
                dt.Columns.Add(FIXParser.htTagNameMap["40012"].ToString(), Type.GetType("System.String")); // BrokerRejectCode
                dt.Columns.Add(FIXParser.htTagNameMap["40027"].ToString(), Type.GetType("System.String")); // RiskCheckResult
                dt.Columns.Add(FIXParser.htTagNameMap["50001"].ToString(), Type.GetType("System.String")); // ExecPriceSessionID
                dt.Columns.Add(FIXParser.htTagNameMap["50002"].ToString(), Type.GetType("System.String")); // ExecSessionID
                dt.Columns.Add(FIXParser.htTagNameMap["50003"].ToString(), Type.GetType("System.String")); // ACTSessionID
                dt.Columns.Add(FIXParser.htTagNameMap["50006"].ToString(), Type.GetType("System.String")); // SymbolSfx
                dt.Columns.Add(FIXParser.htTagNameMap["50101"].ToString(), Type.GetType("System.String")); // RejectMsgType
                dt.Columns.Add(FIXParser.htTagNameMap["50301"].ToString(), Type.GetType("System.Int64"));  // SeqNum
                dt.Columns.Add(FIXParser.htTagNameMap["50302"].ToString(), Type.GetType("System.String")); // RefSeqNum
                dt.Columns.Add(FIXParser.htTagNameMap["SmallOrders"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["SeqNoAll"].ToString(), Type.GetType("System.Int32"));
                dt.Columns.Add(FIXParser.htTagNameMap["SeqNoRj"].ToString(), Type.GetType("System.Int32"));
                dt.Columns.Add(FIXParser.htTagNameMap["OrderIDSrc"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["StockName"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["IsWarnStock"].ToString(), Type.GetType("System.Char"));
                dt.Columns.Add(FIXParser.htTagNameMap["OrigOrderQty"].ToString(), Type.GetType("System.Int32"));
                dt.Columns.Add(FIXParser.htTagNameMap["ECode"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["MsgKind"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["Message"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["AcceptAgain"].ToString(), Type.GetType("System.String"));

                // RowStatus and RowStatusID are a string and an Int32 pair, and Warn is a single
                // char as in CreateOrderDT_CCol.
                dt.Columns.Add(FIXParser.htTagNameMap["RowStatus"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["RowStatusID"].ToString(), Type.GetType("System.Int32"));
                dt.Columns.Add(FIXParser.htTagNameMap["Warn"].ToString(), Type.GetType("System.Char"));

                // The _R columns are all strings, whatever the type of the column they are named
                // after; OrderQty_R is a string while OrderQty is Int32.
                dt.Columns.Add(FIXParser.htTagNameMap["OrdType_R"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["Price_R"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["OrderQty_R"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["Instruction_R"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["TimeInForce_R"].ToString(), Type.GetType("System.String"));
                dt.Columns.Add(FIXParser.htTagNameMap["ExpireDate_R"].ToString(), Type.GetType("System.String"));
            }
            catch (Exception Exp)
            {
                // Logged at Error level, unlike the Info level used by the lookup builders.
                Global.loggerLog.Error(Exp.ToString());
            }
        }

        /// <summary>
        /// ID auto-increments from 1. OrderManualID is a plain Int32 that no relation or key ties
        /// to another table here. The FIX-derived columns use the same map keys and types as in
        /// CreateOrderDT_Orig, with SeqNum as Int64.
        /// </summary>
        public static void CreateOrderDT_Resp(ref DataTable dt)
        {
            try
            {
                dt.Columns.Add("ID", Type.GetType("System.Int32"));
                dt.Columns["ID"].AutoIncrement = true;
                dt.Columns["ID"].AutoIncrementSeed = 1;
                dt.Columns["ID"].AutoIncrementStep = 1;
                dt.Columns.Add("OrderManualID", Type.GetType("System.Int32"));
                dt.Columns.Add(FIXParser.htTagNameMap["35"].ToString(), Type.GetType("System.String"));   // MsgType
                dt.Columns.Add(FIXParser.htTagNameMap["37"].ToString(), Type.GetType("System.String"));   // OrderID
                dt.Columns.Add(FIXParser.htTagNameMap["58"].ToString(), Type.GetType("System.String"));   // Text
                dt.Columns.Add(FIXParser.htTagNameMap["50001"].ToString(), Type.GetType("System.String")); // ExecPriceSessionID
                dt.Columns.Add(FIXParser.htTagNameMap["50002"].ToString(), Type.GetType("System.String")); // ExecSessionID
                dt.Columns.Add(FIXParser.htTagNameMap["50003"].ToString(), Type.GetType("System.String")); // ACTSessionID
                dt.Columns.Add(FIXParser.htTagNameMap["50301"].ToString(), Type.GetType("System.Int64"));  // SeqNum
                dt.Columns.Add(FIXParser.htTagNameMap["50302"].ToString(), Type.GetType("System.String")); // RefSeqNum
            }
            catch (Exception Exp)
            {
                Global.loggerLog.Error(Exp.ToString());
            }
        }
        #endregion

        #region CreateDT_ER

        /// <summary>
        /// Used for both the persisted and the query ER tables. Shares is Int32 and Price Double
        /// here, unlike the string prices in the order tables.
        /// </summary>
        public static void CreateOrderERDT(ref DataTable dt)
        {
            dt.CaseSensitive = true;

            dt.Columns.Add("TradeDate", Type.GetType("System.String"));
            dt.Columns.Add("AcceptDate", Type.GetType("System.String"));
            dt.Columns.Add("OrderID", Type.GetType("System.String"));
            dt.Columns.Add("ExecID", Type.GetType("System.String"));
            dt.Columns.Add("RefExecID", Type.GetType("System.String"));
            dt.Columns.Add("SecOrderID", Type.GetType("System.String"));
            dt.Columns.Add("Shares", Type.GetType("System.Int32"));
            dt.Columns.Add("Price", Type.GetType("System.Double"));
            dt.Columns.Add("ERStatus", Type.GetType("System.String"));
            dt.Columns.Add("TransactTime", Type.GetType("System.String"));
            dt.Columns.Add("Message", Type.GetType("System.String"));

            dt.Columns.Add("Leg1Price", Type.GetType("System.Double"));
            dt.Columns.Add("Leg2Price", Type.GetType("System.Double"));

            // Rows are keyed on ExecID alone. A second row with the same ExecID throws
            // ConstraintException even if its OrderID differs.
            dt.PrimaryKey = new DataColumn[] {
                dt.Columns["ExecID"]
            };
        }

        /// <summary>
        /// Keyed on OrderID and the Double Price, so there is one row per order and exact price.
        /// For order "A", rows at 10.5 and 10.6 coexist and a second 10.5 throws. Because doubles
        /// compare exactly, 10.5 and a computed 10.499999 are separate rows.
        /// </summary>
        public static void CreateOrderERSumDT(ref DataTable dt)
        {
            dt.CaseSensitive = true;

            dt.Columns.Add("OrderID", Type.GetType("System.String"));
            dt.Columns.Add("Price", Type.GetType("System.Double"));
            dt.Columns.Add("Shares", Type.GetType("System.Int32"));

            dt.PrimaryKey = new DataColumn[] {
                dt.Columns["OrderID"],
                dt.Columns["Price"]
            };
        }

        #endregion

        #region CreateDT_RejMsg

        /// <summary>
        /// Replaces Global.DtRejectMsg with an empty table of reject details. It has no primary
        /// key, so identical rejects are all kept. SN is a Double, while fields such as MsgSeqNum,
        /// OrderQty and LastPrice are stored as strings.
        /// </summary>
        public static void CreateRejectMsgDT()
        {
            Global.DtRejectMsg = new DataTable("RejectMsg");
            DataTable dt = Global.DtRejectMsg;
            dt.CaseSensitive = true;
            dt.Columns.Add("SN", Type.GetType("System.Double"));
            dt.Columns.Add("TradeDate", Type.GetType("System.String"));
            dt.Columns.Add("MsgType", Type.GetType("System.String"));
            dt.Columns.Add("Message", Type.GetType("System.String"));
            dt.Columns.Add("SenderCompID", Type.GetType("System.String"));
            dt.Columns.Add("SenderSubID", Type.GetType("System.String"));
            dt.Columns.Add("TargetCompID", Type.GetType("System.String"));
            dt.Columns.Add("TargetSubID", Type.GetType("System.String"));
            dt.Columns.Add("OnBehalfOfCompID", Type.GetType("System.String"));
            dt.Columns.Add("OnBehalfOfSubID", Type.GetType("System.String"));
            dt.Columns.Add("DeliverToCompID", Type.GetType("System.String"));
            dt.Columns.Add("DeliverToSubID", Type.GetType("System.String"));

            dt.Columns.Add("MsgSeqNum", Type.GetType("System.String"));
            dt.Columns.Add("SendingTime", Type.GetType("System.String"));
            dt.Columns.Add("RefSeqNum", Type.GetType("System.String"));
            dt.Columns.Add("RefMsgType", Type.GetType("System.String"));
            dt.Columns.Add("RefTagID", Type.GetType("System.String"));
            dt.Columns.Add("SessionRejectReason", Type.GetType("System.String"));
            dt.Columns.Add("BusinessRejectRefID", Type.GetType("System.String"));
            dt.Columns.Add("BusinessRejectReason", Type.GetType("System.String"));
            dt.Columns.Add("OrderID", Type.GetType("System.String"));
            dt.Columns.Add("ExecID", Type.GetType("System.String"));
            dt.Columns.Add("DKReason", Type.GetType("System.String"));

            dt.Columns.Add("Symbol", Type.GetType("System.String"));
            dt.Columns.Add("StockName", Type.GetType("System.String"));
            dt.Columns.Add("Side", Type.GetType("System.String"));
            dt.Columns.Add("OrderQty", Type.GetType("System.String"));
            dt.Columns.Add("LastShares", Type.GetType("System.String"));
            dt.Columns.Add("LastPrice", Type.GetType("System.String"));

            dt.Columns.Add("IDSource", Type.GetType("System.String"));
            dt.Columns.Add("SecurityID", Type.GetType("System.String"));

            dt.Columns.Add("SysDateTime", Type.GetType("System.String"));
        }

        #endregion
    }
}
