/*
 * Static helpers for a trading client. They turn raw commodity symbols into commodity, month,
 * strike and call/put parts, and turn those parts back into symbols and display codes. Other
 * helpers map symbols between two coded formats, look up quote prices by hot-key names and move
 * them by ticks, pick price format strings, mask personal data, marshal error messages to the main
 * form, and check position limits before an order goes out. MonthDecode is the hub:
 * FillPacketBySymbol, SymbolHotKey and chg_option all go through it. chg_option and unchg_option
 * convert between raw symbols and display codes through MonthDecode and MonthEncode. Nearly
 * everything reads tables and settings held on Global, and ConvertSafe is the conversion used
 * throughout, falling back to a default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Serialization;
using BRIVATIX.Order;

namespace BRIVATIX
{
    public class lib
    {
        /// <summary>
        /// Switch read by 姓名隱中間字其餘明文. When it is false, names come back unmasked. It is public and
        /// static, so one assignment affects every later call.
        /// </summary>
        public static bool is隱碼 = true;
        /// <summary>
        /// Win32 INI reader. StartImera uses it to poll the Online key in the imeraLite status
        /// file. When the file or key is missing, the default passed in is written into the buffer.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// RowChanged handler for the report table. Only newly added rows are touched:
        /// comm_full_name gets the display code that chg_option builds from Sym. Changes and
        /// deletions pass through, and the table must have both columns.
        /// </summary>
        public static void DtReportRow_Changed(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                case DataRowAction.Add:
                    //  comm_full_name
                    e.Row["comm_full_name"] = chg_option(e.Row["Sym"].ToString());
                    break;
            }
        }
        /// <summary>
        /// RowChanged handler for the orders table. On an added row it fills comm_full_name like
        /// DtReportRow_Changed does. The first time a symbol that decodes (or is foreign) is seen,
        /// it also records the symbol and builds a packet for it.
        /// </summary>
        public static void DtOrdersRow_Changed(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                case DataRowAction.Add:
                    //  comm_full_name
                    e.Row["comm_full_name"] = chg_option(e.Row["Sym"].ToString());
                    // Global.htOIReportSymbol holds each Sym at most once, so the packet work runs
                    // once per symbol. A symbol that fails the test below is tested again on every
                    // new row.
                    if (!Global.htOIReportSymbol.Contains(e.Row["Sym"]))
                    {
                        // chg_option returns the symbol unchanged when MonthDecode finds no
                        // commodity, so a difference means the symbol decoded. is_foreign as
                        // DBNull has an empty string form, which ConvertSafe<bool> turns into
                        // false.
                        if ((e.Row["comm_full_name"].ToString() != e.Row["Sym"].ToString()) || ConvertSafe<bool>(e.Row["is_foreign"]))
                        {
                            Global.htOIReportSymbol.Add(e.Row["Sym"]);
                            TMessagePacket packet = new TMessagePacket();
                            packet.Symbol = e.Row["Sym"].ToString();
                            // FillPacketBySymbol may replace packet.Symbol through
                            // NotExistAutoChangeCommodx, so the Symbol checked below can differ
                            // from the row's Sym.
                            FillPacketBySymbol(packet);
                            try
                            {
                                // Symbols containing ':' or '-' skip building the YesClntSym
                                // array.
                                if (packet.Symbol.IndexOf(':') < 0 && packet.Symbol.IndexOf('-') < 0)
                                {
                                    YesClntSym[] symbols = new YesClntSym[] { new YesClntSym(packet.CommodityType, packet.Symbol) };
                                }
                            }
                            catch (Exception exc)
                            {
                                // The failure goes to the log as two timestamped lines, the
                                // exception and then the packet's routing fields. The flush puts
                                // them on disk right away.
                                Global.swLog.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " 1 order reg symbol error " + exc.ToString());
                                Global.swLog.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " 2 order reg symbol error " +
                                    packet.MarketConnId + " " + packet.CommodityType + " " + packet.Symbol);
                                Global.swLog.Flush();
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Reads the A/B synchronise list from FormSetting\ABSyn.xml, a path relative to the
        /// current directory, into Global.ABSyn. A missing file leaves Global.ABSyn as it was, and
        /// any failure is logged and swallowed. Each entry needs at least two BInfo items; fewer
        /// raises an index error that the catch logs, leaving the remaining entries unreset.
        /// </summary>
        public static void UnSerializerSetting()
        {
            try
            {
                if (File.Exists(@"FormSetting\ABSyn.xml"))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<UISetting.SynchronizeHotKey.ASymbolInfo>));
                    using (StreamReader reader = new StreamReader(@"FormSetting\ABSyn.xml"))
                    {
                        Global.ABSyn = (List<UISetting.SynchronizeHotKey.ASymbolInfo>)serializer.Deserialize(reader);
                    }

                    // Each loaded entry starts with IsRun and both IsUse flags false, so nothing
                    // is marked running straight after a load. Every stored symbol goes through
                    // NotExistAutoChangeCommodx.
                    for (int i = 0; i < Global.ABSyn.Count; i++)
                    {
                        Global.ABSyn[i].IsRun = false;
                        Global.ABSyn[i].BInfo[0].IsUse = false;
                        Global.ABSyn[i].BInfo[1].IsUse = false;
                        Global.ABSyn[i].Symbol = CommodxHelper.NotExistAutoChangeCommodx(Global.ABSyn[i].Symbol);
                        Global.ABSyn[i].BInfo[0].Symbol = CommodxHelper.NotExistAutoChangeCommodx(Global.ABSyn[i].BInfo[0].Symbol);
                        Global.ABSyn[i].BInfo[1].Symbol = CommodxHelper.NotExistAutoChangeCommodx(Global.ABSyn[i].BInfo[1].Symbol);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.TraceLog("Error FormSetting ABSyn.xml " + exc.ToString());
            }
        }
        /// <summary>
        /// Label prefix that MappingKeyText puts in front of numeric-keypad keys, so "右 5" and a
        /// plain "5" look different in the hot-key box.
        /// </summary>
        private static string prefix = "右 ";
        /// <summary>
        /// Only a 10-character id is masked: its first six characters are kept and "****" replaces
        /// the last four, so "A123456789" becomes "A12345****". Any other length comes back
        /// unchanged. A null id throws on Length.
        /// </summary>
        public static string 身份證字號隱後4碼(string id)
        {
            if (id.Length != 10)
            {
                return id;
            }
            else
            {
                return id.Substring(0, 6) + "****";
            }
        }


        /// <summary>
        /// Masks a name only while is隱碼 is true. Lengths 0 and 1 come back unchanged. Length 2
        /// keeps the first character plus "O". Longer names keep the first and last characters with
        /// one "O" per inner character, so "ABCD" becomes "AOOD".
        /// </summary>
        public static string 姓名隱中間字其餘明文(string name)
        {
            if (!is隱碼)
            {
                return name;
            }
            else
            {
                switch (name.Length)
                {
                    case 0:
                        return name;
                    case 1:
                        return name;
                    case 2:
                        return name.Substring(0, 1) + "O";
                    default:
                        return name.Substring(0, 1) + "".PadLeft(name.Length - 2, 'O') + name.Substring(name.Length - 1, 1);
                }
            }
        }
        


        #region Sym print


        /// <summary>
        /// Cache from a symbol in the first format to the second. Each value is [exchange, symbol,
        /// cp as a one-character string, commodity, strike], and ConvertSym_YU2SP reads those slots
        /// by index, so the order is fixed.
        /// </summary>
        public static Dictionary<string, string[]> YU2SP_SymList = new Dictionary<string, string[]>();
        /// <summary>
        /// Reverse cache keyed by a symbol in the second format. Each value is [commodity, symbol
        /// in the first format], and ConvertSym_SP2YU reads those two slots by index.
        /// </summary>
        public static Dictionary<string, string[]> SP2YU_SymList = new Dictionary<string, string[]>();
        /// <summary>
        /// 新增Print List Symbol To SP Code
        /// </summary>
        public static void ADD_YU2SP_SymList(string SymYU, string[] SP)
        {
            // Locks on the dictionary itself. The first mapping stored for a key wins, and later
            // calls with the same key are ignored.
            lock (YU2SP_SymList)
            {
                if (!YU2SP_SymList.ContainsKey(SymYU))
                {
                    YU2SP_SymList.Add(SymYU, SP);
                }
            }
        }
        /// <summary>
        /// Same rule as ADD_YU2SP_SymList: locks on the dictionary, and the first mapping for a
        /// symbol is kept.
        /// </summary>
        public static void ADD_SP2YU_SymList(string SymSP, string[] YU)
        {
            lock (SP2YU_SymList)
            {
                if (!SP2YU_SymList.ContainsKey(SymSP))
                {
                    SP2YU_SymList.Add(SymSP, YU);
                }
            }
        }
        /// <summary>
        /// 可用於轉換YU Sym To SP Code List In App Client
        /// </summary>
        public static void ConvertSym_YU2SP(string symY, out string exchangeT, out string symT, out char cpT, out string comT, out string strikeT)
        {
            // A cached symbol returns the stored fields at once, so the parsing below runs only
            // once per symbol.
            if (YU2SP_SymList.ContainsKey(symY))
            {
                string[] sTemp = YU2SP_SymList[symY];
                exchangeT = sTemp[0];
                symT = sTemp[1];
                cpT = Convert.ToChar(sTemp[2]);
                comT = sTemp[3];
                strikeT = sTemp[4];
                return;
            }

            // Only Symbol is set. The Exchange, Commodity, MaturityYearMonth and StrikePrice read
            // below come from the packet as it stands after that assignment.
            TMessagePacket packetTemp = new TMessagePacket();
            packetTemp.Symbol = symY;

            // First pass maps exchange names to short codes. Names not listed pass through
            // unchanged, and the next line maps the result again per commodity.
            switch (packetTemp.Exchange)
            {
                case "SIMEX":
                    exchangeT = "SGX"; break;
                case "CBOT":
                    exchangeT = "CBT"; break;
                case "TOCOM":
                    exchangeT = "TCE"; break;
                case "HKFE":
                    exchangeT = "HKF"; break;
                case "NYBOT":
                    exchangeT = "NBT"; break;
                case "LIFFE":
                    exchangeT = "LIF"; break;
                case "EUREX":
                    exchangeT = "EUX"; break;
                default:
                    exchangeT = packetTemp.Exchange;
                    break;
            }

            // The exchange is mapped twice: first by name here, then per commodity by
            // BradeRia.ExchangeY2S.
            exchangeT = BradeRia.ExchangeY2S(exchangeT, packetTemp.Commodity);

            // MaturityYearMonth is read as yyyyMM: character 3 is the last digit of the year and
            // characters 4–5 the month number. mmstr starts with a space so month 1 picks 'A'. For
            // "202503", yy is "5" and mm picks 'C', so commodity CL gives "CLC5". A month above 12
            // throws.
            string yy = packetTemp.MaturityYearMonth.Substring(3, 1);
            string mm = packetTemp.MaturityYearMonth.Substring(4, 2);
            string mmstr = " ABCDEFGHIJKL";
            mm = mmstr[int.Parse(mm)].ToString();
            symT = packetTemp.Commodity + mm + yy;
            cpT = 'F';
            // A '/' after the first character marks a spread. Character 1 of the second leg is
            // taken as its year digit and characters 2–3 as its month number. The leg code is
            // appended after a '/', and cpT becomes 'Y' instead of 'F'.
            if (packetTemp.Symbol.IndexOf("/") > 0)
            {
                string[] sTemp = packetTemp.Symbol.Split('/');
                yy = sTemp[1].Substring(1, 1);
                mm = sTemp[1].Substring(2, 2);
                mm = mmstr[int.Parse(mm)].ToString();
                symT = symT + "/" + mm + yy;
                cpT = 'Y';
            }

            comT = packetTemp.Commodity;
            strikeT = packetTemp.StrikePrice.ToString();
            // The result is cached so the next call returns early. The reverse entry is added only
            // when the converted symbol is not yet mapped, so the first source symbol seen for it
            // wins.
            YU2SP_SymList.Add(symY, new string[] { exchangeT, symT, cpT.ToString(), comT, strikeT });
            //反SYM反查
            if (!SP2YU_SymList.ContainsKey(symT)) SP2YU_SymList.Add(symT, new string[] { packetTemp.Commodity, symY });
        }
        public static void ConvertSym_SP2YU(string symT, out string commodityQ, out string symQ)
        {
            // Cache hit returns the stored commodity and symbol. Otherwise the code derives them
            // and caches the result at the end.
            if (SP2YU_SymList.ContainsKey(symT))
            {
                string[] sTemp = SP2YU_SymList[symT];
                commodityQ = sTemp[0];
                symQ = sTemp[1];
                return;
            }
            // Symbols containing "_O-" are not parsed; the whole string serves as both commodity
            // and symbol.
            if (symT.IndexOf("_O-") > 0)
            {
                commodityQ = symT;
                symQ = symT;
            }
            else
            {
                // The last two characters are a month letter followed by a year digit. For "CLC5"
                // in 2024, the commodity is "CL", ConvertYear_SW2YU("5") gives "25" and
                // ConvertMonth_SP2YU("C") gives "03", so the symbol is "CL2503". Symbols shorter
                // than two characters throw.
                int len = symT.Length;
                commodityQ = symT.Substring(0, len - 2);
                symQ = commodityQ + ConvertYear_SW2YU(symT.Substring(len - 1, 1)) + ConvertMonth_SP2YU(symT.Substring(len - 2, 1));
            }
            SP2YU_SymList.Add(symT, new string[] { commodityQ, symQ });
        }


        /// <summary>
        /// 可用於轉換YU Sym To SP Code List In App Client
        /// </summary>
        public static void CSymQ2T_backup(string symY, out string exchangeS, out string symS, out char cpS, out string comS, out string strikeS)
        {
            // Works like ConvertSym_YU2SP but sets the exchange from the fixed commodity table
            // below instead of BradeRia.ExchangeY2S. Both methods fill the same two caches, so
            // whichever runs first for a symbol fixes the cached answer for both.
            if (YU2SP_SymList.ContainsKey(symY))
            {
                string[] sTemp = YU2SP_SymList[symY];
                exchangeS = sTemp[0];
                symS = sTemp[1];
                cpS = Convert.ToChar(sTemp[2]);
                comS = sTemp[3];
                strikeS = sTemp[4];
                return;
            }

            TMessagePacket packetTemp = new TMessagePacket();
            packetTemp.Symbol = symY;

            // Exchange names are mapped to short codes here, and names not listed pass through
            // unchanged.
            switch (packetTemp.Exchange)
            {
                case "SIMEX":
                    exchangeS = "SGX"; break;
                case "CBOT":
                    exchangeS = "CBT"; break;
                case "TOCOM":
                    exchangeS = "TCE"; break;
                case "HKFE":
                    exchangeS = "HKF"; break;
                case "NYBOT":
                    exchangeS = "NBT"; break;
                case "LIFFE":
                    exchangeS = "LIF"; break;
                case "EUREX":
                    exchangeS = "EUX"; break;
                default:
                    exchangeS = packetTemp.Exchange;
                    break;
            }
            // Listed commodities get CBT, NYM or TGE whatever exchange the symbol carries. Other
            // commodities keep the code from the switch above.
            switch (packetTemp.Commodity)
            {
                case "BO":
                case "C":
                case "DJ":
                case "FV":
                case "O":
                case "RR":
                case "S":
                case "SM":
                case "TU":
                case "TY":
                case "UB":
                case "UN":
                case "US":
                case "W":
                case "YC":
                case "YG":
                case "YI":
                case "YK":
                case "YM":
                case "ZG":
                    exchangeS = "CBT";
                    break;
                case "BZ":
                case "CL":
                case "GC":
                case "HG":
                case "HO":
                case "MGC":
                case "NG":
                case "PA":
                case "PL":
                case "QM":
                case "RB":
                case "SI":
                    exchangeS = "NYM";
                    break;
                case "JAS":
                case "JCR":
                case "JRB":
                    exchangeS = "TGE";
                    break;
            }
            // Same yyyyMM slicing and letter month table as ConvertSym_YU2SP. For example "202512"
            // gives year "5" and month 'L'.
            string yy = packetTemp.MaturityYearMonth.Substring(3, 1);
            string mm = packetTemp.MaturityYearMonth.Substring(4, 2);
            string mmstr = " ABCDEFGHIJKL";
            mm = mmstr[int.Parse(mm)].ToString();
            symS = packetTemp.Commodity + mm + yy;
            cpS = 'F';
            // A spread leg is appended after '/' and cpS becomes 'Y', exactly as in
            // ConvertSym_YU2SP.
            if (packetTemp.Symbol.IndexOf("/") > 0)
            {
                string[] sTemp = packetTemp.Symbol.Split('/');
                yy = sTemp[1].Substring(1, 1);
                mm = sTemp[1].Substring(2, 2);
                mm = mmstr[int.Parse(mm)].ToString();
                symS = symS + "/" + mm + yy;
                cpS = 'Y';
            }

            comS = packetTemp.Commodity;
            strikeS = packetTemp.StrikePrice.ToString();
            // The result is cached under the source symbol. The reverse entry is added only if the
            // converted symbol is new.
            YU2SP_SymList.Add(symY, new string[] { exchangeS, symS, cpS.ToString(), comS, strikeS });
            //反SYM反查
            if (!SP2YU_SymList.ContainsKey(symS)) SP2YU_SymList.Add(symS, new string[] { packetTemp.Commodity, symY });
        }
        /// <summary>
        /// Expands a one-digit year to two digits. When the digit is below the last digit of the
        /// current year, it belongs to the next decade. In 2027, "3" gives "33" and "8" gives "28".
        /// A non-digit throws in Convert.ToInt16.
        /// </summary>
        public static string ConvertYear_SW2YU(string v)
        {
            string thisYear = DateTime.Now.Year.ToString().Substring(2, 1);
            if (Convert.ToInt16(DateTime.Now.Year.ToString().Substring(3, 1)) > Convert.ToInt16(v)) return (Convert.ToInt16(thisYear) + 1).ToString() + Convert.ToInt16(v);
            else return thisYear + v;
        }
        /// <summary>
        /// Maps the standard futures month letters F, G, H, J, K, M, N, Q, U, V, X, Z to "01"–"12".
        /// Any other input gives "".
        /// </summary>
        public static string ConvertMonth_SW2YU(string v)
        {
            switch (v)
            {
                case "F": return "01";
                case "G": return "02";
                case "H": return "03";
                case "J": return "04";
                case "K": return "05";
                case "M": return "06";
                case "N": return "07";
                case "Q": return "08";
                case "U": return "09";
                case "V": return "10";
                case "X": return "11";
                case "Z": return "12";
                default: return "";
            }
        }
        /// <summary>
        /// A–L and M–X each cover months 1–12. In MonthDecode the same letter also picks call (A–L)
        /// or put (M–X). Matching is case-sensitive, so callers upper-case the letter first;
        /// anything else gives "".
        /// </summary>
        public static string ConvertMonth_SP2YU(string v)
        {
            switch (v)
            {
                case "A": return "01";
                case "B": return "02";
                case "C": return "03";
                case "D": return "04";
                case "E": return "05";
                case "F": return "06";
                case "G": return "07";
                case "H": return "08";
                case "I": return "09";
                case "J": return "10";
                case "K": return "11";
                case "L": return "12";

                case "M": return "01";
                case "N": return "02";
                case "O": return "03";
                case "P": return "04";
                case "Q": return "05";
                case "R": return "06";
                case "S": return "07";
                case "T": return "08";
                case "U": return "09";
                case "V": return "10";
                case "W": return "11";
                case "X": return "12";
                default: return "";
            }
        }


        /// <summary>反轉字串</summary>
        public static string mm字串內容反轉(string s)
        {
            // Reverses the characters, so "abc" becomes "cba". A null string throws.
            char[] chartemp = s.ToCharArray();
            Array.Reverse(chartemp);
            return new string(chartemp);
        }

        /// <summary>以指定字元串接字串</summary>
        /// <param name="s">字串</param>
        /// <returns>字串</returns>
        public static string mm組合字串(char c, params string[] s)
        {
            // The character goes only between items: ('-', "a", "b", "c") gives "a-b-c", and a
            // single item comes back alone.
            return String.Join(c.ToString(), s);
        }
        #endregion

        #region HotKey Control
        private static Regex r = new Regex(@"\d*$");
        /// <summary>
        /// Numeric-keypad digit keys match on the enum name, so NumPad5 becomes "右 5" before the
        /// switch runs. Keypad operators get the same prefix, and Space, Enter and the arrows get
        /// fixed labels. Everything else returns "", which tells HotKeySetting_KeyDown to leave the
        /// box empty.
        /// </summary>
        private static string MappingKeyText(KeyEventArgs e)
        {
            if (e.KeyCode.ToString().IndexOf("NumPad") > -1) return prefix + e.KeyCode.ToString().Replace("NumPad", "");
            switch (e.KeyCode)
            {
                case Keys.Space: return "Space";
                case Keys.Divide: return prefix + "/";
                case Keys.Multiply: return prefix + "*";
                case Keys.Subtract: return prefix + "-";
                case Keys.Add: return prefix + "+";
                case Keys.Decimal: return prefix + ".";
                case Keys.Return: return "Enter";
                case Keys.Up: return "↑";
                case Keys.Left: return "←";
                case Keys.Down: return "↓";
                case Keys.Right: return "→";
                default: return "";
            }
        }

        /// <summary>
        /// Clears the box first. Alt, Windows, Up and Down return false and leave the box empty. A
        /// key with a label shows that label, stores its KeyCode name in Tag and suppresses the key
        /// press, so the character is not typed into the box too. A key without a label keeps the
        /// box empty and returns true, and HotKeySetting_KeyUp then fills it.
        /// </summary>
        public static bool HotKeySetting_KeyDown(TextBox tbx, KeyEventArgs e)
        {
            tbx.Text = "";
            switch (e.KeyCode)
            {
                case Keys.Menu:
                case Keys.LWin:
                case Keys.RWin:
                case Keys.LMenu:
                case Keys.RMenu:
                case Keys.Up:
                case Keys.Down:
                    return false;
            }
            string key = lib.MappingKeyText(e);
            if (key != "")
            {
                tbx.Text = key;
                tbx.Tag = e.KeyCode.ToString();
                e.SuppressKeyPress = true;
            }
            return true;
        }

        public static void HotKeySetting_KeyUp(TextBox tbx, KeyEventArgs e)
        {
            // Tag always takes the released key's name. The text is set only when KeyDown left it
            // empty, so a key without a label shows its raw name, such as "F5".
            tbx.Tag = e.KeyCode.ToString();
            if (tbx.Text == "") tbx.Text = tbx.Tag.ToString();
        }
        #endregion

        #region Symbol HotKey Control

        /// <summary>
        /// Returns MarketConnId unchanged and ignores the symbol; FillPacketBySymbol passes 12 and
        /// gets 12.
        /// </summary>
        public static int CheckMarketConnId(string symbol, int MarketConnId)
        {
            return MarketConnId;
        }

        /// <summary>
        /// Shared instance that SetB5BySymbol registers symbols through.
        /// </summary>
        private static RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();
        /// <summary>
        /// Decodes the symbol and selects its commodity, month, strike and call/put in the combo
        /// boxes. It stops when the commodity is unknown or missing from the commodity combo's
        /// table. comComno.DataSource must be a DataView, and any exception, including that cast,
        /// is swallowed. The strike and call/put boxes may be null.
        /// </summary>
        public static void SymbolHotKey(string symbol, ComboBox comComno, ComboBox comMonth, ComboBox comStrikePrice, ComboBox comCP)
        {
            string com = "";
            string month = "";
            double strike = 0;
            char cp = ' ';

            MonthDecode(symbol, ref com, ref month, ref strike, ref cp);
            try
            {
                if (com == null)
                    return;
                // Selecting a commodity that isn't in the combo's table is avoided by checking the
                // table for a Com row first.
                if ((((DataView)comComno.DataSource).Table.Select("Com='" + com + "'")).Length == 0) return;

                comComno.SelectedValue = com;
                comMonth.SelectedValue = month;
                if (comStrikePrice != null)
                    comStrikePrice.SelectedValue = strike;
                if (comCP != null)
                    comCP.SelectedValue = cp;

            }
            catch
            {
            }
        }

        /// <summary>
        /// Joins the first leg with the last endSize characters of the second: ("202503", "202506",
        /// 4) gives "202503/2506". endSize longer than the second string throws.
        /// </summary>
        public static string CompositeCommodity(string beginCommodity, string endCommodity, int endSize)
        {
            return beginCommodity + "/" + endCommodity.Substring(endCommodity.Length - endSize, endSize);
        }

        /// <summary>
        /// The two-character form: ("202503", "202506") gives "202503/06".
        /// </summary>
        public static string CompositeCommodity(string beginCommodity, string endCommodity)
        {
            return CompositeCommodity(beginCommodity, endCommodity, 2);
        }

        /// <summary>
        /// Expands the two-character form: "202503/06" gives ["202503", "202506"]. Exactly two
        /// characters are dropped from the first part before the second part is appended. A string
        /// without '/' gives the same value in both slots.
        /// </summary>
        public static string[] DecompositeCommodity(string compositeCommodity)
        {
            string[] tempStringArray = compositeCommodity.Split('/');
            string[] returnStringArray = new string[2];
            if (tempStringArray.Length > 1)
            {
                returnStringArray[0] = tempStringArray[0];
                returnStringArray[1] = tempStringArray[0].Substring(0, tempStringArray[0].Length - 2) + tempStringArray[1];
            }
            else
            {
                returnStringArray[0] = tempStringArray[0];
                returnStringArray[1] = tempStringArray[0];
            }

            return returnStringArray;
        }

        /// <summary>
        /// 快速設定委託Hotkey
        /// </summary>
        public static void SetB5BySymbol(string symbol)
        {
            // An empty symbol does nothing. Otherwise the symbol is normalised and filled through
            // FillPacketBySymbol before registration, so the helper gets a packet with market and
            // commodity set.
            if (symbol == "") return;

            TMessagePacket p = new TMessagePacket();
            p.Symbol = symbol;
            FillPacketBySymbol(p);
            symbolHelper.RegistrySymbol(p, true, false, false);
        }

        #endregion

        #region Get Quote Price

        /// <summary>
        /// Typed wrapper over the string form. An empty result becomes default(T), for example 0
        /// for double.
        /// </summary>
        public static T GetQuotePrice<T>(string kind, string symbol)
        {
            return lib.ConvertSafe<T>(GetQuotePrice(kind, symbol));
        }

        public static string GetQuotePrice(string kind, string symbol)
        {
            // A leading "+" or "-" means ticks away from the last price, with the reference price
            // as fallback. GetTickPriceByHotKey ignores the tick's sign and lets the side pick the
            // direction, so "+" passes the sell side to move up and "-" the buy side to move down.
            // With last price 100 and a 0.5 tick, "+2" gives "101".
            switch (kind.Substring(0, 1))
            {
                case "+":
                    return GetTickPriceByHotKey(YOrder.SideEnum.賣, GetQuoteByKey("成交價", "參考價", symbol), kind.Substring(1), symbol);
                case "-":
                    return GetTickPriceByHotKey(YOrder.SideEnum.買, GetQuoteByKey("成交價", "參考價", symbol), kind.Substring(1), symbol);
                default:
                    // "買1+" is the bid raised one tick and "賣1-" the ask lowered one tick. Any
                    // other key falls through to a plain GetQuoteByKey lookup. An empty kind
                    // throws on Substring.
                    switch (kind)
                    {
                        case "買1+":
                            return GetTickPriceByHotKey(YOrder.SideEnum.賣, GetQuoteByKey("買1", symbol), "1", symbol);
                        case "賣1-":
                            return GetTickPriceByHotKey(YOrder.SideEnum.買, GetQuoteByKey("賣1", symbol), "1", symbol);
                    }
                    break;
            }

            return GetQuoteByKey(kind, symbol);
        }

        /// <summary>
        /// Variant in which the tick's sign picks the direction. With a positive count, buy adds
        /// and sell subtracts; a negative count reverses that. A zero price returns "0" only for
        /// symbols without '/', since spread prices may be zero or negative.
        /// </summary>
        public static string GetTickPriceByHotKey修正邏輯(YOrder.SideEnum side, string price, string tick, string symbol)
        {
            if (tick == "0")
                return price;

            double priceD = ConvertSafe<double>(price);
            if (priceD == 0 && symbol.IndexOf('/') == -1) return "0"; //跨月差價可為負數
            double outP = priceD;
            int inTick = ConvertSafe<int>(tick);

            if (inTick > 0)
            {
                for (int i = 0; i < inTick; i++)
                {
                    // The tick size is fetched again at each step from the current price, so a
                    // move that crosses a tick-size band uses the new size for the remaining
                    // steps. The string round-trip after each step drops whatever the default
                    // double format drops before the next lookup.
                    double mlt = Formula.getMultiplyTick(symbol, outP);
                    if (side == YOrder.SideEnum.買)
                        outP += mlt;
                    else
                        outP -= mlt;

                    outP = ConvertSafe<double>(outP.ToString());
                }
            }
            else
            {
                for (int i = inTick; i < 0; i++)
                {
                    double mlt = Formula.getMultiplyTick(symbol, outP);
                    if (side == YOrder.SideEnum.買)
                        outP -= mlt;
                    else
                        outP += mlt;

                    outP = ConvertSafe<double>(outP.ToString());
                }
            }

            return outP.ToString();
        }

        /// <summary>
        /// Tick "0" returns the price text untouched, even if it isn't a number. A zero or
        /// unparsable price returns "0". The count's sign is dropped, and the side alone picks the
        /// direction: buy lowers and sell raises. Buy side, "100", tick "2" and a 0.5 tick size
        /// give "99".
        /// </summary>
        public static string GetTickPriceByHotKey(YOrder.SideEnum side, string price, string tick, string symbol)
        {
            if (tick == "0")//目前使用中
                return price;

            double priceD = ConvertSafe<double>(price);
            if (priceD == 0) return "0";
            double outP = priceD;
            int inTick = ConvertSafe<int>(tick);
            inTick = System.Math.Abs(inTick);
            for (int i = 0; i < inTick; i++)
            {
                double mlt = Formula.getMultiplyTick(symbol, outP);
                if (side == YOrder.SideEnum.買)
                    outP -= mlt;
                else
                    outP += mlt;

                outP = ConvertSafe<double>(outP.ToString());
            }
            return outP.ToString();
        }

        /// <summary>
        /// tick looks like "+3" or "-2": the first character is the direction and the rest is the
        /// count. With 100, "+3" and a 0.25 tick size the result is 100.75. Any other first
        /// character leaves the price unchanged, and an empty tick throws on Substring(1).
        /// </summary>
        public static double CalcTickPrice(double price, string tick, string symbol)
        {
            int value = ConvertSafe<int>(tick.Substring(1));
            double c = price;
            for (int i = 0; i < value; i++)
            {
                double mlt = Formula.getMultiplyTick(symbol, c);

                switch (tick.Substring(0, 1))
                {
                    case "+": c += mlt; break;
                    case "-": c -= mlt; break;
                }

                c = ConvertSafe<double>(c.ToString());
            }
            return c;
        }

        /// <summary>
        /// Adds or subtracts a fixed amount in decimal, so 1.1 with "+0.2" gives exactly 1.3 before
        /// the conversion back to double. An unparsable amount becomes 0 and leaves the price
        /// unchanged.
        /// </summary>
        public static double CalcDiffPrice(double price, string diff, string symbol)
        {
            decimal value = ConvertSafe<decimal>(diff.Substring(1));
            decimal c = (decimal)price;
            switch (diff.Substring(0, 1))
            {
                case "+": c += value; break;
                case "-": c -= value; break;
            }

            return ConvertSafe<double>(c);
        }

        /// <summary>
        /// Lookup with no fallback key.
        /// </summary>
        public static string GetQuoteByKey(string hotKey, string symbol)
        {
            return GetQuoteByKey(hotKey, "", symbol);
        }

        /// <summary>
        /// Quote lookup by hot-key name. Level-1 values and last, open, high, low, previous and
        /// reference prices come from the Quote table keyed by symbol. Levels 2–5 come from the
        /// best-order table keyed by (symbol, level − 1), so "賣3" finds (symbol, "2") and reads
        /// AskPrc. An unknown key never sets a row, so it returns "". The loop runs at most twice
        /// so one fallback key can be tried.
        /// </summary>
        public static string GetQuoteByKey(string hotKey, string subHotKey, string symbol)
        {
            string column = "";
            int idx = 0;

            if (hotKey == "Bid")
                hotKey = "買1";
            else if (hotKey == "Ask")
                hotKey = "賣1";

            DataRow dr = null;
            for (int i = 0; i < 2; i++)
            {
                switch (hotKey)
                {
                    case "賣1":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "AskPrice";
                        break;
                    case "賣5":
                    case "賣4":
                    case "賣3":
                    case "賣2":
                        idx = ConvertSafe<int>(hotKey.Substring(1, 1));
                        dr = Global.DsBestOrder.Tables[0].Rows.Find(new string[] { symbol, (idx - 1).ToString() });
                        column = "AskPrc";
                        break;
                    case "賣1量":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "AskSize";
                        break;
                    case "賣5量":
                    case "賣4量":
                    case "賣3量":
                    case "賣2量":
                        idx = ConvertSafe<int>(hotKey.Substring(1, 1));
                        dr = Global.DsBestOrder.Tables[0].Rows.Find(new string[] { symbol, (idx - 1).ToString() });
                        column = "AskSz";
                        break;
                    case "成交價":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "Price";
                        // Before any trade, Price and CumVolume are both "0", so the reference
                        // price is shown in place of the last trade price.
                        if (dr != null && dr["Price"].ToString() == "0" && dr["CumVolume"].ToString() == "0")//Price No Data use ReferencePrice
                        {
                            column = "ReferencePrice";
                        }
                        break;
                    case "成交量":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "CumVolume";
                        break;
                    case "參考價":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "ReferencePrice";
                        break;
                    case "開盤價":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "OpenPrice";
                        break;
                    case "時間":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "Time";
                        break;
                    case "昨收":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "PreviousPrice";
                        break;
                    case "最高價":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "HighestPrice";
                        break;
                    case "最低價":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "LowestPrice";
                        break;
                    case "買1":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "BidPrice";
                        break;
                    case "買2":
                    case "買3":
                    case "買4":
                    case "買5":
                        idx = ConvertSafe<int>(hotKey.Substring(1, 1));
                        dr = Global.DsBestOrder.Tables[0].Rows.Find(new string[] { symbol, (idx - 1).ToString() });
                        column = "BidPrc";
                        break;
                    case "買1量":
                        dr = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                        column = "BidSize";
                        break;
                    case "買2量":
                    case "買3量":
                    case "買4量":
                    case "買5量":
                        idx = ConvertSafe<int>(hotKey.Substring(1, 1));
                        dr = Global.DsBestOrder.Tables[0].Rows.Find(new string[] { symbol, (idx - 1).ToString() });
                        column = "BidSz";
                        break;
                }

                // A missing row gives "": at once when there is no fallback key. With a fallback
                // key, the second pass repeats the same key and then returns "", because hotKey is
                // swapped only when a row is found.
                if (dr == null)
                {
                    if (subHotKey == "" || i == 1)
                        return "";
                }
                if (dr != null)
                {
                    // A "0" on the first pass with a fallback key retries with that key. For
                    // example, with Price "0" and CumVolume "5", 成交價 reads "0", so 參考價 is read
                    // next. The second pass returns whatever it finds, even "0".
                    if ((dr[column].ToString() == "0" && subHotKey != "") && i < 1)
                    {
                        hotKey = subHotKey;
                    }
                    else
                        return dr[column].ToString();
                }
            }

            return "";

        }
        #endregion
       
       

        /// <summary>
        /// 計算訂單號碼   
        /// </summary>
        public static string GetTempOrderNo(string networkId,bool IsForeign)
        {
            // OMSKind "0": the last six characters must parse as a decimal number (non-digits
            // throw) and are written in hex, left-padded with '!' to five characters. "00012345" →
            // 12345 → "3039" → "!3039". The largest value, 999999, is "F423F", so the result never
            // exceeds five characters.
            if (Global.OMSKind=="0")
            {
                if (networkId.Length < 6) return "";
                int networkIdinit = Convert.ToInt32(networkId.Substring(networkId.Length - 6));
                return networkIdinit.ToString("X").PadLeft(5, '!');
            }
            else
            {
                // Other OMS kinds use the last five characters, or the whole id when it is five or
                // shorter. Text that doesn't parse becomes 0 and gives "!!!!0", and 99999 gives
                // "1869F".
                int iNetId = 0;
                if (networkId.Length <= 5)
                {
                    if (!int.TryParse(networkId, out iNetId))
                    {
                        iNetId = 0;
                    }
                }
                else
                {

                    if (!int.TryParse(networkId.Substring(networkId.Length - 5), out iNetId))
                    {
                        iNetId = 0;
                    }
                }
                return iNetId.ToString("X").PadLeft(5, '!');
            }
        }

        #region FillPacketBySymbol
        /// <summary>
        /// 填充商品資料，檢查此symbol是否為foreign，並由交換單算出MarketID,CommodityType.....
        /// </summary>
        public static void FillPacketBySymbol(TMessagePacket packet)
        {
            // The symbol is normalised before any lookup, so every later field describes the
            // replacement symbol.
            packet.Symbol = CommodxHelper.NotExistAutoChangeCommodx(packet.Symbol);

            DataRow[] rows = new DataRow[0];
            if (Global.DtForeignCommodity != null)
            {
                rows = Global.DtForeignCommodity.Select("commodx='" + packet.Symbol + "'");
            }
            // Not foreign: MonthDecode writes commodity, month, strike and call/put straight into
            // the packet's fields through ref. Market id is 10 and commodity type 1.
            if (rows.Length == 0)
            {
                MonthDecode(packet.Symbol, ref packet.Commodity, ref packet.MaturityYearMonth, ref packet.StrikePrice, ref packet.CP);
                packet.MarketConnId = 10;

                packet.CommodityType = 1; //一般可註冊，其內容皆不需要正確;
            }
            else
            {
                // Foreign: market id 12, with commodity type, exchange, commodity and month from
                // the first matching row. Strike and call/put are left as they were. The string
                // casts throw if those columns hold DBNull.
                packet.MarketConnId = lib.CheckMarketConnId(packet.Symbol, 12);
                packet.CommodityType = lib.ConvertSafe<int>(rows[0]["commodity_type"]);
                packet.Exchange = (string)rows[0]["exchange_id"];
                packet.Commodity = (string)rows[0]["commodity"];
                packet.MaturityYearMonth = (string)rows[0]["month"];
            }
        }

        /// <summary>
        /// 切割 XXXYYMMM =>XXX YYMMM
        /// </summary>
        public static void ForeignSymbolSplit(string symbol, ref string commodity, ref string maturityYearMonth)
        {
            // 切割 XXXYYMMM =>XXX YYMMM
            Regex r = new Regex(@"(\D*)(\d*)");
            // Leading non-digits become the commodity, and the digits after them get "20" in
            // front: "CL2503" gives "CL" and "202503". Anything after the digits is ignored, and a
            // symbol starting with a digit gives an empty commodity.
            commodity = r.Match(symbol).Groups[1].Value;
            maturityYearMonth = "20" + r.Match(symbol).Groups[2].Value;
        }

        /// <summary>計算小數點後為幾位，及整數為幾位。例如1234.567--> n=4, m=3</summary>
        public static void GetNumberNM(double number, ref int n, ref int m)
        {
            // Going through decimal gives the shortest digit string, so 1234.567 gives n=4, m=3
            // and 1234 gives n=4, m=0. A minus sign is counted in n, so -1.5 gives n=2.
            string s = Convert.ToDecimal(number, CultureInfo.InvariantCulture).ToString();
            n = s.IndexOf('.');
            if (n == -1)
            {
                n = s.Length;
                m = 0;
            }
            else
            {
                m = s.Length - n - 1;
            }
        }

        public static void GetNumberNM(string number, ref int n, ref int m)
        {
            // Trailing zeros are trimmed before counting, so "1.2500" gives n=1, m=2 and "1.0"
            // gives n=1, m=0.
            number = number.Trim().TrimEnd('0');
            n = number.IndexOf('.');
            if (n == -1)
            {
                n = number.Length;
                m = 0;
            }
            else
                m = number.Length - n - 1;
        }




        #endregion

        #region ShowError Announce Say
        public static void ShowCancelFailBox(string msg)
        {
            // The box appears only once the push load is complete and the user's setting allows
            // it. Fail.wav plays first when the sound setting is on.
            if (Global.IsPushLoadComplete && Global.PersonalSetting.PromptCancelFail)
            {
                if (Global.PersonalSetting.WavFail)
                {
                    Sound objSound = new Sound();
                    objSound.PlaySoundFile("Fail.wav");
                }

                ShowErrorBox(new object[] { msg });
            }
        }
        public static void ShowOrderFailBox(string msg)
        {
            // Same gating as ShowCancelFailBox, but read from the order-failure prompt setting.
            if (Global.IsPushLoadComplete && Global.PersonalSetting.PromptOrderFail)
            {
                if (Global.PersonalSetting.WavFail)
                {
                    Sound objSound = new Sound();
                    objSound.PlaySoundFile("Fail.wav");
                }

                ShowErrorBox(new object[] { msg });
            }
        }
        public static void ShowErrorBox(params object[] context)
        {
            // Shows the message with no owner form.
            ShowErrorBox(null, context);
        }

        /// <summary>
        /// 不阻斷顯示
        /// </summary>
        public static void ShowErrorBoxNoClose(params object[] context)
        {
            // Each part is turned into text by Logger.O2S and joined with spaces. Invoke runs
            // SetMsg on the main form's thread and blocks the caller until it returns, so this may
            // be called from any thread once the main form has a handle.
            string[] s = Array.ConvertAll<object, string>(context, Logger.O2S);
            Global.frmMain.Invoke(new MethodInvoker(
                delegate()
                {
                    Global.BrivatixMsg.SetMsg(string.Join(" ", s), false);
                }), null);
        }

        public static Point Cal計算子視窗出現在母視窗中央的Location值(Form cf, Form pf)
        {
            // Centres the child on the parent: a parent at (100,100) sized 800×600 has its centre
            // at (500,400), so a 200×100 child goes to (400,350). ConvertSafe<int> on a double
            // rounds half-way values to the even integer.
            double parentCenterX = pf.Location.X + (pf.Width * 0.5);
            double parentCenterY = pf.Location.Y + (pf.Height * 0.5);

            double childX = parentCenterX - (cf.Width * 0.5);
            double childY = parentCenterY - (cf.Height * 0.5);
            return new Point(ConvertSafe<int>(childX), ConvertSafe<int>(childY));
        }

        public static void ShowErrorBox(Form f, params object[] context)
        {
            // Same marshalling as ShowErrorBoxNoClose, but passes the owner form to SetMsg.
            string[] s = Array.ConvertAll<object, string>(context, Logger.O2S);
            Global.frmMain.Invoke(new MethodInvoker(
                delegate()
                {
                    Global.BrivatixMsg.SetMsg(f, string.Join(" ", s));
                }), null);
        }
        #endregion

        #region Format Control

        /// <summary>
        /// Returns a .NET numeric format string for a packet's prices. Non-foreign packets, and
        /// foreign ones on the SW connection, take the decimal count from p.m. Other foreign
        /// packets use their tick size, a few fixed commodity patterns, or point_num in the foreign
        /// table. Any case not matched keeps "0", which means no decimals.
        /// </summary>
        public static string PriceFormat(TMessagePacket p)
        {

            string priceFormatString = "0";

            if (p.IsForeign)
            {
                if (BradeRia.IsSWConnection)
                {
                    double minPrice = Formula.getTickPrice(p);
                    if (p.m > 0)
                    {
                        // "0".PadRight(m, '0') yields m zeros, so m = 2 gives "0.00" and m = 1
                        // gives "0.0".
                        priceFormatString = "0." + "0".PadRight(p.m, '0');
                    }
                    return priceFormatString;
                }

                // Only commodities longer than two characters go through the UX prefix test.
                // Shorter ones go straight to the E7, VX and table rules below.
                if (p.Commodity.Length > 2)
                {
                    string symbolPrefix = p.Commodity.Substring(0, 3);
                    if (symbolPrefix == "UXO" || symbolPrefix == "UX1" || symbolPrefix == "UX2" || symbolPrefix == "UX4" || symbolPrefix == "UX5")
                    {
                        double minPrice = Formula.getTickPrice(p);
                        // Decimals follow the tick size: a 0.005 tick gives "0.000", 0.05 gives
                        // "0.00", and 1 or more gives "0".
                        if (minPrice < 0.001)
                            priceFormatString = "0.0000";
                        else if (minPrice < 0.01)
                            priceFormatString = "0.000";
                        else if (minPrice < 0.1)
                            priceFormatString = "0.00";
                        else if (minPrice < 1)
                            priceFormatString = "0.0";
                        else
                            priceFormatString = "0";
                    }
                    else
                    {
                        //修正BitCoinE7顯示問題
                        if (p.Commodity.IndexOf("E7") > -1)
                        {
                            // E7 commodities return "0" at once, and VX ones return a fixed
                            // pattern that allows two or three decimals.
                            return priceFormatString;
                        }
                        else if (p.Commodity.IndexOf("VX") > -1)
                        {
                            //修正XIV,SVXY專用
                            return "#0.00#";
                        }
                        // The commodity is looked up as a commodx first, then as a commodity name.
                        DataRow[] rows = Global.DtForeignCommodity.Select("commodx='" + p.Commodity + "'");
                        if (rows.Length == 0)
                        {
                            rows = Global.DtForeignCommodity.Select("commodity='" + p.Commodity + "'");
                        }
                        if (rows.Length == 0)
                        {
                            priceFormatString = "0";
                        }
                        else
                        {
                            // point_num becomes the decimal count. A value of 0, or one that fails
                            // to convert, leaves "0".
                            short pointNum = lib.ConvertSafe<short>(rows[0]["point_num"]);

                            if (pointNum > 0)
                            {
                                priceFormatString = "0." + "0".PadRight(pointNum, '0');
                            }
                        }
                    }
                }
                else
                {
                    //修正BitCoinE7顯示問題
                    if (p.Commodity.IndexOf("E7") > -1)
                    {
                        // In this shorter-name branch the VX pattern is "#0.0###", which allows
                        // one to four decimals.
                        return priceFormatString;
                    }
                    else if (p.Commodity.IndexOf("VX") > -1)
                    {
                        //修正XIV,SVXY專用
                        return "#0.0###";
                    }
                    // Same commodx-then-commodity lookup and point_num rule as the longer-name
                    // branch above.
                    DataRow[] rows = Global.DtForeignCommodity.Select("commodx='" + p.Commodity + "'");
                    if (rows.Length == 0)
                    {
                        rows = Global.DtForeignCommodity.Select("commodity='" + p.Commodity + "'");
                    }
                    if (rows.Length == 0)
                    {
                        priceFormatString = "0";
                    }
                    else
                    {
                        short pointNum = lib.ConvertSafe<short>(rows[0]["point_num"]);

                        if (pointNum > 0)
                        {
                            priceFormatString = "0." + "0".PadRight(pointNum, '0');
                        }
                    }
                }
            }
            else
            {
                // The decimal count comes from p.m, as on the SW connection.
                double minPrice = Formula.getTickPrice(p);
                if (p.m > 0)
                {
                    priceFormatString = "0." + "0".PadRight(p.m, '0');
                }
            }
            return priceFormatString;
        }

        public static Color ContrastColor(Color inputColor)
        {
            // Inverts each channel bitwise, so (255, 0, 128) becomes (0, 255, 127). ~ works on
            // int, and the byte cast keeps the low eight bits. FromArgb with three values makes
            // the colour fully opaque, whatever the input's alpha.
            byte red = (byte)(~inputColor.R);
            byte green = (byte)(~inputColor.G);
            byte blue = (byte)(~inputColor.B);
            return Color.FromArgb(red, green, blue);
        }
        #endregion

        #region Orig Funcs
        public static string[] GetOrderServerList(QualeniaComType qualeniaComType)
        {

            // The connection mode is adjusted before the routing call. Mode "R" with Type0 becomes
            // "1", and Type999 with mode "1" becomes "SELF". Each rule needs a different type, so
            // at most one applies.
            string AppServerMode = Global.AppConfigMode;
            if (AppServerMode == "R" && qualeniaComType == QualeniaComType.Type0)//已使用登錄時，一個單一連線功能服務選用 A-0 線群固定為 1 線群
                AppServerMode = "1";
            if (qualeniaComType == QualeniaComType.Type999 && AppServerMode == "1")//CBA清結算使用 強制轉連線 1 線		
                AppServerMode = "SELF";
            DataSet ds = Global.wsRouting.GetOrderServer(
                AppServerMode
                , Global.LocalIp
                , Global.Trader.Id
                , Global.Trader.Key
                , Global.Trader.Type
                , "");
            // No data set, or no rows, gives null rather than an empty array.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return null;

            string[] ss = new string[ds.Tables[0].Rows.Count];
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ss[i] = ds.Tables[0].Rows[i]["ServerIP"].ToString();
                if (ss[i] == "127.0.0.1")
                    StartImera(true);
            }
            return ss;
        }

        public static bool StartImera(bool randomServer)
        {
            // The return value is true only when the local .mht page was opened. It says nothing
            // about whether imeraLite came online.
            bool isExec = false;
            StringBuilder sb = new StringBuilder("0", 4);
            System.Diagnostics.Process[] pics = System.Diagnostics.Process.GetProcessesByName("imeralite");
            // If imeraLite is running and its status file already shows Online=1, nothing is done.
            // Otherwise every instance is killed and the code waits briefly before starting a new
            // one.
            if (pics.Length > 0)
            {
                // With a buffer size of 4 the call reads at most three characters. The default "0"
                // covers a missing file or key.
                GetPrivateProfileString("ImeraLite", "Online", "0", sb, 4, Directory.GetCurrentDirectory() + "\\imeraLite\\imerastatus.txt");
               
                if (sb.ToString().Trim() == "1")
                    return isExec;
                for (int i=0;i<pics.Length;i++)
                {
                    pics[i].Kill();
                }
                Thread.Sleep(100);
            }

            // The browser executable is found under Program Files on the drive named by Windir,
            // and opens Imera.mht from the current directory when that file exists.
            if (File.Exists(Directory.GetCurrentDirectory() + "\\Imera.mht"))
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = Environment.GetEnvironmentVariable("Windir").Substring(0, 2) + "\\Program Files\\Internet Explorer\\iexplore.exe",
                    Arguments = Directory.GetCurrentDirectory() + "\\Imera.mht",
                    WindowStyle = ProcessWindowStyle.Normal
                });
                isExec = true;
            }
            string imeralist = ByServer.Get("lib", "imeraList");
            string imeraServer = "";
            // A server is picked at random from the comma-separated imeraList. The entry "*" means
            // no server argument, and an empty list or randomServer false also leaves it out.
            if (randomServer==true && imeralist!="")
            {
                string[] ss = imeralist.Split(',');

                // Seeding from a new Guid's hash gives each call its own seed, even when calls
                // come in quick succession.
                Random rnd = new Random(Guid.NewGuid().GetHashCode());
                imeraServer = "/" + ss[rnd.Next(0, ss.Length)];
                if (imeraServer == "/*")
                    imeraServer = "";
            }
            // The chosen server, when there is one, is appended to the /id argument with a leading
            // "/".
            Process.Start("imeraLite\\imeraLite.exe", "/id:" + Global.Trader.BRIVATIXLoginText + "@futures.example" + imeraServer + " /password:YOUR_PASSWORD /min:1");
            Logger.TraceLog("ImeraServer IP"+imeraServer);
            // Polls the status file once a second for up to 60 seconds and stops as soon as Online
            // reads "1".
            for (int i = 0; i < 60; i++)
            {
                Thread.Sleep(1000);
                GetPrivateProfileString("ImeraLite", "Online", "0",sb, 4, Directory.GetCurrentDirectory() + "\\imeraLite\\imerastatus.txt");
                if (sb.ToString().Trim() == "1")
                    break;
            }

            return isExec;
        }

        public static DataTable GetGroup7207()
        {
            // Loaded from the routing service only while the cached data set has no tables, so
            // later calls reuse the first answer.
            if (Global.dsGroup7207.Tables.Count == 0)
            {
                Global.dsGroup7207 = Global.wsRouting.GetGroupList(Global.Trader.Id);
            }
            return Global.dsGroup7207.Tables[0];
        }

        public static DataTable GetCommodx7207(string groupSn)
        {
            // Each group's commodity list is cached as a table named by groupSn, so each group
            // hits the service once.
            DataTable dt = Global.dsCommodx7207.Tables[groupSn];
            if (dt == null)
            {
                int grpsn = -1;
                // A groupSn that doesn't parse leaves grpsn at -1, which is what the service then
                // receives.
                lib.ConvertSafe<int>(groupSn, ref grpsn);
                // Copy is needed because a DataTable can belong to only one DataSet. The service's
                // table already belongs to the returned set, so adding it directly would throw.
                dt = Global.wsRouting.GetCommodityList(grpsn).Tables[0].Copy();
                dt.TableName = groupSn;
                Global.dsCommodx7207.Tables.Add(dt);
            }
            return dt;
        }

        public static int ToInt32OrDefault(double value, int defaultValue)
        {
            // Whole numbers within int range convert directly: 7.0 gives 7. For a non-whole value
            // the decimal cast rounds to about 15 significant digits, so 3.0000000000000004 still
            // gives 3 while 2.5 gives the default. Out-of-range values and NaN also give the
            // default.
            if (value >= Int32.MinValue && value <= Int32.MaxValue && value % 1 == 0)
                return Convert.ToInt32(value);
            else if (value >= Int32.MinValue && value <= Int32.MaxValue)
            {
                decimal num = (decimal)value;
                if (num % decimal.One == decimal.Zero)
                    return Convert.ToInt32(num);
                else
                    return defaultValue;
            }
            else
                return defaultValue;
        }

        public static T ConvertSafe<T>(object inValue, T defValue)
        {
            // Null gives the default, and a value already of type T is returned as is. An empty
            // string form, which includes DBNull, also gives the default without an attempt to
            // convert.
            if (inValue == null) return defValue;
            if (inValue is T) return (T)inValue;

            try
            {
                if (inValue.ToString() != "")
                {
                    // Convert.ChangeType parses with the current culture. A failure such as ("abc"
                    // as int) is logged, and defValue comes back.
                    return (T)Convert.ChangeType(inValue, typeof(T));
                }
            }
            catch (Exception)
            {
                Logger.TraceLog("ConvertSafe Error", typeof(T).Name, "in", "【" + inValue + "】", "→ def", defValue);
            }
            return defValue;
        }

        public static void ConvertSafe<T>(object inValue, ref T outValue)
        {
            // outValue is left as the caller set it on null, empty or failing input, so its
            // starting value acts as the fallback. GetCommodx7207 relies on this for its -1.
            if (inValue == null) return;
            if (inValue is T)
            {
                outValue = (T)inValue;
                return;
            }

            try
            {
                if (inValue.ToString() != "")
                {
                    outValue = (T)Convert.ChangeType(inValue, typeof(T));
                }
            }
            catch (Exception)
            {
                // example:【a】 is not a valid value for Double 
                Logger.TraceLog("ConvertSafe Error", typeof(T).Name, "in", "【" + inValue + "】", "→ out", outValue);
            }
        }

        public static T ConvertSafe<T>(object inValue)
        {
            // The fallback is default(T): 0 for numbers, false for bool and null for reference
            // types.
            T outValue = default(T);
            ConvertSafe<T>(inValue, ref outValue);
            return outValue;
        }

        #endregion

        public static void ComboxShowMonth(string CommodityName, ref ComboBox comYearMonth)
        {
            // Fills the month list for one commodity in ascending order. A month equal to the last
            // item added is skipped, which removes every duplicate only because the rows come back
            // sorted. The first month is selected when there is any.
            comYearMonth.Items.Clear();
            foreach (DataRow row in Global.DsCommodity.Tables[0].Select("commodity='" + CommodityName + "'", "month ASC"))
            {
                if (comYearMonth.Items.Count <= 0 || row["month"].ToString().Trim() != comYearMonth.Items[comYearMonth.Items.Count - 1].ToString())
                {
                    comYearMonth.Items.Add(row["month"].ToString().Trim());
                }
            }

            if (comYearMonth.Items.Count > 0) comYearMonth.SelectedIndex = 0;
        }

        static DataView dvCommodity = null;
        static DataView dvForeignCommodity = null;
        /// <summary>
        /// Rebuilds a symbol from its parts: the commodx of the first row whose commodity, month,
        /// strike and call/put match, from the domestic table and then the foreign one. An empty
        /// strike is searched as "0", and null comes back when neither table matches. For example,
        /// ("TXF", "202503", "0", 'F') finds the future's commodx.
        /// </summary>
        public static string MonthEncode(string Com, string YearMonth, string StrikePirce, char CP)
        {
            if (dvCommodity == null)
            {
                dvCommodity = new DataView(Global.DsCommodity.Tables[0], "", "commodity,month,strike_price,cp", DataViewRowState.CurrentRows);
            }

            DataRow[] row;
            row = Global.DsCommodity.Tables[0].Select("commodity = '" + Com + "' AND month = '" + YearMonth + "' AND strike_price = '" +
                (StrikePirce != "" ? StrikePirce : "0") + "' AND cp = '" + CP.ToString() + "'");
            if (row.Length == 0)
            {
                if (Global.DtForeignCommodity != null)
                {
                    if (dvForeignCommodity == null)
                    {
                        dvForeignCommodity = new DataView(Global.DtForeignCommodity, "", "commodity,month,strike_price,cp", DataViewRowState.CurrentRows);
                    }

                    // The foreign table is searched under a lock on the table itself.
                    lock (Global.DtForeignCommodity)
                    {
                        row = Global.DtForeignCommodity.Select("commodity = '" + Com + "' AND month = '" + YearMonth + "' AND strike_price = '" +
                            (StrikePirce != "" ? StrikePirce : "0") + "' AND cp = '" + CP.ToString() + "'");
                    }
                }
            }

            if (row.Length != 0)
                return row[0]["commodx"].ToString();
            else
                return null;
        }

        public static void MonthDecode(string Symbol,ref string Com, ref string YearMonth, ref double StrikePrice, ref char CP)
        {
            // For callers that don't need the foreign flag.
            bool b = false;
            MonthDecode(Symbol, ref Com, ref YearMonth, ref StrikePrice, ref CP, ref b);
        }

        public static void MonthDecode(string Symbol, ref string Com, ref string YearMonth, ref double StrikePrice, ref char CP, ref bool IsForeign)
        {
            // Tried in order until one works: the domestic table; the last-month table, or else a
            // two-leg domestic spread; the foreign table; parsing the symbol text by its
            // three-letter prefix; and finally splitting it as a foreign future. Every path sets
            // all four outputs, except the foreign row found at the end, which keeps its table
            // values. Com is null only when nothing at all matched.
            IsForeign = false;
            DataRow dr = Global.DsCommodity.Tables["commodity"].Rows.Find(Symbol);
            if (dr == null && Global.DsLastMonthCommodity != null)
            {
                IsForeign = false;
                dr = Global.DsLastMonthCommodity.Tables["commodity"].Rows.Find(Symbol);

            }
            else if (dr == null && Global.DsCommodity != null && Symbol.Contains("/"))
            {
                string[] ss = Symbol.Split('/');
                if (ss.Length == 2)
                {
                    dr = Global.DsCommodity.Tables["commodity"].Rows.Find(ss[0]);
                    if (dr != null)
                    {
                        DataRow[] rows = Global.DtMonthDistinct.Select("Com='" + dr["commodity"] + "'");
                        DataRow dr2 = null;
                        // A two-character second leg is completed with the commodity's Symbol3
                        // prefix before the lookup. A longer leg is looked up as given.
                        if (ss[1].Length == 2 && rows.Length != 0)
                        {
                            dr2 = Global.DsCommodity.Tables["commodity"].Rows.Find(rows[0]["Symbol3"] + ss[1]);
                        }
                        else
                        {
                            dr2 = Global.DsCommodity.Tables["commodity"].Rows.Find(ss[1]);
                        }

                        if (dr != null && dr2 != null)
                        {
                            IsForeign = false;

                            //轉換為本地商品
                            try
                            {
                            // The spread is registered as a local commodity through the main
                            // form's initial helper, which is created here if it doesn't exist
                            // yet. A failure is logged and decoding carries on.
                            if (Global.frmMain.theInitail == null)
                            {
                                Global.frmMain.theInitail = new BRIVATIX.Initial.clsInitial();
                            }
                            Global.frmMain.theInitail.CompositeOneCommodity(dr["commodity"].ToString(), dr["month"].ToString(), dr2["commodity"].ToString(), dr2["month"].ToString());
                                Logger.TraceLog("CompositeOneCommodity MonthDecode組商品 ", Symbol, dr["commodity"].ToString(), dr["month"].ToString(), dr2["commodity"].ToString(), dr2["month"].ToString());
                            }
                            catch (Exception ex)
                            {
                                Logger.TraceLog("CompositeOneCommodity MonthDecode組商品 exception", ex.Message, ex.StackTrace);
                            }
                            // Com joins the first leg's commodity with the second's. A FIMTX
                            // second leg becomes "→MTX", and other second legs become "→" plus
                            // Symbol3 when a Symbol3 row was found. YearMonth keeps the first
                            // month whole and four digits of the second, as in "202503/2506";
                            // strike comes from leg one and CP is 'Y'.
                            Com = dr["commodity"].ToString() + dr2["commodity"].ToString().Replace("FIMTX", "→MTX").Replace(dr2["commodity"].ToString(), rows.Length != 0 ? "→" + rows[0]["Symbol3"] : dr2["commodity"].ToString());
                            YearMonth = CompositeCommodity(dr["month"].ToString(), dr2["month"].ToString(), 4);
                            StrikePrice = Convert.ToDouble(dr["strike_price"]);
                            CP = 'Y';
                            return;
                        }
                    }
                }
            }
            if (dr == null && Global.DtForeignCommodity != null)
            {
                string[] ss = Symbol.Split('/');
                // IsForeign is set to true before the lookup. The text-parsing block below sets it
                // back to false when nothing here matches.
                IsForeign = true;
                if (ss.Length == 1)
                {
                    dr = Global.DtForeignCommodity.Rows.Find(Symbol);
                }
                else
                {
                    // Foreign spread: commodity and month come from the first leg's row, and the
                    // raw second leg is appended to the month after '/'.
                    dr = Global.DtForeignCommodity.Rows.Find(ss[0]);
                    if (dr != null)
                    {
                        Com = dr["commodity"].ToString();
                        YearMonth = dr["month"].ToString() + '/' + ss[1];
                        StrikePrice = Convert.ToDouble(dr["strike_price"]);
                        CP = 'Y';
                        return;
                    }
                }
            }
            if (dr == null && Symbol.Length > 4)
            {
                IsForeign = false;
                // The first three characters find the commodity in DtCommodityDistinct, and its CP
                // column tells futures ('F') from options. Convert.ToChar needs that column to
                // hold exactly one character.
                string strCom3 = Symbol.Substring(0, 3);
                DataRow[] rows = Global.DtCommodityDistinct.Select("Symbol3='" + strCom3 + "'");
                if (rows.Length != 0)
                {
                    Com = rows[0]["Com"].ToString();
                    CP = Convert.ToChar(rows[0]["CP"]);
                    int iToday = DateTime.Today.Month;

                    int iMonth, iYear;
                    if (CP == 'F')
                    {
                        string strMonth, strMC, strYC;
                        int stm, ytm, nYearStart;
                        // Futures text: character 3 is the month letter and character 4 the year
                        // digit. A digit at or above this year's last digit stays in this decade,
                        // and a lower one moves to the next. In 2025, "TXFC5" gives "202503"; in
                        // 2027 it gives "203503".
                        strMC = Symbol.Substring(3, 1);
                        strYC = Symbol.Substring(4, 1);
                        StrikePrice = 0;
                        strMonth = ConvertMonth_SP2YU(strMC);
                        int.TryParse(strMonth, out stm);
                        int.TryParse(strYC, out ytm);
                        string sYear, yearstart;
                        sYear = DateTime.Today.ToString("yyyy").Substring(3, 1);
                        yearstart = DateTime.Today.ToString("yyyy").Substring(0, 3);
                        int.TryParse(sYear, out iYear);
                        int.TryParse(yearstart, out nYearStart);

                        if (ytm >= iYear)
                        {
                            YearMonth = yearstart + strYC + strMonth;
                        }
                        else
                        {
                            YearMonth = (nYearStart + 1) + strYC + strMonth;
                        }
                        return;
                    }
                    else
                    {
                        // Option text needs ten characters: a three-character prefix, a five-digit
                        // strike, then the month letter and year digit. Shorter symbols give Com
                        // null and blank outputs.
                        if (Symbol.Length < 10)
                        {
                            Com = null;
                            StrikePrice = 0;
                            YearMonth = "";
                            CP = ' ';
                            return;
                        }
                        string strMonth, strMC, strYC;
                        int stm, ytm, nYearStart;
                        strMC = Symbol.Substring(8, 1).ToUpper();
                        strYC = Symbol.Substring(9, 1);
                        if (!double.TryParse(Symbol.Substring(3, 5), out StrikePrice)) StrikePrice = 0;
                        string cStr = "ABCDEFGHIJKL";
                        string pStr = "MNOPQRSTUVWX";
                        // The month letter also gives call (A–L) or put (M–X). Any other letter
                        // leaves CP as ' ' and the month as "".
                        CP = cStr.Contains(strMC) ? 'C' : pStr.Contains(strMC) ? 'P' : ' ';

                        strMonth = ConvertMonth_SP2YU(strMC);
                        int.TryParse(strMonth, out stm);
                        int.TryParse(strYC, out ytm);

                        string sYear, yearstart;
                        sYear = DateTime.Today.ToString("yyyy").Substring(3, 1);
                        yearstart = DateTime.Today.ToString("yyyy").Substring(0, 3);
                        int.TryParse(sYear, out iYear);
                        int.TryParse(yearstart, out nYearStart);

                        if (ytm >= iYear)
                        {
                            YearMonth = yearstart + strYC + strMonth;
                        }
                        else
                        {
                            YearMonth = (nYearStart + 1) + strYC + strMonth;
                        }
                        return;
                    }
                }
                else if (strCom3 == "TX1" || strCom3 == "TX2" || strCom3 == "TX4" || strCom3 == "TX5")
                {
                    // TX1, TX2, TX4 and TX5 are decoded even though the distinct table has no rows
                    // for them. Ten or more characters use the option layout; shorter symbols read
                    // the month letter at 3 and the year digit at 4 with strike 0. CP still comes
                    // from the letter either way.
                    Com = strCom3;
                    //日盤期權
                    string strMonthC, strMonth, strYearC;
                    if (Symbol.Length >= 10)
                    {//日盤
                        strMonthC = Symbol.Substring(8, 1).ToUpper();
                        strYearC = Symbol.Substring(9, 1);
                        if (!double.TryParse(Symbol.Substring(3, 5), out StrikePrice)) StrikePrice = 0;
                    }
                    else
                    {//盤後
                        strMonthC = Symbol.Substring(3, 1);
                        strYearC = Symbol.Substring(4, 1);
                        StrikePrice = 0;
                    }

                    string cStr = "ABCDEFGHIJKL";
                    string pStr = "MNOPQRSTUVWX";
                    CP = cStr.Contains(strMonthC) ? 'C' : pStr.Contains(strMonthC) ? 'P' : ' ';

                    strMonth = ConvertMonth_SP2YU(strMonthC);
                    int nStrMonth, nStrYearC;
                    int.TryParse(strMonth, out nStrMonth);
                    int this_M = DateTime.Today.Month;
                    int.TryParse(strYearC, out nStrYearC);

                    string strThisYear, strYearStart;
                    strThisYear = DateTime.Today.ToString("yyyy").Substring(3, 1);
                    strYearStart = DateTime.Today.ToString("yyyy").Substring(0, 3);
                    int nYear, nYearStart;
                    int.TryParse(strThisYear, out nYear);
                    int.TryParse(strYearStart, out nYearStart);

                    if (nStrYearC >= nYear)
                    {
                        YearMonth = strYearStart + strYearC + strMonth;
                    }
                    else
                    {
                        YearMonth = (nYearStart + 1) + strYearC + strMonth;
                    }
                    return;
                }
                else
                {
                    // The pattern isn't anchored, so three letters, five digits, a letter and a
                    // digit anywhere in the symbol match. Its groups are read like the option
                    // layout. A symbol that doesn't match falls through to the foreign split
                    // below.
                    Regex r = new Regex(@"(?<a>[A-Za-z]{3})(?<b>[\d]{5})(?<c>[A-Za-z]{1})(?<d>[\d]{1})");
                    Match m = r.Match(Symbol);
                    if (m.Success)
                    {
                        Com = m.Groups["a"].Value;
                        if (!double.TryParse(m.Groups["b"].Value, out StrikePrice)) StrikePrice = 0;
                        string MonthC = m.Groups["c"].Value.ToUpper();
                        string Month;
                        string YearC = m.Groups["d"].Value;
                        string cStr = "ABCDEFGHIJKL";
                        string pStr = "MNOPQRSTUVWX";
                        CP = cStr.Contains(MonthC) ? 'C' : pStr.Contains(MonthC) ? 'P' : ' ';

                        Month = ConvertMonth_SP2YU(MonthC);
                        int nMonth, nYearC;
                        int.TryParse(Month, out nMonth);
                        int this_M = DateTime.Today.Month;
                        int.TryParse(YearC, out nYearC);

                        string ThisYear, YearStart;
                        ThisYear = DateTime.Today.ToString("yyyy").Substring(3, 1);
                        YearStart = DateTime.Today.ToString("yyyy").Substring(0, 3);
                        int nYear, nYearStart;
                        int.TryParse(ThisYear, out nYear);
                        int.TryParse(YearStart, out nYearStart);

                        if (nYearC >= nYear)
                        {
                            YearMonth = YearStart + YearC + Month;
                        }
                        else
                        {
                            YearMonth = (nYearStart + 1) + YearC + Month;
                        }
                        return;
                    }
                }
            }
            // Anything still unmatched is split as a foreign future whenever the foreign table
            // exists. Even "XYZ" then gives Com "XYZ" and YearMonth "20".
            if (dr == null && Global.DtForeignCommodity != null)
            {
                IsForeign = true;
                ForeignSymbolSplit(Symbol, ref Com, ref YearMonth);
                StrikePrice = 0;
                CP = 'F';
                return;
            }

            if (dr != null)
            {
                // A table row supplies every field. Convert.ToChar needs the cp column to hold
                // exactly one character.
                Com = dr["commodity"].ToString();
                YearMonth = dr["month"].ToString();
                StrikePrice = Convert.ToDouble(dr["strike_price"]);
                CP = Convert.ToChar(dr["cp"]);
            }
            else
            {
                Com = null;
                YearMonth = null;
                StrikePrice = 0;
                CP = ' ';
            }
        }

        public static string chg_option(string Symbol)
        {

            string Com = "", YearMonth = "";
            char CP = ' ';
            double StrikePrice = 0;

            MonthDecode(Symbol, ref Com, ref YearMonth, ref StrikePrice, ref CP);
            if (Com != null)
            {
                // yyyyMM is cut to yyMM by dropping two characters, except for commodities ending
                // in FX or OX.
                if (!Com.EndsWith("FX") && !Com.EndsWith("OX") && YearMonth.Length > 2) YearMonth = YearMonth.Substring(2); //yyyyMM-->yyMM
                switch (CP)
                {
                    case 'F':
                        #region Convert Symbol to association code
                        // Futures whose packet is already cached use that entry's stock-future
                        // flag and code, for example "<code> <Com>-2503". Otherwise the stock_id
                        // column, when present, adds the same prefix.
                        if (TMessagePacket.xx避免重複讀取.ContainsKey(Symbol) == true)
                        {
                            if (TMessagePacket.xx避免重複讀取[Symbol].Is個股期貨 == true)
                                return TMessagePacket.xx避免重複讀取[Symbol].個股期貨代碼 + " " + Com + "-" + YearMonth;
                            else
                                return Com + "-" + YearMonth;
                        }

                        if (Global.DtCommodityDistinct.Columns.Contains("stock_id"))
                        {
                            DataRow dr = Global.DtCommodityDistinct.Rows.Find(Com);
                            if (dr != null && dr["stock_id"] != DBNull.Value && dr["stock_id"].ToString().Trim().Length > 0)
                            {
                                return dr["stock_id"].ToString().Trim() + " " + Com + "-" + YearMonth;
                            }
                            else return Com + "-" + YearMonth;
                        }
                        else return Com + "-" + YearMonth;

                        #endregion
                    // Spreads get the stock_id prefix when the distinct table has a non-blank one
                    // for the commodity.
                    case 'Y':
                        DataRow dr2 = Global.DtCommodityDistinct.Rows.Find(Com);
                        if(dr2 != null && dr2["stock_id"] != DBNull.Value && dr2["stock_id"].ToString().Trim().Length > 0)
                            return dr2["stock_id"].ToString().Trim() + " " + Com + "-" + YearMonth;
                        else return Com + "-" + YearMonth;

                    default:
                        // Options show commodity, month, strike and call/put. Format "###0.###"
                        // drops trailing zeros, so 18000 gives "TXO-2503-18000C" and 18000.5 gives
                        // "18000.5C".
                        return Com + "-" + YearMonth + "-" + StrikePrice.ToString("###0.###") + CP;
                }
            }
            // A symbol that doesn't decode is returned unchanged, so display code and symbol are
            // then the same.
            return Symbol;
        }

        public static string unchg_option(string Symbol)
        {
            // Undoes chg_option: two parts are decoded as a future, three as an option whose last
            // part is the strike then C or P (four parts as an option too). The stock code before
            // the commodity is dropped and the yyMM gets its "20" back. Anything else is returned
            // unchanged.
            string[] L = Symbol.Split('-');
            // Text up to the last space is dropped, so "<code> CDF-2503" becomes "CDF" and "2503".
            L[0] = L[0].Substring(L[0].LastIndexOf(' ') + 1);
            // The "20" goes back only on a four-character month, so "TXO-2503-18000C" looks up
            // ("TXO", "202503", "18000", 'C').
            if (L.Length > 1 && !L[0].EndsWith("FX") && !L[0].EndsWith("OX") && L[1].Length == 4) L[1] = "20" + L[1];
            if (L.Length == 2)
            {
                return MonthEncode(L[0], L[1], "0", 'F');
            }
            else if (L.Length == 3)
            {
                return MonthEncode(L[0], L[1], L[2].Substring(0, L[2].Length - 1), L[2][L[2].Length - 1]);
            }
            else if (L.Length == 4)
            {
                return MonthEncode(L[0], L[1], L[2], Convert.ToChar(L[3]));
            }
            return Symbol;
        }

        
        /// <summary>
        /// Counts lots for the order's account and trader, from open positions plus working
        /// domestic orders plus this order. Two totals come out: all symbols, and symbols starting
        /// with "TX". Both are stored on ord and must be within Global.QtyCheck_Fitx and
        /// QtyCheck_Total for true. Any exception is logged and gives false.
        /// </summary>
        public static bool QtyCheck(YOrder ord)
        {
            double iFitxLots = 0;
            double iTotalLots = 0;

            // Each symbol maps to object[6]: [0] working buy, [1] working sell, [2] weighted
            // position buy, [3] weighted position sell, [4] raw position buy lots, [5] raw
            // position sell lots.
            Hashtable SymbolQty_list = new Hashtable();

            try
            {
                foreach (DataRow rr in Global.OIReport.Select("Account ='" + ord.Account + "' and Trader='" + ord.SalesID + "'"))
                {
                    double b = 0, s = 0, b_op = 0, s_op = 0;
                    if (rr["bs"].ToString() == "B")
                    {
                        // Lots outside the two comp columns and the day-trade column count twice,
                        // and those columns count once. Lots 5, comp 1+0 and day-trade 2 give (5 −
                        // 3) × 2 + 3 = 7.
                        b = (Convert.ToInt16(rr["Lots"]) - Convert.ToInt16(rr["f_comp_plus"]) - Convert.ToInt16(rr["f_comp_minus"]) - Convert.ToInt16(rr["LotsDayTrade"])) * 2 + Convert.ToInt16(rr["f_comp_plus"]) + Convert.ToInt16(rr["f_comp_minus"]) + Convert.ToInt16(rr["LotsDayTrade"]);
                        b_op = Convert.ToInt16(rr["Lots"]);
                    }
                    else
                    {
                        s = (Convert.ToInt16(rr["Lots"]) - Convert.ToInt16(rr["f_comp_plus"]) - Convert.ToInt16(rr["f_comp_minus"]) - Convert.ToInt16(rr["LotsDayTrade"])) * 2 + Convert.ToInt16(rr["f_comp_plus"]) + Convert.ToInt16(rr["f_comp_minus"]) + Convert.ToInt16(rr["LotsDayTrade"]);
                        s_op = Convert.ToInt16(rr["Lots"]);
                    }

                    if (!SymbolQty_list.Contains(rr["Symbol"].ToString()))
                    {
                        SymbolQty_list.Add(rr["Symbol"].ToString(), new object[] { 0, 0, b, s, b_op, s_op });
                    }
                    else
                    {
                        object[] temp = (object[])SymbolQty_list[rr["Symbol"].ToString()];
                        temp[2] = Convert.ToDouble(temp[2]) + b;
                        temp[3] = Convert.ToDouble(temp[3]) + s;
                        temp[4] = Convert.ToDouble(temp[4]) + b_op;
                        temp[5] = Convert.ToDouble(temp[5]) + s_op;
                    }
                }

                // FindRows needs dvOrderIm sorted on the account and sales id columns, in that
                // order.
                DataRowView[] r = Global.dvOrderIm.FindRows(new object[] { ord.Account, ord.SalesID });
                for (int i = 0; i < r.Length; i++)
                {
                    // The row whose network_id equals ord.ClOrdID is skipped. The order's own
                    // quantity is added once further down, so this row must not count as well.
                    if (!(r[i]["network_id"] != DBNull.Value && r[i]["network_id"].ToString() == ord.ClOrdID))
                    {
                        if (!Convert.ToBoolean(r[i]["is_foreign"]))
                        {
                            // Only orders with status empty, 委託, 部份成交 or 減量 count. The remaining
                            // quantity is orig − change − trade. The half weight comes from
                            // ord.OrderKind and applies to every working order counted here.
                            if ((string)r[i]["status"] == ""
                                || (string)r[i]["status"] == "委託"
                                || (string)r[i]["status"] == "部份成交"
                                || (string)r[i]["status"] == "減量")
                            {
                                double b = 0, s = 0;
                                if ((string)r[i]["bs"] == "B")
                                {
                                    b = ((short)r[i]["orig_qty"] - (short)r[i]["change_qty"] - (short)r[i]["trade_qty"]) * (ord.OrderKind == YOrder.OrderKindEnum.當沖 ? 0.5 : 1);
                                }
                                else
                                {
                                    s = ((short)r[i]["orig_qty"] - (short)r[i]["change_qty"] - (short)r[i]["trade_qty"]) * (ord.OrderKind == YOrder.OrderKindEnum.當沖 ? 0.5 : 1);
                                }

                                if (!SymbolQty_list.Contains(r[i]["Sym"].ToString()))
                                {
                                    SymbolQty_list.Add(r[i]["Sym"].ToString(), new object[] { 0, 0, 0, 0, 0, 0 });
                                    object[] temp = (object[])SymbolQty_list[r[i]["Sym"].ToString()];
                                    temp[0] = b;
                                    temp[1] = s;
                                }
                                else
                                {
                                    object[] temp = (object[])SymbolQty_list[r[i]["Sym"].ToString()];
                                    temp[0] = Convert.ToDouble(temp[0]) + b;
                                    temp[1] = Convert.ToDouble(temp[1]) + s;
                                }
                            }
                        }

                    }
                }

                foreach (string key in SymbolQty_list.Keys)
                {
                    object[] temp = (object[])SymbolQty_list[key];
                    // The new order's quantity goes on its side of its own symbol, at half weight
                    // for a day-trade order.
                    if (key == ord.Symbol)
                    {
                        if (ord.Side == YOrder.SideEnum.買)
                            temp[0] = Convert.ToDouble(temp[0]) + (ord.OrderKind == YOrder.OrderKindEnum.當沖 ? 0.5 : 1) * ord.OrdQty;
                        else
                            temp[1] = Convert.ToDouble(temp[1]) + (ord.OrderKind == YOrder.OrderKindEnum.當沖 ? 0.5 : 1) * ord.OrdQty;
                    }

                    // With no position, a symbol counts its larger working side. Otherwise it
                    // counts the larger of raw position plus working order for each side. For [0,
                    // 1, 6, 0, 3, 0]: 6 + 0 ≥ 1, so it adds max(3 + 0, 0 + 1) = 3.
                    if (Convert.ToDouble(temp[2]) == 0 && Convert.ToDouble(temp[3]) == 0)
                    {
                        iTotalLots += Math.Max(Convert.ToDouble(temp[0]), Convert.ToDouble(temp[1]));
                        if (key.StartsWith("TX"))
                        {
                            iFitxLots += Math.Max(Convert.ToDouble(temp[0]), Convert.ToDouble(temp[1]));
                        }
                    }
                    else if (Convert.ToDouble(temp[2]) + Convert.ToDouble(temp[0]) >= Convert.ToDouble(temp[1])
                        || Convert.ToDouble(temp[3]) + Convert.ToDouble(temp[1]) >= Convert.ToDouble(temp[0]))
                    {
                        iTotalLots += Math.Max(Convert.ToDouble(temp[4]) + Convert.ToDouble(temp[0]),
                            Convert.ToDouble(temp[5]) + Convert.ToDouble(temp[1]));
                        if (key.StartsWith("TX"))
                        {
                            iFitxLots += Math.Max(Convert.ToDouble(temp[4]) + Convert.ToDouble(temp[0]),
                            Convert.ToDouble(temp[5]) + Convert.ToDouble(temp[1]));
                        }
                    }
                    else
                    {
                        iTotalLots += Math.Max(Convert.ToDouble(temp[4]) + (Convert.ToDouble(temp[1]) + Convert.ToDouble(temp[3]) - Convert.ToDouble(temp[0]) - Convert.ToDouble(temp[2])),
                            Convert.ToDouble(temp[5]) + (Convert.ToDouble(temp[0]) + Convert.ToDouble(temp[2]) - Convert.ToDouble(temp[1]) - Convert.ToDouble(temp[3])));
                        if (key.StartsWith("TX"))
                        {
                            iFitxLots += Math.Max(Convert.ToDouble(temp[4]) + (Convert.ToDouble(temp[1]) + Convert.ToDouble(temp[3]) - Convert.ToDouble(temp[0]) - Convert.ToDouble(temp[2])),
                            Convert.ToDouble(temp[5]) + (Convert.ToDouble(temp[0]) + Convert.ToDouble(temp[2]) - Convert.ToDouble(temp[1]) - Convert.ToDouble(temp[3])));
                        }
                    }
                }

                // A symbol with no position or working order adds the order's full quantity here,
                // without the day-trade halving.
                if (!SymbolQty_list.Contains(ord.Symbol))
                {
                    iTotalLots += ord.OrdQty;
                    if (ord.Symbol.StartsWith("TX"))
                    {
                        iFitxLots += ord.OrdQty;
                    }
                }

                ord.fitxQty = iFitxLots;
                ord.totalQty = iTotalLots;

                // Both limits are inclusive and both must hold.
                if (iFitxLots <= Global.QtyCheck_Fitx && iTotalLots <= Global.QtyCheck_Total) return true;
                else return false;
            }
            catch (Exception exc)
            {
                Global.swLog.WriteLine("lib.cs QtyCheck(): " + exc.Message + exc.StackTrace);
                return false;
            }
        }
    }
}
