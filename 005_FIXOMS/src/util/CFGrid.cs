/*
 * Sets up C1FlexGrid grids: it registers named cell styles, configures columns, selects or scrolls
 * rows, and writes grid rows to tab-separated text files with an .xls name. Most style methods
 * scan the characters '0' through 'z', ask a Mapping lookup for each one's name and colors, and
 * add a style named prefix plus character for every code that has a name. Export runs from the
 * wrapper methods, which pick selected or all rows and a target folder code, into
 * GridRow_ExportExcel. That method builds the visible column list and file path, then has
 * Exl_strAdd turn each row into one tab-joined line. The working methods are static and touch only
 * the grid passed in and the Global paths, colors and loggers.
 */
using System;
using System.Linq;
using System.Text;

using C1.Win.C1FlexGrid;

namespace FIXOMS.util
{
    /// <summary>
    /// Holds only static helpers, so the instance constructor below creates an object with no
    /// state.
    /// </summary>
    public class CFGrid
    {
        public CFGrid()
        {
        }

        /// <summary>
        /// Adds the fixed, non-code styles to one grid's style collection. Styles belong to a grid,
        /// so each grid that uses these names needs this call first.
        /// </summary>
        public static void CS_Normal(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;

            // Clearing the ForeColor element makes the Highlight style fall back to its inherited
            // fore color, while its background becomes Khaki.
            c1FlexGrid0.Styles["Highlight"].Clear(StyleElementFlags.ForeColor);
            c1FlexGrid0.Styles["Highlight"].BackColor = System.Drawing.Color.Khaki;

            // Cells given the NoCheck style draw only their text, not images or check boxes,
            // because Display is TextOnly.
            cs = c1FlexGrid0.Styles.Add("NoCheck");
            cs.Display = DisplayEnum.TextOnly;

            //Normal
            cs = c1FlexGrid0.Styles.Add("Normal");
            // Normal, Error and the three side styles take their colors from Global.Color; the
            // side styles share the Normal background and differ only in text color.
            cs.ForeColor = Global.Color.Normal_F;
            cs.BackColor = Global.Color.Normal_B;
            //Error
            cs = c1FlexGrid0.Styles.Add("Error");
            cs.ForeColor = Global.Color.Error_F;
            cs.BackColor = Global.Color.Error_B;
            //Side Buy
            cs = c1FlexGrid0.Styles.Add("Buy");
            cs.ForeColor = Global.Color.Buy_F;
            cs.BackColor = Global.Color.Normal_B;
            //Side Sell
            cs = c1FlexGrid0.Styles.Add("Sell");
            cs.ForeColor = Global.Color.Sell_F;
            cs.BackColor = Global.Color.Normal_B;
            //Side SellShort
            cs = c1FlexGrid0.Styles.Add("SellShort");
            cs.ForeColor = Global.Color.SellShort_F;
            cs.BackColor = Global.Color.Normal_B;


            //ChangedFildRow
            cs = c1FlexGrid0.Styles.Add("ChangedFildRow");
            cs.BackColor = System.Drawing.Color.Cyan;

            //ChangedFild
            cs = c1FlexGrid0.Styles.Add("ChangedFild");
            cs.BackColor = System.Drawing.Color.Yellow;

            //Reject
            cs = c1FlexGrid0.Styles.Add("Reject");
            cs.BackColor = System.Drawing.Color.MistyRose;


            //SideType_L
            cs = c1FlexGrid0.Styles.Add("SideType_L");
            cs.ForeColor = System.Drawing.Color.Navy;

            //SideType_S
            cs = c1FlexGrid0.Styles.Add("SideType_S");
            cs.ForeColor = System.Drawing.Color.Purple;
            cs.BackColor = System.Drawing.Color.Lavender;


            //Trader
            cs = c1FlexGrid0.Styles.Add("Trader0");
            cs.BackColor = System.Drawing.Color.White;
            
            cs = c1FlexGrid0.Styles.Add("Trader1");
            cs.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Adds one style per account-status code. The name is built as "AcctStatus" plus the
        /// character, so if code '2' has a name, the style "AcctStatus2" gets that code's fore and
        /// back colors.
        /// </summary>
        public static void CS_AcctStatus(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            // The char loop runs from '0' (0x30) to 'z' (0x7A), which is 75 characters: the
            // digits, the punctuation between them and the letters, and both letter cases.
            for (char ch = '0'; ch <= 'z'; ch++)
            {
                Name = Mapping.AcctStatus_Info(ch).Name;
                // A code whose Name is null or empty gets no style, so only codes the lookup knows
                // reach the grid.
                if (Name == null || Name == "") continue;

                // The style name is built only after the Name check, unlike in some sibling
                // methods, so nothing is built for skipped codes.
                CS_Name = "AcctStatus" + ch.ToString();
                // The lookup is called again for each color, three calls per character in total.
                colF = Mapping.AcctStatus_Info(ch).ColorFore;
                colB = Mapping.AcctStatus_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds styles for the B table of DMA/manual codes, named "DMA_Manual" plus the character
        /// plus "_B". For example, '1' gives "DMA_Manual1_B".
        /// </summary>
        public static void CS_DMA_Manual_B(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                // The name is built before the Name check, and the result is discarded when the
                // code is skipped.
                CS_Name = "DMA_Manual" + ch.ToString() + "_B";

                Name = Mapping.DMA_Manual_B_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.DMA_Manual_B_Info(ch).ColorFore;
                colB = Mapping.DMA_Manual_B_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Same as CS_DMA_Manual_B, but it reads the X lookup and appends "_X", so both sets of
        /// names can sit in one grid without clashing.
        /// </summary>
        public static void CS_DMA_Manual_X(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "DMA_Manual" + ch.ToString() + "_X";

                Name = Mapping.DMA_Manual_X_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.DMA_Manual_X_Info(ch).ColorFore;
                colB = Mapping.DMA_Manual_X_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds an "OrdStatus" plus character style for each order-status code that the lookup
        /// names.
        /// </summary>
        public static void CS_OrdStatus(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "OrdStatus" + ch.ToString();

                Name = Mapping.OrdStatus_Info(ch).Name;
                if (Name == null || Name == "") continue;
                
                colF = Mapping.OrdStatus_Info(ch).ColorFore;
                colB = Mapping.OrdStatus_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds position lock-status styles. It reads the lookup under Mapping.Pos, and each style
        /// is named "LockStatus" plus the code.
        /// </summary>
        public static void CS_LockStatus(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                Name = Mapping.Pos.LockStatus_Info(ch).Name;
                if (Name == null || Name == "") continue;

                CS_Name = "LockStatus" + ch.ToString();
                colF = Mapping.Pos.LockStatus_Info(ch).ColorFore;
                colB = Mapping.Pos.LockStatus_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds lock-channel styles from the Mapping.Pos lookup, named "LockChannel" plus the code.
        /// </summary>
        public static void CS_LockChannel(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "LockChannel" + ch.ToString();

                Name = Mapping.Pos.LockChannel_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.Pos.LockChannel_Info(ch).ColorFore;
                colB = Mapping.Pos.LockChannel_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds a "PassNettermCheck" plus character style for every code that has a name.
        /// </summary>
        public static void CS_PassNettermCheck(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                Name = Mapping.PassNettermCheck_Info(ch).Name;
                if (Name == null || Name == "") continue;

                CS_Name = "PassNettermCheck" + ch.ToString();
                colF = Mapping.PassNettermCheck_Info(ch).ColorFore;
                colB = Mapping.PassNettermCheck_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        


        /// <summary>
        /// Builds its styles from the same Side_Info lookup as CS_Side, but prefixes them
        /// "LegSide". The colors are the same and only the name differs.
        /// </summary>
        public static void CS_LegSide(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "LegSide" + ch.ToString();

                Name = Mapping.Side_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.Side_Info(ch).ColorFore;
                colB = Mapping.Side_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Also uses Side_Info, with the prefix "LegSide_2", so code '1' becomes "LegSide_21". Name
        /// and character run together with no separator.
        /// </summary>
        public static void CS_LegSide_2(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "LegSide_2" + ch.ToString();

                Name = Mapping.Side_Info(ch).Name;
                if (Name == null || Name == "") continue;
                
                colF = Mapping.Side_Info(ch).ColorFore;
                colB = Mapping.Side_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }


        


        /// <summary>
        /// Adds "Side" plus code styles from Side_Info. CS_LegSide and CS_LegSide_2 make copies of
        /// these same colors under other names.
        /// </summary>
        public static void CS_Side(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "Side" + ch.ToString();

                Name = Mapping.Side_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.Side_Info(ch).ColorFore;
                colB = Mapping.Side_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Uses its own Side_X_Info lookup, so these colors can differ from the plain side styles.
        /// The names end in "_X", for example "Side1_X".
        /// </summary>
        public static void CS_Side_X(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "Side" + ch.ToString() + "_X";

                Name = Mapping.Side_X_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.Side_X_Info(ch).ColorFore;
                colB = Mapping.Side_X_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Like CS_Side_X, but it reads Side_SS_Info and appends "_SS".
        /// </summary>
        public static void CS_Side_SS(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "Side" + ch.ToString() + "_SS";

                Name = Mapping.Side_SS_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.Side_SS_Info(ch).ColorFore;
                colB = Mapping.Side_SS_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds "Warn" plus character styles for each warning code that has a name.
        /// </summary>
        public static void CS_Warn(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "Warn" + ch.ToString();

                Name = Mapping.Warn_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.Warn_Info(ch).ColorFore;
                colB = Mapping.Warn_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds "OrdType" plus character styles for each order-type code that has a name.
        /// </summary>
        public static void CS_OrdType(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "OrdType" + ch.ToString();

                Name = Mapping.OrdType_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.OrdType_Info(ch).ColorFore;
                colB = Mapping.OrdType_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds "ExecType" plus character styles for each execution-type code that has a name.
        /// </summary>
        public static void CS_ExecType(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "ExecType" + ch.ToString();

                Name = Mapping.ExecType_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.ExecType_Info(ch).ColorFore;
                colB = Mapping.ExecType_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds "ERStatus" plus character styles for each code that ERStatus_Info names.
        /// </summary>
        public static void CS_ERStatus(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                CS_Name = "ERStatus" + ch.ToString();

                Name = Mapping.ERStatus_Info(ch).Name;
                if (Name == null || Name == "") continue;

                colF = Mapping.ERStatus_Info(ch).ColorFore;
                colB = Mapping.ERStatus_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds "Result" plus character styles, checking the Name before it builds the style name.
        /// </summary>
        public static void CS_Result(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                Name = Mapping.Result_Info(ch).Name;
                if (Name == null || Name == "") continue;

                CS_Name = "Result" + ch.ToString();
                colF = Mapping.Result_Info(ch).ColorFore;
                colB = Mapping.Result_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds allocation-status styles from the Mapping.Alloc lookup, named "AllocStatus" plus
        /// the code.
        /// </summary>
        public static void CS_AllocStatus(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                Name = Mapping.Alloc.AllocStatus_Info(ch).Name;
                if (Name == null || Name == "") continue;

                CS_Name = "AllocStatus" + ch.ToString();
                colF = Mapping.Alloc.AllocStatus_Info(ch).ColorFore;
                colB = Mapping.Alloc.AllocStatus_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds allocation transaction-type styles from Mapping.Alloc, named "AllocTransType" plus
        /// the code.
        /// </summary>
        public static void CS_AllocTransType(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                Name = Mapping.Alloc.AllocTransType_Info(ch).Name;
                if (Name == null || Name == "") continue;

                CS_Name = "AllocTransType" + ch.ToString();
                colF = Mapping.Alloc.AllocTransType_Info(ch).ColorFore;
                colB = Mapping.Alloc.AllocTransType_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Adds "TSCDAct" plus character styles for each code that TSCDAct_Info names.
        /// </summary>
        public static void CS_TSCDAct(C1FlexGrid c1FlexGrid0)
        {
            CellStyle cs;
            string CS_Name;
            string Name;
            System.Drawing.Color colF;
            System.Drawing.Color colB;

            for (char ch = '0'; ch <= 'z'; ch++)
            {
                Name = Mapping.TSCDAct_Info(ch).Name;

                if (Name == null || Name == "") continue;

                CS_Name = "TSCDAct" + ch.ToString();
                colF = Mapping.TSCDAct_Info(ch).ColorFore;
                colB = Mapping.TSCDAct_Info(ch).ColorBack;

                cs = c1FlexGrid0.Styles.Add(CS_Name);
                cs.ForeColor = colF;
                cs.BackColor = colB;
            }
        }

        /// <summary>
        /// Sets up one column by index: caption, name, visibility and width. It also makes the
        /// column read-only, left-aligned and string-typed. Any exception, such as an index past
        /// the column count, is logged and the call returns without rethrowing, so the column may
        /// be partly set.
        /// </summary>
        public static void Cols_Default(ref C1FlexGrid Grid0, int ColNo, string Caption0, string Name0, bool Visible0, int Width0)
        {
            try
            {
                // Exl_strAdd later looks up cells by Name, so the name given here is the key used
                // when exporting.
                Grid0.Cols[ColNo].Caption = Caption0;
                Grid0.Cols[ColNo].Name = Name0;
                Grid0.Cols[ColNo].Visible = Visible0;
                // A negative width means "use the default", so -1 gives 80, while 0 is kept as a
                // zero width.
                if (Width0 >= 0) Grid0.Cols[ColNo].Width = Width0; else Grid0.Cols[ColNo].Width = 80;
                Grid0.Cols[ColNo].AllowEditing = false;
                Grid0.Cols[ColNo].TextAlignFixed = TextAlignEnum.LeftCenter;
                Grid0.Cols[ColNo].TextAlign = TextAlignEnum.LeftCenter;
                Grid0.Cols[ColNo].DataType = typeof(string);
            }
            catch (Exception ex)
            {                
                Global.loggerLog.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Gives the named columns a Cornsilk header and an Info-colored data area. A name that the
        /// grid lacks is skipped by the null checks, and a null array throws, which is caught and
        /// logged.
        /// </summary>
        public static void Cols_SetColor(ref C1FlexGrid Grid0, string[] ColNames)
        {
            try
            {
                // An empty array returns at once and leaves the grid unchanged.
                if (ColNames.Length == 0) return;

                foreach (string ColName in ColNames)
                {
                    if (Grid0.Cols[ColName] != null) Grid0.Cols[ColName].StyleFixed.BackColor = System.Drawing.Color.Cornsilk;
                    if (Grid0.Cols[ColName] != null) Grid0.Cols[ColName].Style.BackColor = System.Drawing.SystemColors.Info;
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Marks every data row as selected. The loop starts at Rows.Fixed so the header rows keep
        /// their state.
        /// </summary>
        public static void RowSelectAll(C1FlexGrid c1FlexGrid0)
        {
            for (int i = c1FlexGrid0.Rows.Fixed; i < c1FlexGrid0.Rows.Count; i++)
            {
                c1FlexGrid0.Rows[i].Selected = true;
            }
        }

        /// <summary>
        /// Clears the selection flag on every data row and leaves the fixed rows alone.
        /// </summary>
        public static void RowSelectNone(C1FlexGrid c1FlexGrid0)
        {
            for (int i = c1FlexGrid0.Rows.Fixed; i < c1FlexGrid0.Rows.Count; i++)
            {
                c1FlexGrid0.Rows[i].Selected = false;
            }
        }

        /// <summary>
        /// Scrolls the grid so that column 0 and row 0 are at the top-left. This changes only the
        /// view, not the cursor or the selection.
        /// </summary>
        public static void RowMoveFirst(C1FlexGrid c1FlexGrid0)
        {
            //First
			c1FlexGrid0.LeftCol = 0;
			c1FlexGrid0.TopRow = 0;
        }

        /// <summary>
        /// Picks the export source for GridRow_ExportExcel: the grid's selected rows, or its whole
        /// Rows collection.
        /// </summary>
        public enum RowSelAll {Selected = 0, ALL = 1, };
        /// <summary>
        /// Exports the selected rows to the '1' folder (Global.P80_ExportToday), using PathSubName0
        /// as the file-name head, and then tries to open the file in Excel.
        /// </summary>
        public static void GridExportExcel(ref C1FlexGrid c1FlexGrid0, string PathSubName0)
        {
            try
            {
                string Msg = "";
                string path = "";
                if (GridRow_ExportExcel(ref c1FlexGrid0, RowSelAll.Selected, '1', PathSubName0, "", ref Msg, ref path))
                {
                    // This runs only after a successful export. If Excel cannot open the file, a
                    // message box gives the saved path and the reason that
                    // Common.OpenBy_OfficeExcel put in Msg.
                    if (!Common.OpenBy_OfficeExcel(path, ref Msg))
                    {
                        LogUtil.Msg.MsgBoxLog("Export ok. path : " + path + "\n\n but " + Msg, LogUtil.Msg.LogType.Info);                        
                    }
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Same as GridExportExcel but with RowSelAll.ALL, so every row in the grid's Rows
        /// collection is written.
        /// </summary>
        public static void GridExportExcelALL(ref C1FlexGrid c1FlexGrid0, string PathSubName0)
        {
            try
            {                
                string Msg = "";
                string path = "";
                if (GridRow_ExportExcel(ref c1FlexGrid0, RowSelAll.ALL, '1', PathSubName0, "", ref Msg, ref path))
                {
                    if (!Common.OpenBy_OfficeExcel(path, ref Msg))
                    {
                        LogUtil.Msg.MsgBoxLog("Export ok. path : " + path + "\n\n but " + Msg, LogUtil.Msg.LogType.Info);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Writes all rows to the '2' folder (Global.P920_LogExcel), with both a head and a tail in
        /// the file name. The file is not opened and the success result is dropped.
        /// </summary>
        public static void GridRowALL_ExportExcel(ref C1FlexGrid c1FlexGrid0, string PathSubNameHead0, string PathSubNameTail0)
        {
            string Msg = "";
            string path = "";
            GridRow_ExportExcel(ref c1FlexGrid0, RowSelAll.ALL, '2', PathSubNameHead0, PathSubNameTail0, ref Msg, ref path);
        }

        /// <summary>
        /// Writes the selected rows to the '2' folder, with a head and a tail in the file name, and
        /// does not open the file.
        /// </summary>
        public static void GridRowSel_ExportExcel(ref C1FlexGrid c1FlexGrid0, string PathSubNameHead0, string PathSubNameTail0)
        {
            string Msg = "";
            string path = "";

            //Selected row 또는 all grid row 적용 가능.
            GridRow_ExportExcel(ref c1FlexGrid0, RowSelAll.Selected, '2', PathSubNameHead0, PathSubNameTail0, ref Msg, ref path);
        }

        /// <summary>
        /// Writes rows as tab-separated text in UTF-16 to a generated .xls path and returns true on
        /// success. It returns false when there are no rows, more than 10000 rows, or no visible
        /// columns, or when any exception is logged. On success, path holds the written file so the
        /// caller can open it.
        /// </summary>
        public static bool GridRow_ExportExcel(ref C1FlexGrid c1FlexGrid0, RowSelAll RowSelAll0, char PathDir, string PathSubNameHead0, string PathSubNameTail0, ref string Msg, ref string path)
        {
            try
            {
                RowCollection rows;
                // Rows.Selected holds only the selected rows, while Rows also includes the fixed
                // rows. In ALL mode those fixed rows go through Exl_strAdd like data rows.
                if (RowSelAll0 == RowSelAll.Selected) rows = c1FlexGrid0.Rows.Selected; else rows = c1FlexGrid0.Rows;                   
                // An empty row set stops the export before any file is created.
                if (rows.Count == 0)
                {
                    Global.loggerClientActionlog.Warn(Msg);
                    return false;
                }
                // Exactly 10000 rows are still allowed; 10001 shows the message and stops.
                if (rows.Count > 10000)
                {
                    Msg = "Rows should be less then 10000. Please filter the data.";
                    Global.loggerClientActionlog.Warn(Msg);
                    System.Windows.Forms.MessageBox.Show(Msg, "Info", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return false;
                }
                               

                //Column Ready
                if (c1FlexGrid0.Cols.Count <= 0)
                {
                    // A grid with no columns at all shows numbered message (1), which sets it
                    // apart from the all-hidden case that shows (2).
                    Msg = "No Columns to Export. (1)";
                    Global.loggerClientActionlog.Info(Msg);
                    System.Windows.Forms.MessageBox.Show(Msg, "Info", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return false;
                }

                string strCols = "";
                string strCaptions = "";
                // Only visible columns are exported. Names and captions are joined with tab
                // characters (char 9) in the same order, so values and captions line up.
                for (int i = 0; i < c1FlexGrid0.Cols.Count; i++)
                {
                    if (c1FlexGrid0.Cols[i].Visible)
                    {                        
                        strCols += c1FlexGrid0.Cols[i].Name + System.Convert.ToChar(9).ToString();
                        strCaptions += c1FlexGrid0.Cols[i].Caption + System.Convert.ToChar(9).ToString();
                    }
                }
                // This trims the trailing tab. For example, "Side\tQty\t" becomes "Side\tQty". An
                // empty result means no column is visible.
                if (strCols.Length >= 1)
                {
                    strCols = strCols.Substring(0, strCols.Length - 1);
                    strCaptions = strCaptions.Substring(0, strCaptions.Length - 1);
                }
                else
                {
                    Msg = "No Columns to Export. (2)";
                    Global.loggerClientActionlog.Info(Msg);
                    System.Windows.Forms.MessageBox.Show(Msg, "Info", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return false;
                }


                
                string fileName = "";
                // Head and tail are trimmed, so a tail of spaces counts as empty and adds no "_"
                // part.
                PathSubNameHead0 = PathSubNameHead0.Trim();
                PathSubNameTail0 = PathSubNameTail0.Trim();
                // For example, head "Order" at 14:05:09.3 with no tail gives
                // "Order_14-05-09-3.xls". The tenths of a second keep repeated exports within the
                // same second apart.
                fileName = PathSubNameHead0 + "_" + DateTime.Now.ToString("HH-mm-ss-f");
                if (PathSubNameTail0.Length > 0) fileName = fileName + "_" + PathSubNameTail0;
                fileName += ".xls";
                // '1' and '2' choose the target folder. Any other PathDir leaves path as the
                // caller passed it in.
                switch (PathDir)
                {
                    case '1':
                        path = Global.P80_ExportToday + System.IO.Path.DirectorySeparatorChar + fileName;
                        break;
                    case '2':
                        path = Global.P920_LogExcel + System.IO.Path.DirectorySeparatorChar + fileName;
                        break;
                }

                //기록
                System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                // The writer uses Encoding.Unicode, so the file is UTF-16 with a byte-order mark,
                // which lets Excel read the text as tab-delimited columns.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.Unicode);
                string line = strCaptions;//헤더                
                // A caption line is written only for the Selected mode. In ALL mode, any header
                // text comes from the fixed rows that are part of Rows.
                if (RowSelAll0 == RowSelAll.Selected) sw.WriteLine(line);

                Global.loggerLog.Info("[GridRow_ExportExcel]");
                
                line = "";
                // Each row becomes one line, and the column order follows strCols.
                for (int i = 0; i < rows.Count; i++)
                {
                    Exl_strAdd(strCols, rows[i], ref line);
                    sw.WriteLine(line);
                }

                // Closing the writer flushes the buffered text to the file before true is
                // returned.
                sw.Close();
                fs.Close();

                return true;
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Builds one export line from a row. Cells are looked up by the tab-separated column
        /// names, and each value is followed by a tab, so the line ends with a tab. strLine0 is
        /// reset first, so nothing from the previous row carries over.
        /// </summary>
        public static void Exl_strAdd(string ColNames0, Row row0, ref string strLine0)
        {
            strLine0 = "";

            // The names are split on the same char 9 that GridRow_ExportExcel joined them with.
            string[] sCols = ColNames0.Split(Convert.ToChar(9));

            if (sCols.Length == 0) return;

            string sCol = "";
            string val = "";                
            for (int j = 0; j < sCols.Length; j++)
            {
                sCol = sCols[j].Trim();
                // Empty pieces write an empty cell and its tab, so an unnamed visible column
                // keeps later values under their captions.
                if (sCol.Length <= 0) { strLine0 += Convert.ToChar(9).ToString(); continue; }
                // A null cell becomes an empty string. Other values are converted to text and
                // trimmed.
                if (row0[sCol] != null) val = row0[sCol].ToString().Trim(); else val = "";
                // The listed ID and name columns are wrapped as a formula string, so "0001188"
                // becomes ="0001188".
                switch (sCol)
                {
                    case "OrderID":
                    case "OrderIDSrc":
                    case "OMSOrderID":
                    case "SecOrderID":
                    case "ExOrderID":
                    case "ClOrdID":
                    case "OrigClOrdID":
                    case "CompID":
                    case "ConfigID":
                    case "CompSubID":
                    case "CompName":
                    case "TraderName":
                    case "SenderCompID":
                    case "SenderSubID":
                    case "OnBehalfOfCompID":
                    case "OnBehalfOfSubID":
                    case "DeliverToCompID":
                    case "DeliverToSubID":
                    case "TargetCompID":
                    case "BrokerID":
                    case "Account":
                    case "QFIINo":
                    case "ClientCode":
                    case "SalesID":
                    case "SS_SalesID":
                    case "StockID":
                    case "Symbol":
                    case "IDSource":
                    case "SecurityID":
                    case "Message":
                        //숫자 텍스트 타입 지원 엑셀 연동 : 예) "=" "01" "0." "02" "0." "0001188" ""  (속이 엑셀에선 엑셀은 꼭 더블 쿼테이션(")을 명시 해 줘야함.
                        //실제 파일라인: ="01","0.","02","0.","0001188"                                           
                        val = "=\"" + val + "\"";                                                             
                        break;                        
                }
                // Only values of length 0 or 1, such as the raw code "1" in a Side column, are
                // swapped for the lookup's Name. Wrapped columns are always at least 3 characters
                // long (="" at the least), so they never reach this step.
                if (val.Length <= 1)
                {
                    switch (sCol)
                    {
                        case "AllocStatus":
                            val = Mapping.Alloc.AllocStatus_Info(val).Name;
                            break;
                        case "AllocTransType":
                            val = Mapping.Alloc.AllocTransType_Info(val).Name;
                            break;
                        case "ExecType":
                            val = Mapping.ExecType_Info(val).Name;
                            break;
                        case "LockStatus":
                            val = Mapping.Pos.LockStatus_Info(val).Name;
                            break;
                        case "OrdStatus":
                            val = Mapping.OrdStatus_Info(val).Name;
                            break;
                        case "OrdType":
                            val = Mapping.OrdType_Info(val).Name;
                            break;
                        case "PassNettermCheck":
                            val = Mapping.PassNettermCheck_Info(val).Name;
                            break;
                        case "Result":
                            val = Mapping.Result_Info(val).Name;
                            break;
                        case "Side":
                            val = Mapping.Side_Info(val).Name;
                            break;
                        case "TYPE":
                            val = Mapping.Role_Info(val).Name;
                            break;
                        case "TradeType":
                            val = Mapping.COMPANY.TradeType_Info(val).Name;
                            break;
                        default:
                            break;
                    }
                }

                // Every value, empty ones included, adds its tab, so the cells line up with the
                // caption line.
                strLine0 += val + Convert.ToChar(9).ToString();
            }            
        }
    }
}
