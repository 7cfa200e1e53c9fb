/*
 * Keeps one shared, timestamped message log for the message window and supplies the C1FlexGrid
 * column and cell-drawing helpers used by the account grids. Both MsgShowWin overloads rewrite the
 * static Message string, ask FormManager to open window 171, and push the whole log into it if
 * that window exists and is not disposed. CFGrid_AddCols adds columns one at a time and advances
 * the caller's column counter. The OwnerDrawCell handlers later find cells by the column names
 * given there, so names such as Result, Status or EmployeeFlag must match exactly. The nested
 * default classes hold the values the handlers compare against to mark changed cells.
 */
using System;


namespace FIXOMS.F100
{
    public class AcctMgmt
    {
        /// <summary>
        /// Shared log text for the message window. Both MsgShowWin overloads rewrite it and then
        /// send the full string to the window, so it holds every entry still kept, not just the
        /// latest one.
        /// </summary>
        public static string Message = "";

        /// <summary>
        /// 對界面訊息視窗發佈新訊息文字
        /// </summary>
        /// <param name="Msg">訊息</param>
        /// <param name="IsErrMsg">是否為錯誤訊息，默認：警訊</param>
        public static void MsgShowWin(string Msg, bool IsErrMsg)
        {
            // The newest entry goes first: the time, then the message with each double newline
            // turned into a line break plus indentation, then a blank line, then the older log.
            // Example: at 09:15:02, "A\n\nB" becomes "[09:15:02] A", then an indented line "B",
            // then the rest.
            Message = "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + Msg.Replace("\n\n", "\r\n          ") + "\r\n\r\n" + Message;
            // New text sits at the front, so cutting the tail drops the oldest entries. A
            // 3500-character log is cut to its first 2999 characters. The check runs after the new
            // entry is added, so after this overload the log is at most 3000 characters long.
            if (Message.Length > 3000) Message = Message.Substring(0, 2999); //超過文字長度，將截斷部份
            // Asks FormManager to open window 171 first. The check below still guards against the
            // window being null or disposed before the log is pushed to it.
            FormManager.Openfrm171(1);
            if (FormManager.Window171 != null && !FormManager.Window171.IsDisposed)
            {
                // The whole log is passed every time, together with the IsErrMsg flag.
                FormManager.Window171.LoadMsg(Global.Type.System, Message, IsErrMsg);
            };
        }


        /// <summary>
        /// 對界面訊息視窗發佈新訊息文字
        /// </summary>
        /// <param name="Msg">訊息</param>
        public static void MsgShowWin(string Msg)
        {
            // This overload appends at the end instead of prepending. Once the text passes 3000
            // characters, the oldest text at the start is cut before the next entry is added.
            if (Message.Length > 3000) Message = Message.Substring(Message.Length - 2999);
            // The entry is added at the end after a blank line, so the log reads oldest first. The
            // trim runs before this append, so the log can go past 3000 characters until the next
            // call. Example: a 3100-character log keeps its last 2999 characters, and then the new
            // entry is added.
            Message += "\r\n\r\n[" + DateTime.Now.ToString("HH:mm:ss") + "] " + Msg.Replace("\n\n", "\r\n          ");

            FormManager.Openfrm171(1);
            if (FormManager.Window171 != null && !FormManager.Window171.IsDisposed) {
                // Unlike the other overload, this call passes no error flag.
                FormManager.Window171.LoadMsg(Global.Type.System, Message);
            };
        }

        #region  CFGrid 格式
        /// <summary>
        /// Runs each util.CFGrid style setup on the grid, in order. The draw handlers below look
        /// styles up by name, such as "ChangedFild" or "Result" plus a cell value. They therefore
        /// depend on the grid already holding those styles when it draws.
        /// </summary>
        public static void CFGrid_CellStyle(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid0)
        {
            util.CFGrid.CS_Normal(c1FlexGrid0); //一般欄位
            util.CFGrid.CS_Result(c1FlexGrid0); //結果
            util.CFGrid.CS_AcctStatus(c1FlexGrid0); //訂單狀態
            util.CFGrid.CS_PassNettermCheck(c1FlexGrid0); //登錄檢查狀態
            util.CFGrid.CS_Side_X(c1FlexGrid0); //買賣
            util.CFGrid.CS_DMA_Manual_B(c1FlexGrid0); //設定/不設定
            util.CFGrid.CS_DMA_Manual_X(c1FlexGrid0); //手動/自動
        }

        /// <summary>
        /// Uses the column name as its caption too, then passes the call to the full overload.
        /// </summary>
        public static void CFGrid_AddCols(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0, ref int ColNo, string Name0, bool Visible0, int Width0)
        {
            string Caption0 = Name0;
            CFGrid_AddCols(C1FlexGrid0, ref ColNo, Caption0, Name0, Visible0, Width0);
        }
        /// <summary>
        /// Appends one column at the end and moves ColNo to its index. The caller must start ColNo
        /// at the index of the current last column and pass the same variable on each call.
        /// Example: with only the fixed column 0, ColNo = 0 makes the new column index 1.
        /// </summary>
        public static void CFGrid_AddCols(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0, ref int ColNo, string Caption0, string Name0, bool Visible0, int Width0)
        {
            try
            {
                C1FlexGrid0.Cols.Add();
                ColNo += 1;
                C1FlexGrid0.Cols[ColNo].Caption = Caption0;
                C1FlexGrid0.Cols[ColNo].Name = Name0;
                C1FlexGrid0.Cols[ColNo].Visible = Visible0;
                // A negative width selects the default of 80. Zero is kept as given.
                if (Width0 >= 0)
                    C1FlexGrid0.Cols[ColNo].Width = Width0;
                else
                    C1FlexGrid0.Cols[ColNo].Width = 80;
                C1FlexGrid0.Cols[ColNo].AllowEditing = false;
                C1FlexGrid0.Cols[ColNo].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                C1FlexGrid0.Cols[ColNo].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                // Every column starts read-only, left-aligned and typed as string. The switch
                // below overrides the type, alignment and format for known names.
                C1FlexGrid0.Cols[ColNo].DataType = System.Type.GetType("System.String");

                try
                {
                    // Example: an OrdersLimit column holding 1234567 is shown right-aligned as
                    // 1,234,567. LogDate and UpdateTime show year/month/day with a 24-hour time.
                    // Any other name stays a plain string.
                    switch (Name0)
                    {
                        case "OrderLimit":
                        case "OrdersLimit":
                            C1FlexGrid0.Cols[ColNo].DataType = System.Type.GetType("System.Int32");
                            C1FlexGrid0.Cols[ColNo].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                            C1FlexGrid0.Cols[ColNo].Format = "#,##0";
                            break;

                        case "LogDate":
                        case "UpdateTime":
                            C1FlexGrid0.Cols[ColNo].DataType = System.Type.GetType("System.DateTime");
                            C1FlexGrid0.Cols[ColNo].Format = "yyyy/MM/dd HH:mm:ss";
                            break;

                    }

                }
                catch (Exception ex)
                {
                    // A failure while applying the special format is logged, and the column keeps
                    // its string settings.
                    Global.loggerLog.Info(ex.ToString());
                }

            }
            catch (Exception ex)
            {
                // Any failure is logged at Info level and swallowed. ColNo may already have been
                // advanced if Add succeeded.
                Global.loggerLog.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Draw handler that pairs with BrhAuth_Default. It shows names in place of Result and role
        /// codes, and it marks EmployeeFlag and ConfigFlag cells whose values differ from the
        /// defaults. It changes only the text and style used for the cell being drawn.
        /// </summary>
        public static void CFGrid_OwnerDrawCell_BrhAuth(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)sender; //取得是從那個 Grid 呼叫的
                if (e.Row < g.Rows.Fixed) //如果自訂 style 的欄位位置<Fixed列，則不執行
                    return;

                string ColName = g.Cols[e.Col].Name; //欄位的名稱
                if (g[e.Row, ColName] == null) //欄位位置的值不存在，則結束
                    return;

                string styleNameKey = "";
                switch (ColName)
                {
                    case "Result": //訊息結果
                        // Shows the mapped name instead of the stored code. The style key joins
                        // the column name and the code, so a stored 1 gives "Result1". If no style
                        // has that key, the cell keeps its normal style.
                        e.Text = util.Mapping.Result_Info(g[e.Row, "Result"].ToString()).Name;
                        styleNameKey = ColName + g[e.Row, "Result"].ToString();
                        if (g.Styles[styleNameKey] != null)
                        {
                            e.Style = g.Styles[styleNameKey];
                        }
                        break;

                    case "Role": //角色代號
                        e.Text = util.Mapping.Role_Info(g[e.Row, "Role"].ToString()).Name; //角色代號
                        break;

                    case "TYPE": //角色設定類型
                        // TYPE values are mapped through the same role table as Role.
                        e.Text = util.Mapping.Role_Info(g[e.Row, "TYPE"].ToString()).Name; //角色代號
                        break;

                    case "EmployeeFlag":
                        // Compared as text with the default "Y", so a cell holding "N" is drawn
                        // with the ChangedFild style.
                        if (g[e.Row, "EmployeeFlag"].ToString() != BrhAuth_Default.EmployeeFlag())
                        {//改為非預設值的欄位，設為紅色底
                            e.Style = g.Styles["ChangedFild"];
                        }
                        break;

                    case "ConfigFlag":
                        // Here the default is "N", so "Y" is the value that gets marked.
                        if (g[e.Row, "ConfigFlag"].ToString() != BrhAuth_Default.ConfigFlag())
                        {//改為非預設值的欄位，設為紅色底
                            e.Style = g.Styles["ChangedFild"];
                        }
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // Errors while drawing are logged and swallowed, so the exception does not leave
                // the handler.
                Global.loggerLog.Info(ex.ToString());
            }
        }
        /// <summary>
        /// General draw handler. It replaces the codes in the Result, PassNettermCheck, Side and
        /// DMA_Manual columns with mapped names and picks styles keyed by the column name plus the
        /// value.
        /// </summary>
        public static void CFGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)sender; //取得是從那個 Grid 呼叫的
                if (e.Row < g.Rows.Fixed) //如果自訂 style 的欄位位置<Fixed列，則不執行
                    return;

                string ColName = g.Cols[e.Col].Name; //欄位的名稱
                if (g[e.Row, ColName] == null) //欄位位置的值不存在，則結束
                    return;

                string styleNameKey = "";
                switch (ColName)
                {
                    case "Result": //訊息結果
                        e.Text = util.Mapping.Result_Info(g[e.Row, ColName].ToString()).Name;
                        styleNameKey = ColName + g[e.Row, ColName].ToString();
                        if (g.Styles[styleNameKey] != null)
                        {
                            e.Style = g.Styles[styleNameKey];
                        }
                        break;

                    case "PassNettermCheck": //PassNettermCheck - 登錄檢查狀態
                        e.Text = util.Mapping.PassNettermCheck_Info(g[e.Row, "PassNettermCheck"].ToString()).Name;
                        styleNameKey = "PassNettermCheck" + g[e.Row, "PassNettermCheck"].ToString();
                        // Styles the whole row by its check status: a value of 1 uses
                        // "PassNettermCheck1". Every cell in that row takes the style, not just
                        // this one.
                        g.Rows[e.Row].Style = g.Styles[styleNameKey]; //整Row字的style
                        break;

                    case "Side": //Side
                        e.Text = util.Mapping.Side_X_Info(g[e.Row, "Side"].ToString()).Name;
                        // The key gets an "_X" suffix to match the _X mapping used for the text: a
                        // Side of 1 looks up "Side1_X".
                        styleNameKey = ColName + g[e.Row, "Side"].ToString() + "_X";
                        if (g.Styles[styleNameKey] != null)
                        {
                            e.Style = g.Styles[styleNameKey];
                        }
                        break;

                    case "DMA_Manual": //引進Limiter - 設定手動 自動
                        e.Text = util.Mapping.DMA_Manual_X_Info(g[e.Row, "DMA_Manual"].ToString()).Name;
                        // Same scheme as Side: a DMA_Manual of 1 looks up "DMA_Manual1_X".
                        styleNameKey = ColName + g[e.Row, "DMA_Manual"].ToString() + "_X";
                        if (g.Styles[styleNameKey] != null)
                        {
                            e.Style = g.Styles[styleNameKey];
                        }
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }
        /// <summary>
        /// Draw handler that pairs with AcctCIAN_Default. It maps Result and Status codes to names,
        /// colours whole rows by Status, and marks CompSubID and TscdCheckYN cells that differ from
        /// their defaults.
        /// </summary>
        public static void CFGrid_OwnerDrawCell_AcctCIAN(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)sender; //取得是從那個 Grid 呼叫的
                if (e.Row < g.Rows.Fixed) //如果自訂 style 的欄位位置<Fixed列，則不執行
                    return;

                string ColName = g.Cols[e.Col].Name; //欄位的名稱
                if (g[e.Row, ColName] == null) //欄位位置的值不存在，則結束
                    return;

                string styleNameKey = "";
                switch (ColName)
                {
                    case "Result": //訊息結果
                        e.Text = util.Mapping.Result_Info(g[e.Row, "Result"].ToString()).Name;
                        styleNameKey = ColName + g[e.Row, "Result"].ToString();
                        if (g.Styles[styleNameKey] != null)
                        {
                            e.Style = g.Styles[styleNameKey];
                        }
                        break;

                    case "Status":
                        e.Text = util.Mapping.AcctStatus_Info(g[e.Row, ColName].ToString()).Name;
                        // The key carries an "Acct" prefix: a Status of 2 gives "AcctStatus2".
                        // That style is applied to the whole row.
                        styleNameKey = "Acct" + ColName + g[e.Row, ColName].ToString();
                        g.Rows[e.Row].Style = g.Styles[styleNameKey]; //整Row字的style

                        break;

                    case "CompSubID":
                        // Compared as text with the default "1". Any other value, such as "2", is
                        // drawn with the ChangedFild style.
                        if (g[e.Row, "CompSubID"].ToString() != AcctCIAN_Default.CompSubID())
                        {//改為非預設值的欄位，設為紅色底
                            e.Style = g.Styles["ChangedFild"];
                        }
                        break;

                    case "TscdCheckYN":
                        // Only the default "Y" stays plain. "N" or any other text is marked.
                        if (g[e.Row, "TscdCheckYN"].ToString() != AcctCIAN_Default.TscdCheckYN())
                        {//改為非預設值的欄位，設為紅色底
                            e.Style = g.Styles["ChangedFild"];
                        }
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }
        #endregion


        /// <summary>
        /// 此ReplicateAcctCIAN的預設值
        /// </summary>
        public class AcctCIAN_Default
        {
            /// <summary>
            /// These values are what the AcctCIAN draw handler treats as unchanged. Editing them
            /// changes which cells are shown with the ChangedFild style.
            /// </summary>
            public static string CompSubID()
            {
                return "1";
            }
            public static string TscdCheckYN()
            {
                return "Y";
            }
        }//AcctCIAN_Default

        /// <summary>
        /// 複製行號權限的預設值
        /// </summary>
        public class BrhAuth_Default
        {
            /// <summary>
            /// These values are what the BrhAuth draw handler treats as unchanged. A change here
            /// changes which EmployeeFlag and ConfigFlag cells are marked.
            /// </summary>
            public static string EmployeeFlag()
            {
                return "Y";
            }
            public static string ConfigFlag()
            {
                return "N";
            }
        }


    }//AcctMgmt

}
