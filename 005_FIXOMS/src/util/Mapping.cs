/*
 * Translates code values, mostly single characters, into a FieldStruct that pairs a text label
 * with a foreground and a background colour, and maps a few enums and tag numbers to their code
 * strings. Most lookups come in pairs. The string overload returns an empty label in the normal
 * colours for text of two or more characters; otherwise it hands the text to Common.Covt_Char and
 * calls the char overload. The char overload starts from Global.Color's normal pair and overrides
 * the label and colours in a switch. Nested classes group the lookups by area, and MsgCode_Info
 * alone reads shared state: a loaded message table and the static row field dr.
 */
#pragma warning disable 0219, 0414, CS0649
namespace FIXOMS.util
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Threading;

    /* 數據映射*/
    public class Mapping
    {
        /// <summary>
        /// All members are static, so an instance carries no state and the public constructor does
        /// nothing.
        /// </summary>
        public Mapping()
        {
        }

        /// <summary>
        /// Result shape returned by every _Info lookup: a label plus two System.Drawing colours. As
        /// a struct it is returned by value, so a caller that edits one result does not affect any
        /// other. A freshly created instance has Name null and both colours equal to Color.Empty
        /// until a lookup assigns them, which is why each lookup sets the colours before its
        /// switch.
        /// </summary>
        public struct FieldStruct
        {
            public string Name;
            public System.Drawing.Color ColorFore;
            public System.Drawing.Color ColorBack;
        }
        /// <summary>
        /// Receives the result of each Rows.Find call in MsgCode_Info, null included, and keeps it
        /// after that call returns. Being static, this one field is shared by every caller of the
        /// class.
        /// </summary>
        private static DataRow dr;

        /// <summary>
        /// Account status lookup for a value held as text.
        /// </summary>
        public static FieldStruct AcctStatus_Info(string value0)
        {
            // A code is one character, so text of length two or more is answered here with an
            // empty label in the normal colours and never converted. A null string throws
            // NullReferenceException at the Length check. Every string overload below that tests
            // Length uses this same guard.
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            // Strings of length 0 or 1 go through Common.Covt_Char, and the char overload decides
            // the result.
            return AcctStatus_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Each recognised code gets a label of the form (code)Text built from the character
        /// itself, so '3' gives "(3)Frozen". Only '0' keeps the normal colours. 'N' is set apart
        /// with gray on pink, and codes 1 to 5 all share gray on light gray. Any other character
        /// returns the defaults set below.
        /// </summary>
        public static FieldStruct AcctStatus_Info(Char value0)
        {
            FieldStruct S_Value;
            /*
             * 0	Normal
                3	Frozen
                1	Canceled
                2	Reneged
                4	Standstill
                5	Rejection
                N  Not Exist
             */
            S_Value = new FieldStruct();
            // Name starts as the empty string, so an unrecognised code yields "" and the label
            // this lookup returns is never null.
            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            // The block comment above lists the codes in a different order from these cases; the
            // result depends only on which case matches.
            switch (value0)
            {
                case 'N':
                    S_Value.Name = "(" + value0.ToString() + ")Not exist";
                    S_Value.ColorFore = Color.Gray;
                    S_Value.ColorBack = Color.Pink;
                    break;
                case '0':
                    S_Value.Name = "(" + value0.ToString() + ")Normal";
                    break;
                case '1':
                    S_Value.Name = "(" + value0.ToString() + ")Canceled";
                    S_Value.ColorFore = Color.Gray;
                    S_Value.ColorBack = Color.LightGray;
                    break;
                case '2':
                    S_Value.Name = "(" + value0.ToString() + ")Reneged";
                    S_Value.ColorFore = Color.Gray;
                    S_Value.ColorBack = Color.LightGray;
                    break;
                case '3':
                    S_Value.Name = "(" + value0.ToString() + ")Frozen";
                    S_Value.ColorFore = Color.Gray;
                    S_Value.ColorBack = Color.LightGray;
                    break;
                case '4':
                    S_Value.Name = "(" + value0.ToString() + ")Standstill";
                    S_Value.ColorFore = Color.Gray;
                    S_Value.ColorBack = Color.LightGray;
                    break;
                case '5':
                    S_Value.Name = "(" + value0.ToString() + ")Rejection";
                    S_Value.ColorFore = Color.Gray;
                    S_Value.ColorBack = Color.LightGray;
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Access-type lookup for text; multi-character text gets the empty label before any
        /// conversion.
        /// </summary>
        public static FieldStruct DMA_Manual_B_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return DMA_Manual_B_Info(FIXOMS.util.Common.Covt_Char(value0));

        }
        /// <summary>
        /// Recognises B, D and M. Both and DMA share a steel-blue foreground, while Manual keeps
        /// the normal colours. Any other code, X included, gets an empty label in the normal
        /// colours.
        /// </summary>
        public static FieldStruct DMA_Manual_B_Info(Char value0)
        {
            FieldStruct S_Value;

            S_Value = new FieldStruct();
            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'B':
                    S_Value.Name = "Both";
                    S_Value.ColorFore = Color.SteelBlue;
                    break;
                case 'D':
                    S_Value.Name = "DMA";
                    S_Value.ColorFore = Color.SteelBlue;
                    break;
                case 'M':
                    S_Value.Name = "Manual";
                    break;
                default:
                    break;
            }
            return S_Value;
        }
        /// <summary>
        /// String entry for the X variant; text longer than one character gets the empty label.
        /// </summary>
        public static FieldStruct DMA_Manual_X_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return DMA_Manual_X_Info(FIXOMS.util.Common.Covt_Char(value0));

        }
        /// <summary>
        /// D and M are labelled as in DMA_Manual_B_Info, with D in steel blue. X is accepted and
        /// echoed as the label "X" in the normal colours. B has no case here, so it returns an
        /// empty label.
        /// </summary>
        public static FieldStruct DMA_Manual_X_Info(Char value0)
        {
            FieldStruct S_Value;

            S_Value = new FieldStruct();
            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'D':
                    S_Value.Name = "DMA";
                    S_Value.ColorFore = Color.SteelBlue;
                    break;
                case 'M':
                    S_Value.Name = "Manual";
                    break;
                case 'X':
                    S_Value.Name = "X";
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Handling-instruction lookup for text.
        /// </summary>
        public static FieldStruct HandlInst_Info(string value0)
        {
            // Here a long string yields Name "" while an unrecognised single code yields Name null
            // from the char overload, so the two no-match paths return different labels.
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

            return HandlInst_Info(FIXOMS.util.Common.Covt_Char(value0));
        }

        //HandlInst_Info
        public static FieldStruct HandlInst_Info(char value0)
        {
            FieldStruct S_Value;

            // Name is not preset, so any code other than 1, 2 or 3 returns Name null. Codes 2 and
            // 3 both collapse to the label Manual, so the label alone cannot tell them apart. The
            // colours stay normal in every case.
            S_Value = new FieldStruct();
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                //	AutomatedExecutionOrderPrivateNoBrokerIntervention   DMA
                case '1':
                    S_Value.Name = "DMA";
                    break;
                //	AutomatedExecutionOrderPublicBrokerInterventionOK	Manual
                case '2':
                    S_Value.Name = "Manual";
                    break;
                //	ManualOrderBestExecution							Manual
                case '3':
                    S_Value.Name = "Manual";
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Last-market lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct LastMkt_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

            return LastMkt_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        public static FieldStruct LastMkt_Info(char value0)
        {
            FieldStruct S_Value;

            // Only '1' (Default) and '2' (MIC) have labels. The colours never change, and Name is
            // left null for any other code.
            S_Value = new FieldStruct();
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case '1':
                    S_Value.Name = "Default";
                    break;
                case '2':
                    S_Value.Name = "MIC";
                    break;
                default:
                    break;
            }
            return S_Value;
        }


        public static FieldStruct PassNettermCheck_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return PassNettermCheck_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Code 0 shows as "(0) Check" in the normal colours, while 1 shows as "(1) Pass" in navy
        /// on misty rose, so only the pass case changes colour. These labels have a space after the
        /// closing bracket, unlike the account and order status labels.
        /// </summary>
        public static FieldStruct PassNettermCheck_Info(Char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();

            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case '0':
                    S_Value.Name = "(0) Check";
                    break;
                case '1':
                    S_Value.Name = "(1) Pass";
                    S_Value.ColorFore = Color.Navy;
                    S_Value.ColorBack = Color.MistyRose;
                    break;
                default:
                    break;
            }
            return S_Value;
        }


        /// <summary>
        /// Result lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct Result_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return Result_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// The labelled codes are grouped by colour. Fail is white on red, C is red, E maroon and R
        /// dark green, while I, N, O and S are blue. D, G, H, P and Q are listed with no body, so
        /// they return the same empty label in the normal colours as an unknown code.
        /// </summary>
        public static FieldStruct Result_Info(Char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();

            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'C':
                    S_Value.Name = "Checked";
                    S_Value.ColorFore = Color.Red;
                    break;
                case 'D':
                    break;
                case 'E':
                    S_Value.Name = "Existed";
                    S_Value.ColorFore = Color.Maroon;
                    break;
                case 'F':
                    S_Value.Name = "Fail";
                    S_Value.ColorFore = Color.White;
                    S_Value.ColorBack = Color.Red;
                    break;
                case 'G':
                    break;
                case 'H':
                    break;
                case 'I':
                    S_Value.Name = "Import OK";
                    S_Value.ColorFore = Color.Blue;
                    break;
                case 'N':
                    S_Value.Name = "No Need";
                    S_Value.ColorFore = Color.Blue;
                    break;
                case 'O':
                    S_Value.Name = "OK";
                    S_Value.ColorFore = Color.Blue;
                    break;
                case 'P':
                    break;
                case 'Q':
                    break;
                case 'R':
                    S_Value.Name = "Ready";
                    S_Value.ColorFore = Color.DarkGreen;
                    break;
                case 'S':
                    S_Value.Name = "Successful";
                    S_Value.ColorFore = Color.Blue;
                    break;

                default:
                    break;
            }
            return S_Value;
        }
        /// <summary>
        /// Role lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct Role_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return Role_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Five role letters map to job titles and the colours stay normal for all of them. Name is
        /// not preset, so an unknown letter returns Name null, and lowercase letters match nothing.
        /// </summary>
        public static FieldStruct Role_Info(Char value0)
        {
            FieldStruct S_Value;

            S_Value = new FieldStruct();
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'S':
                    S_Value.Name = "Sales Trader";
                    break;
                case 'D':
                    S_Value.Name = "Dealer";
                    break;
                case 'H':
                    S_Value.Name = "Head Dealer";
                    break;
                case 'I':
                    S_Value.Name = "IT";
                    break;
                case 'O':
                    S_Value.Name = "Operator";
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Position-effect lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct PositionEffect_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return PositionEffect_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Each of the three codes gets its own colouring: X is red, C green and O white on purple.
        /// Any other character returns an empty label, because Name is preset to "".
        /// </summary>
        public static FieldStruct PositionEffect_Info(char value0)
        {

            FieldStruct S_Value;
            S_Value = new FieldStruct();
            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            switch (value0)
            {
                /*PositionEffect.AUTO*/
                case 'X':
                    S_Value.Name = "Auto";
                    S_Value.ColorFore = Color.Red;
                    break;
                /*PositionEffect.CLOSE*/
                case 'C':
                    S_Value.Name = "Close";
                    S_Value.ColorFore = Color.Green;
                    break;
                /*PositionEffect.OPEN*/
                case 'O':
                    S_Value.Name = "Open";
                    S_Value.ColorFore = Color.White;
                    S_Value.ColorBack = Color.Purple;
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Side lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct Side_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return Side_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Buy ('1') is red and Sell ('2') green. Short Sell ('5') is white on purple, the same
        /// pair PositionEffect_Info gives Open. Any other side code gets an empty label in the
        /// normal colours.
        /// </summary>
        public static FieldStruct Side_Info(char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();
            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            switch (value0)
            {
                case '1':
                    S_Value.Name = "Buy";
                    S_Value.ColorFore = Color.Red;
                    break;
                case '2':
                    S_Value.Name = "Sell";
                    S_Value.ColorFore = Color.Green;
                    break;
                case '5':
                    S_Value.Name = "Short Sell";
                    S_Value.ColorFore = Color.White;
                    S_Value.ColorBack = Color.Purple;
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// String entry for the extended side lookup.
        /// </summary>
        public static FieldStruct Side_X_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return Side_X_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Differs from Side_Info in two ways: Sell is drawn in blue rather than green, and X is
        /// accepted and echoed as the label "X". Buy and Short Sell match Side_Info exactly.
        /// </summary>
        public static FieldStruct Side_X_Info(char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();
            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            switch (value0)
            {
                case '1':
                    S_Value.Name = "Buy";
                    S_Value.ColorFore = Color.Red;
                    break;
                case '2':
                    S_Value.Name = "Sell";
                    S_Value.ColorFore = Color.Blue;
                    break;
                case '5':
                    S_Value.Name = "Short Sell";
                    S_Value.ColorFore = Color.White;
                    S_Value.ColorBack = Color.Purple;
                    break;
                case 'X':
                    S_Value.Name = "X";
                    break;
                default:
                    break;
            }
            return S_Value;
        }
        /// <summary>
        /// String entry for the short-sell-only side lookup.
        /// </summary>
        public static FieldStruct Side_SS_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return Side_SS_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Marks only short sells. '5' becomes "Short Sell" in white on purple, and every other
        /// code, buys and sells included, comes back with an empty label in the normal colours.
        /// </summary>
        public static FieldStruct Side_SS_Info(char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();
            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            switch (value0)
            {
                case '5':
                    S_Value.Name = "Short Sell";
                    S_Value.ColorFore = Color.White;
                    S_Value.ColorBack = Color.Purple;
                    break;
                default:
                    break;
            }
            return S_Value;
        }


        /// <summary>
        /// Unlike most lookups this takes whole strings and has no length check, so two-letter
        /// codes such as "FD" reach the switch. A null string matches no case and falls to default,
        /// returning the empty label.
        /// </summary>
        public static FieldStruct Source_Info(string value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();
            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            switch (value0)
            {
                // This key returns a list rather than a label. Splitting ",FD,FM,IM,NM" on commas
                // gives five entries with the empty string first, and each entry is a key this
                // switch also accepts, so the list covers every source code handled here.
                case "AllCases":
                    S_Value.Name = ",FD,FM,IM,NM";
                    break;
                // The empty string is itself a code here, labelled Client, and is not treated as a
                // missing value.
                case "":
                    S_Value.Name = "Client";
                    break;
                case "FD":
                    S_Value.Name = "DMA ALGO";
                    break;
                case "FM":
                    S_Value.Name = "Manual ALGO";
                    break;
                case "IM":
                    S_Value.Name = "IOMS ALGO";
                    break;
                case "NM":
                    S_Value.Name = "NP3 ALGO";
                    break;
                default:
                    break;
            }
            return S_Value;

        }

        /// <summary>
        /// Warning-flag lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct Warn_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

            return Warn_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Only 'Y' is flagged. It keeps "Y" as its label and takes Global.Color's warning pair.
        /// Every other character, 'N' included, returns an empty label in the normal colours.
        /// </summary>
        public static FieldStruct Warn_Info(char value0)
        {
            FieldStruct S_Value = new FieldStruct ();

            S_Value.Name = "";
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'Y':
                    S_Value.Name = "Y";
                    S_Value.ColorFore = Global.Color.Warn_F;
                    S_Value.ColorBack = Global.Color.Warn_B;
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Translates a tag number given as text into a column name. The three handled tags are the
        /// standard FIX tags for order quantity (38), order type (40) and price (44). For example,
        /// "44" returns "Price". Any other tag, and null, which matches no case, returns the empty
        /// string rather than null.
        /// </summary>
        public static string OrdTagToColumn(string Tag)
        {
            string S_Value = "";

            switch (Tag)
            {
                case "38":
                    S_Value = "OrderQty";
                    break;
                case "40":
                    S_Value = "OrdType";
                    break;
                case "44":
                    S_Value = "Price";
                    break;
                default:
                    break;
            }

            return S_Value;
        }

        #region Sub Class Common
        /// <summary>
        /// Nested lookups for yes/no fields. Inside Mapping the bare name Common resolves to this
        /// nested class, so reaching the utility class FIXOMS.util.Common needs its full name.
        /// </summary>
        public class Common
        {

            public static FieldStruct YN_Info(string value0)
            {
                // Unlike the other string overloads, longer text is not discarded: it becomes the
                // label itself in the normal colours, so "Yes" comes back as "Yes" and "No" as
                // "No".
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = value0 };
                return YN_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// Y expands to "Yes", N stays "N", and any other character gives an empty label. The
            /// colours never change.
            /// </summary>
            public static FieldStruct YN_Info(Char value0)
            {
                FieldStruct S_Value = new FieldStruct();

                S_Value.Name = "";
                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;
                switch (value0)
                {
                    case 'Y':
                        S_Value.Name = "Yes";
                        break;
                    case 'N':
                        S_Value.Name = "N";
                        break;
                    default:
                        break;
                }
                return S_Value;
            }
        }
        #endregion

        /// <summary>
        /// Order-type lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct OrdType_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return OrdType_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Covers the single-character order-type codes, but only Market (brown) and Limit (dark
        /// cyan) get a colour. Each character matches at most one case, so the order of the cases
        /// has no effect on the result. Name is not preset, so an unknown code returns Name null.
        /// </summary>
        public static FieldStruct OrdType_Info(Char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();

            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case '1':
                    S_Value.Name = "Market";
                    S_Value.ColorFore = Color.Brown;
                    break;
                case '2':
                    S_Value.Name = "Limit";
                    S_Value.ColorFore = Color.DarkCyan;
                    break;
                case '5':
                    S_Value.Name = "Market on close";
                    break;
                case '7':
                    S_Value.Name = "Limit or better";
                    break;
                case 'P':
                    S_Value.Name = "Pegged";
                    break;
                case '3':
                    S_Value.Name = "Stop / Stop Loss";
                    break;
                case '4':
                    S_Value.Name = "Stop Limit";
                    break;
                case '6':
                    S_Value.Name = "With Or Without"; ;
                    break;
                case '8':
                    S_Value.Name = "Limit With Or Without";
                    break;
                case '9':
                    S_Value.Name = "On Basis";
                    break;
                case 'A':
                    S_Value.Name = "On Close";
                    break;
                case 'B':
                    S_Value.Name = "Limit on close";
                    break;
                case 'C':
                    S_Value.Name = "Forex Market";
                    break;
                case 'D':
                    S_Value.Name = "Previously Quoted";
                    break;
                case 'E':
                    S_Value.Name = "Previously Indicated";
                    break;
                case 'F':
                    S_Value.Name = "Forex Limit";
                    break;
                case 'G':
                    S_Value.Name = "Forex Swap";
                    break;
                case 'H':
                    S_Value.Name = "Forex Previously Quoted";
                    break;
                case 'I':
                    S_Value.Name = "Funari";
                    break;
                case 'J':
                    S_Value.Name = "Market If Touched(MIT)";
                    break;
                case 'K':
                    S_Value.Name = "Market With Left Over as Limit";
                    break;
                case 'L':
                    S_Value.Name = "Previous Fund Valuation Point";
                    break;
                case 'M':
                    S_Value.Name = "Next Fund Valuation Point";
                    break;
                case 'Q':
                    S_Value.Name = "Counter-order selection";
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Order-status lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct OrdStatus_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return OrdStatus_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Labels use the (code)Text form; for example, '2' gives "(2)Filled" in blue. New and
        /// Partially Filled share green, while the pending states use chocolate or navy. The two
        /// reject responses X and Y use Global.Color's error pair for both colours.
        /// </summary>
        public static FieldStruct OrdStatus_Info(Char value0)
        {
            FieldStruct S_Value = new FieldStruct();

            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            // Codes 7, 9, the punctuation characters ':' through '@', and B have empty case
            // bodies. Because Name is not preset, they return Name null in the normal colours, the
            // same as a character with no case at all.
            switch (value0)
            {
                case '0':
                    S_Value.Name = "(" + value0.ToString() + ")New";
                    S_Value.ColorFore = Color.Green;
                    break;
                case '1':
                    S_Value.Name = "(" + value0.ToString() + ")Partially Filled";
                    S_Value.ColorFore = Color.Green;
                    break;
                case '2':
                    S_Value.Name = "(" + value0.ToString() + ")Filled";
                    S_Value.ColorFore = Color.Blue;
                    break;
                case '3':
                    S_Value.Name = "(" + value0.ToString() + ")Done for day";
                    break;
                case '4':
                    S_Value.Name = "(" + value0.ToString() + ")Canceled";
                    break;
                case '5':
                    S_Value.Name = "(" + value0.ToString() + ")Replaced";
                    S_Value.ColorFore = Color.Purple;
                    break;
                case '6':
                    S_Value.Name = "(" + value0.ToString() + ")Pending Cancel";
                    S_Value.ColorFore = Color.Chocolate;
                    break;
                case '7':
                    break;
                case '8':
                    S_Value.Name = "(" + value0.ToString() + ")Rejected";
                    S_Value.ColorFore = Color.Red;
                    break;
                case '9':
                    break;
                case ':':
                    break;
                case ';':
                    break;
                case '<':
                    break;
                case '=':
                    break;
                case '>':
                    break;
                case '?':
                    break;
                case '@':
                    break;
                case 'A':
                    S_Value.Name = "(" + value0.ToString() + ")Pending New";
                    S_Value.ColorFore = Color.Chocolate;
                    break;
                case 'B':
                    break;
                case 'C':
                    S_Value.Name = "(" + value0.ToString() + ")Expired";
                    break;
                case 'D':
                    S_Value.Name = "(" + value0.ToString() + ")Restated";
                    break;
                case 'E':
                    S_Value.Name = "(" + value0.ToString() + ")Pending Replace";
                    S_Value.ColorFore = Color.Navy;
                    break;
                case 'F':
                    S_Value.Name = "(" + value0.ToString() + ")Trade";
                    S_Value.ColorFore = Color.DarkOrange;
                    break;
                case 'X':
                    S_Value.Name = "(" + value0.ToString() + ")Cancel Rejected";
                    S_Value.ColorFore = Global.Color.Error_F;
                    S_Value.ColorBack = Global.Color.Error_B;
                    break;
                case 'Y':
                    S_Value.Name = "(" + value0.ToString() + ")Replace Rejected";
                    S_Value.ColorFore = Global.Color.Error_F;
                    S_Value.ColorBack = Global.Color.Error_B;
                    break;
                default:
                    break;
            }
            return S_Value;
        }
        /// <summary>
        /// Execution-type lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct ExecType_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return ExecType_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Same layout and colours as OrdStatus_Info, with three wordings changed: '1' Partial
        /// Fill, '2' Fill and '5' Replace. Two extra trade codes, G and H, are drawn in dark orange
        /// like F. The empty cases and the null Name on no match behave exactly as in
        /// OrdStatus_Info.
        /// </summary>
        public static FieldStruct ExecType_Info(Char value0)
        {
            FieldStruct S_Value = new FieldStruct();
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            switch (value0)
            {
                case '0':
                    S_Value.Name = "(" + value0.ToString() + ")New";
                    S_Value.ColorFore = Color.Green;
                    break;
                case '1':
                    S_Value.Name = "(" + value0.ToString() + ")Partial Fill";
                    S_Value.ColorFore = Color.Green;
                    break;
                case '2':
                    S_Value.Name = "(" + value0.ToString() + ")Fill";
                    S_Value.ColorFore = Color.Blue;
                    break;
                case '3':
                    S_Value.Name = "(" + value0.ToString() + ")Done for day";
                    break;
                case '4':
                    S_Value.Name = "(" + value0.ToString() + ")Canceled";
                    break;
                case '5':
                    S_Value.Name = "(" + value0.ToString() + ")Replace";
                    S_Value.ColorFore = Color.Purple;
                    break;
                case '6':
                    S_Value.Name = "(" + value0.ToString() + ")Pending Cancel";
                    S_Value.ColorFore = Color.Chocolate;
                    break;
                case '7':
                    break;
                case '8':
                    S_Value.Name = "(" + value0.ToString() + ")Rejected";
                    S_Value.ColorFore = Color.Red;
                    break;
                case '9':
                    break;
                case ':':
                    break;
                case ';':
                    break;
                case '<':
                    break;
                case '=':
                    break;
                case '>':
                    break;
                case '?':
                    break;
                case '@':
                    break;
                case 'A':
                    S_Value.Name = "(" + value0.ToString() + ")Pending New";
                    S_Value.ColorFore = Color.Chocolate;
                    break;
                case 'B':
                    break;
                case 'C':
                    S_Value.Name = "(" + value0.ToString() + ")Expired";
                    break;
                case 'D':
                    S_Value.Name = "(" + value0.ToString() + ")Restated";
                    break;
                case 'E':
                    S_Value.Name = "(" + value0.ToString() + ")Pending Replace";
                    S_Value.ColorFore = Color.Navy;
                    break;
                case 'F':
                    S_Value.Name = "(" + value0.ToString() + ")Trade";
                    S_Value.ColorFore = Color.DarkOrange;
                    break;
                case 'G':
                    S_Value.Name = "(" + value0.ToString() + ")Trade Correct";
                    S_Value.ColorFore = Color.DarkOrange;
                    break;
                case 'H':
                    S_Value.Name = "(" + value0.ToString() + ")Trade Cancel";
                    S_Value.ColorFore = Color.DarkOrange;
                    break;
                case 'X':
                    S_Value.Name = "(" + value0.ToString() + ")Cancel Rejected";
                    S_Value.ColorFore = Global.Color.Error_F;
                    S_Value.ColorBack = Global.Color.Error_B;
                    break;
                case 'Y':
                    S_Value.Name = "(" + value0.ToString() + ")Replace Rejected";
                    S_Value.ColorFore = Global.Color.Error_F;
                    S_Value.ColorBack = Global.Color.Error_B;
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Execution-instruction lookup for text. A value holding more than one instruction
        /// character is longer than one character, so it gets the empty label here.
        /// </summary>
        public static FieldStruct ExecInst_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return ExecInst_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Maps one instruction character to its text and leaves the normal colours throughout.
        /// Letters H, J, K and Q have no case; they and any other unlisted character return Name
        /// null.
        /// </summary>
        public static FieldStruct ExecInst_Info(Char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            switch (value0)
            {
                case '1':
                    S_Value.Name = "Not held";
                    break;
                case '2':
                    S_Value.Name = "Work";
                    break;
                case '3':
                    S_Value.Name = "Go along";
                    break;
                case '4':
                    S_Value.Name = "Over the day";
                    break;
                case '5':
                    S_Value.Name = "Held";
                    break;
                case '6':
                    S_Value.Name = "Participate don't initiate";
                    break;
                case '7':
                    S_Value.Name = "Strict scale";
                    break;
                case '8':
                    S_Value.Name = "Try to scale";
                    break;
                case '9':
                    S_Value.Name = "Stay on bidside";
                    break;
                case '0':
                    S_Value.Name = "Stay on offerside";
                    break;
                case 'A':
                    S_Value.Name = "No cross";
                    break;
                case 'B':
                    S_Value.Name = "OK to cross";
                    break;
                case 'C':
                    S_Value.Name = "Call first";
                    break;
                case 'D':
                    S_Value.Name = "Percent of volume";
                    break;
                case 'E':
                    S_Value.Name = "Do not increase - DNI";
                    break;
                case 'F':
                    S_Value.Name = "Do not reduce - DNR";
                    break;
                case 'G':
                    S_Value.Name = "All or none - AON";
                    break;
                case 'I':
                    S_Value.Name = "Institutions only";
                    break;
                case 'L':
                    S_Value.Name = "Last peg (last sale)";
                    break;
                case 'M':
                    S_Value.Name = "Mid-price peg";
                    break;
                case 'N':
                    S_Value.Name = "Non-negotiable";
                    break;
                case 'O':
                    S_Value.Name = "Opening peg";
                    break;
                case 'P':
                    S_Value.Name = "Market peg";
                    break;
                case 'R':
                    S_Value.Name = "Primary peg";
                    break;
                case 'S':
                    S_Value.Name = "Suspend";
                    break;
                case 'T':
                    S_Value.Name = "Fixed Peg to Local best bid or offer at time of order";
                    break;
                case 'U':
                    S_Value.Name = "Customer Display Instruction";
                    break;
                default:
                    break;
            }
            return S_Value;

        }

        /// <summary>
        /// Time-in-force lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct TimeInForce_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return TimeInForce_Info(FIXOMS.util.Common.Covt_Char(value0));
        }

        /// <summary>
        /// Five codes map to short abbreviations. Codes without a case, such as 2 or 5, return Name
        /// null in the normal colours.
        /// </summary>
        public static FieldStruct TimeInForce_Info(Char value0)
        {
            FieldStruct S_Value = new FieldStruct();
           
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;

            switch (value0)
            {
                case '0':
                    S_Value.Name = "DAY";
                    break;
                case '1':
                    S_Value.Name = "GTC";
                    break;
                case '3':
                    S_Value.Name = "IOC";
                    break;
                case '4':
                    S_Value.Name = "FOK";
                    break;
                case '6':
                    S_Value.Name = "GTD";
                    break;
                default:
                    break;
            }
            return S_Value;
        }
        /// <summary>
        /// Credit-flag lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct CreditFlag_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return CreditFlag_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Name is not preset, so codes outside 0, 5 and 6 return Name null.
        /// </summary>
        public static FieldStruct CreditFlag_Info(Char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();

            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case '0':
                    // '0' is matched but given the empty string, so it shows nothing. That differs
                    // from an unmatched code, which leaves Name null.
                    S_Value.Name = "";
                    break;
                case '5':
                    S_Value.Name = "借5";
                    break;
                case '6':
                    S_Value.Name = "借6";
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Identifier-source lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct IDSourse_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return IDSourse_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Known sources get (code)Text labels; for example, '4' gives "(4)ISIN". The colours are
        /// always the normal pair.
        /// </summary>
        public static FieldStruct IDSourse_Info(Char value0)
        {
            FieldStruct S_Value = new FieldStruct();

            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case '2':
                    S_Value.Name = "(" + value0.ToString() + ")SEDOL";
                    break;
                case '4':
                    S_Value.Name = "(" + value0.ToString() + ")ISIN";
                    break;
                case '5':
                    S_Value.Name = "(" + value0.ToString() + ")RIC Code";
                    break;
                case '8':
                    S_Value.Name = "(" + value0.ToString() + ")EX Code";
                    break;
                default:
                    // The default case echoes the raw character, so an unlisted code such as '1'
                    // comes back as "1" rather than empty or null.
                    S_Value.Name = value0.ToString();
                    break;
            }
            return S_Value;

        }
        #region FixAdmin + 6
        /// <summary>
        /// Looks a message code up in Global.MsgCodeTables.STRT_MsgCode and returns that row's
        /// Message column as the label, in the normal colours. It takes the string directly with no
        /// length check. Any exception is logged and swallowed, so every call returns a struct.
        /// </summary>
        public static FieldStruct MsgCode_Info(string value0)
        {
            FieldStruct S_Value = new FieldStruct();
            string rexStr;

            try
            {
                // The defaults are set inside the try, before anything that can throw, so a failed
                // lookup still returns an empty label in the normal colours.
                S_Value.Name = "";
                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;
                // Accepts 1 to 10 characters drawn only from digits, hyphen and comma, such as
                // "-1001" or "1,2". Inputs like "12a", "" or an 11-digit string fail and keep the
                // empty label. In .NET, $ also matches just before a final newline, so "123\n"
                // passes, and the Trim below removes that newline before the lookup.
                rexStr = "^[-,0-9]{1,10}$";

                // A null value0 makes IsMatch throw ArgumentNullException, which the catch logs.
                if (System.Text.RegularExpressions.Regex.IsMatch(value0, rexStr))
                {
                    // If the table has not been loaded, the method returns the empty label without
                    // touching dr.
                    if (Global.MsgCodeTables.STRT_MsgCode != null)
                    {
                        // Rows.Find searches by primary key, with the array supplying a single key
                        // value, so the table needs a one-column primary key. A table without a
                        // primary key throws, and the catch logs it. No match returns null, which
                        // dr then holds until the next lookup.
                        dr = Global.MsgCodeTables.STRT_MsgCode.Rows.Find(new string[] { value0.Trim().Replace("'", "''") });
                        if (dr != null)
                        {
                            // The row's Message value is converted with ToString, so a DBNull
                            // column gives an empty label rather than an exception.
                            S_Value.Name = dr["Message"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go only to the log and nothing is rethrown, so the caller cannot tell a
                // failed lookup from an unknown code.
                Global.loggerLog.Error(ex.ToString());
            }
            return S_Value;
        }


        /// <summary>
        /// Lock-action lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct TSCDAct_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return TSCDAct_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// 'L' shows Locked in gray and 'U' shows No Lock in the normal colours. Name is not
        /// preset, so any other code returns Name null.
        /// </summary>
        public static FieldStruct TSCDAct_Info(Char value0)
        {
            FieldStruct S_Value = new FieldStruct();
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'L':
                    S_Value.Name = "Locked";
                    S_Value.ColorFore = Color.Gray;
                    break;
                case 'U':
                    S_Value.Name = "No Lock";
                    break;
                default:
                    break;
            }
            return S_Value;
        }
        #endregion


        /*
         *  D--New Order
         *  F--Cancel Request
         *  G--Replace Order
         */
        public static FieldStruct ActionType_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return ActionType_Info(FIXOMS.util.Common.Covt_Char(value0));
        }

        /// <summary>
        /// Only D, F and G are recognised, as the verbs New, Cancel and Replace in the normal
        /// colours. Any other character, lowercase letters included, returns Name null.
        /// </summary>
        public static FieldStruct ActionType_Info(Char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();

            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'D':
                    S_Value.Name = "New";
                    break;
                case 'F':
                    S_Value.Name = "Cancel";
                    break;
                case 'G':
                    S_Value.Name = "Replace";
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Cancel-reason lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct CancelReason_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return CancelReason_Info(FIXOMS.util.Common.Covt_Char(value0));
        }

        /// <summary>
        /// Four reasons get (code)Text labels; for example, 'T' gives "(T)Canceled by trader". The
        /// colours are always the normal pair, and an unlisted code returns Name null.
        /// </summary>
        public static FieldStruct CancelReason_Info(Char value0)
        {
            FieldStruct S_Value;
            S_Value = new FieldStruct();

            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'C':
                    S_Value.Name = "(" + value0.ToString() + ")Canceled by client's Order Cancel Request";
                    break;
                case 'T':
                    S_Value.Name = "(" + value0.ToString() + ")Canceled by trader";
                    break;
                case 'L':
                    S_Value.Name = "(" + value0.ToString() + ")Canceled by client's List Cancel Request";
                    break;
                case 'R':
                    S_Value.Name = "(" + value0.ToString() + ")Canceled by system for client's Order Cancel/Replace Request";
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Settlement-type lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct SettleType_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return SettleType_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Letters C, M and S name the kind of position. The digits 5 and 6 give borrow labels that
        /// repeat the digit in brackets. Any other code returns Name null.
        /// </summary>
        public static FieldStruct SettleType_Info(Char value0)
        {
            FieldStruct S_Value = new FieldStruct();

            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case 'C':
                    S_Value.Name = "Equity";
                    break;
                case 'M':
                    S_Value.Name = "Margin Long";
                    break;
                case 'S':
                    S_Value.Name = "Short Position";
                    break;
                case '5':
                    S_Value.Name = "borrow(5)";
                    break;
                case '6':
                    S_Value.Name = "borrow(6)";
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        /// <summary>
        /// Status lookup for text, with the usual length guard.
        /// </summary>
        public static FieldStruct ERStatus_Info(string value0)
        {
            if (value0.Length > 1)
                return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
            return ERStatus_Info(FIXOMS.util.Common.Covt_Char(value0));
        }
        /// <summary>
        /// Only '4' changes the appearance, labelling the row invalid on a light gray background
        /// with the normal foreground. '0' is matched with an empty label, and other codes return
        /// Name null.
        /// </summary>
        public static FieldStruct ERStatus_Info(Char value0)
        {
            FieldStruct S_Value;

            S_Value = new FieldStruct();
            S_Value.ColorFore = Global.Color.Normal_F;
            S_Value.ColorBack = Global.Color.Normal_B;
            switch (value0)
            {
                case '0':
                    S_Value.Name = "";
                    break;
                case '4':
                    S_Value.Name = "invalid";
                    S_Value.ColorBack = Color.LightGray;
                    break;
                default:
                    break;
            }
            return S_Value;
        }

        #region FrmAllocationList

        /// <summary>
        /// Company-level lookups for routing mode and trade type. Each uses the same length-guarded
        /// string-to-char dispatch as the outer lookups.
        /// </summary>
        public class COMPANY
        {
            /*Route*/

            public static FieldStruct Route_Info(string value0)
            {
                // Multi-character route text returns the empty label before any conversion.
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
                return Route_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /*Normal CompID*/
            public static FieldStruct Route_Info(Char value0)
            {
                // '0' labels Normal and '1' labels CompID, both in the normal colours. Name is not
                // preset, so other codes return Name null.
                FieldStruct S_Value = new FieldStruct();

                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;

                switch (value0)
                {
                    case '0':
                        S_Value.Name = "Normal";
                        break;
                    case '1':
                        S_Value.Name = "CompID";
                        break;

                    default:
                        break;
                }
                return S_Value;
            }

            /*TradeType*/
            public static FieldStruct TradeType_Info(string value0)
            {
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

                return TradeType_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// ALGO and DMA share steel blue and Manual keeps the normal colours. This is the same
            /// colour scheme as DMA_Manual_B_Info, with A in place of B.
            /// </summary>
            public static FieldStruct TradeType_Info(Char value0)
            {
                FieldStruct S_Value = new FieldStruct();

                S_Value.Name = "";
                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;

                switch (value0)
                {
                    case 'A':
                        S_Value.Name = "ALGO";
                        S_Value.ColorFore = Color.SteelBlue;
                        break;
                    case 'D':
                        S_Value.Name = "DMA";
                        S_Value.ColorFore = Color.SteelBlue;
                        break;
                    case 'M':
                        S_Value.Name = "Manual";
                        break;

                    default:

                        break;
                }
                return S_Value;
            }
 

            /*TradeType*/
            public static FieldStruct TradeType_X_Info(string value0)
            {
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

                return TradeType_X_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// Adds X, echoed as the label "X" in the normal colours, to the three codes
            /// TradeType_Info handles. Unknown codes still get an empty label.
            /// </summary>
            public static FieldStruct TradeType_X_Info(Char value0)
            {
                FieldStruct S_Value = new FieldStruct();
                S_Value.Name = "";
                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;

                switch (value0)
                {
                    case 'A':
                        S_Value.Name = "ALGO";
                        S_Value.ColorFore = Color.SteelBlue;
                        break;
                    case 'D':
                        S_Value.Name = "DMA";
                        S_Value.ColorFore = Color.SteelBlue;
                        break;
                    case 'M':
                        S_Value.Name = "Manual";
                        break;
                    case 'X':
                        S_Value.Name = "X";
                        break;
                    default:

                        break;
                }
                return S_Value;
            }
        }
        /// <summary>
        /// Allocation lookups, each enum paired with a converter to its code string and an _Info
        /// method that renders that code. A value produced by AllocStatus_Value or
        /// AllocRejCode_Value can be passed straight to the matching _Info method.
        /// </summary>
        public class Alloc
        {

            /// <summary>
            /// Each member's number is one above the code it stands for, with Unknown at 0, as the
            /// trailing comments show. Convert through AllocStatus_Value rather than by casting to
            /// int, or the code will be off by one.
            /// </summary>
            public enum AllocStatusEnum
            {
                Unknown = 0,
                Accepted = 1,    // 0 Accepted
                Reject = 2,      // 1 Rejected
                PartialAccepted = 3, // 2 Partial accepted
                Received = 4, // 3 Received
            }
            /// <summary>
            /// For example, Reject (2) returns "1", which AllocStatus_Info renders as Rejected.
            /// Unknown, and any integer cast into the enum outside 1 to 4, fall to default and
            /// return the empty string.
            /// </summary>
            public static string AllocStatus_Value(AllocStatusEnum AllocStatusEnum0)
            {
                switch (AllocStatusEnum0)
                {
                    case AllocStatusEnum.Accepted:
                        return "0";
                    case AllocStatusEnum.Reject:
                        return "1";
                    case AllocStatusEnum.PartialAccepted:
                        return "2";
                    case AllocStatusEnum.Received:
                        return "3";
                    default:
                        return "";
                }
            }
            /// <summary>
            /// Allocation-status lookup for text, with the usual length guard.
            /// </summary>
            public static FieldStruct AllocStatus_Info(string value0)
            {
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

                return AllocStatus_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// Accepted, Partial accepted and Received are navy, while Rejected uses Global.Color's
            /// error pair for both colours. Name is not preset, so any other code returns Name
            /// null.
            /// </summary>
            public static FieldStruct AllocStatus_Info(Char value0)
            {
                FieldStruct S_Value = new FieldStruct();

                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;
                switch (value0)
                {
                    case '0':
                        S_Value.Name = "Accepted";
                        S_Value.ColorFore = Color.Navy;
                        break;
                    case '1':
                        S_Value.Name =  "Rejected";
                        S_Value.ColorFore = Global.Color.Error_F;
                        S_Value.ColorBack = Global.Color.Error_B;
                        break;
                    case '2':
                        S_Value.Name = "Partial accepted";
                        S_Value.ColorFore = Color.Navy;
                        break;
                    case '3':
                        S_Value.Name = "Received";
                        S_Value.ColorFore = Color.Navy;
                        break;
                    default:
                        break;
                }
                return S_Value;
            }

            /// <summary>
            /// Reject reasons for allocations. AllocRejCode_Value maps NoAcct through NotOTA onto
            /// the letters a to e, which AllocRejCode_Info labels. Unknown has no letter.
            /// </summary>
            public enum AllocRejCodeEnum
            {
                Unknown = 0,
                NoAcct = 1,
                NoCIAN = 2,
                NotFound = 3,
                FuzzyData = 4,
                NotOTA = 5,
            }

            /// <summary>
            /// For example, FuzzyData returns "d", which AllocRejCode_Info renders as "Fuzzy
            /// data.". Unknown and out-of-range casts return the empty string.
            /// </summary>
            public static string AllocRejCode_Value(AllocRejCodeEnum AllocRejCodeEnum0)
            {
                switch (AllocRejCodeEnum0)
                {
                    case AllocRejCodeEnum.NoAcct:
                        return "a";
                    case AllocRejCodeEnum.NoCIAN:
                        return "b";
                    case AllocRejCodeEnum.NotFound:
                        return "c";
                    case AllocRejCodeEnum.FuzzyData:
                        return "d";
                    case AllocRejCodeEnum.NotOTA:
                        return "e";
                    default:
                        return "";
                }
            }
            /// <summary>
            /// Reject-code lookup for text, with the usual length guard.
            /// </summary>
            public static FieldStruct AllocRejCode_Info(string value0)
            {
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

                return AllocRejCode_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// The digits 0 to 7 and the lowercase letters a to e are two code sets handled in one
            /// switch. Every listed code except '0' is drawn in gray on light gray; '0' alone keeps
            /// the normal colours.
            /// </summary>
            public static FieldStruct AllocRejCode_Info(Char value0)
            {
                FieldStruct S_Value = new FieldStruct();

                S_Value.Name = "";
                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;

                switch (value0)
                {
                    case '0':

                        S_Value.Name = "unknown account(s)";
                        break;
                    case '1':
                        
                        S_Value.Name = "incorrect quantity";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case '2':
                        
                        S_Value.Name = "incorrect average price";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case '3':
                        
                        S_Value.Name = "unknown executing broker mnemonic";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case '4':
                        
                        S_Value.Name = "commission difference";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case '5':
                        
                        S_Value.Name = "unknown OrderID";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case '6':
                        
                        S_Value.Name = "unknown ListID";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case '7':
                        
                        S_Value.Name = "other";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case 'a':
                        
                        S_Value.Name = "No Account Found";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case 'b':
                        
                        S_Value.Name = "No CIAN(subAcct) Found";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case 'c':
                        
                        S_Value.Name = "Not Found.";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case 'd':
                        
                        S_Value.Name = "Fuzzy data.";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    case 'e':
                        
                        S_Value.Name = "Not OTA";
                        S_Value.ColorFore = Color.Gray;
                        S_Value.ColorBack = Color.LightGray;
                        break;
                    default:
                        // The default echoes the raw character as the label, so an unlisted code
                        // is still shown rather than left blank.
                        S_Value.Name = value0.ToString();
                        break;
                }
                return S_Value;
            }

            /* AllocTransType*/
            /*    
            0	New
            1	Replace
            2	Cancel
            */
            public static FieldStruct AllocTransType_Info(string value0)
            {
                // Transaction-type lookup for text; longer text gets the empty label.
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
                return AllocTransType_Info(FIXOMS.util.Common.Covt_Char(value0));
            }

            /*AllocTransType */
            public static FieldStruct AllocTransType_Info(Char value0)
            {
                // New is green, Replace blue and Cancel black. Name is not preset, so any other
                // code returns Name null in the normal colours.
                FieldStruct S_Value = new FieldStruct();

                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;
                switch (value0)
                {
                    case '0':
                        S_Value.Name = "New";
                        S_Value.ColorFore = Color.Green;
                        break;
                    case '1':
                        S_Value.Name = "Replace";
                        S_Value.ColorFore = Color.Blue;
                        break;
                    case '2':
                        S_Value.Name = "Cancel";
                        S_Value.ColorFore = Color.Black;
                        break;

                    default:

                        break;
                }
                return S_Value;
            }
        }
        #endregion

        #region FrmManagerReject
        /// <summary>
        /// Reject-message lookups. Only RejectMsgType_Info has the length-guarded string overload;
        /// the three reason lookups compare the whole string, which lets two-character codes like
        /// "10" and "11" through.
        /// </summary>
        public class RjMsg
        {
            /// <summary>
            /// RejectMsgType
            /// </summary>
            public static FieldStruct RejectMsgType_Info(string value0)
            {
                // Reject-type text of two or more characters gets the empty label before any
                // conversion.
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

                return RejectMsgType_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// Matching is case-sensitive: 'Q' and lowercase 'j' are the only recognised codes, so
            /// 'J' or 'q' returns Name null.
            /// </summary>
            public static FieldStruct RejectMsgType_Info(Char value0)
            {
                FieldStruct S_Value = new FieldStruct();

                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;
                switch (value0)
                {
                    case 'Q':
                        // Name starts null, and in C# concatenating a string onto null yields just
                        // that string, so the label is exactly "DK Reject". The same holds for
                        // every appended label in this class.
                        S_Value.Name = S_Value.Name + "DK Reject" ;
                        break;
                    case 'j':
                        S_Value.Name = S_Value.Name + "Business Reject" ;
                        break;
                    default: 
                        break;
                }
                return S_Value;
            }
             

            /// <summary>
            /// There is no length check; value0 is compared whole. So "10" reaches the SendingTime
            /// accuracy case, while "010" or " 1" match nothing and return Name null. A null value0
            /// also matches no case.
            /// </summary>
            public static FieldStruct SessionRejectReason_Info(string value0)
            {
                FieldStruct S_Value = new FieldStruct();

                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;
                switch (value0)
                {
                    case "0":
                        S_Value.Name = S_Value.Name + "Invalid tag number";
                        break;
                    case "1":
                        S_Value.Name = S_Value.Name +"Required tag missing";
                        break;
                    case "2":
                        S_Value.Name = S_Value.Name +"Tag not defined for this message type";
                        break;
                    case "3":
                        S_Value.Name = S_Value.Name +"Undefined Tag";
                        break;
                    case "4":
                        S_Value.Name = S_Value.Name +"Tag specified without a value";
                        break;
                    case "5":
                        S_Value.Name = S_Value.Name +"Value is incorrect (out of range) for this tag";
                        break;
                    case "6":
                        S_Value.Name = S_Value.Name +"Incorrect data format for value";
                        break;
                    case "7":
                        S_Value.Name = S_Value.Name + "Decryption problem";
                        break;
                    case "8":
                        S_Value.Name = S_Value.Name +"Signature problem";
                        break;
                    case "9":
                        S_Value.Name = S_Value.Name +"CompID problem";
                        break;
                    case "10":
                        S_Value.Name = S_Value.Name +"SendingTime accuracy problem";
                        break;
                    case "11":
                        S_Value.Name = S_Value.Name + "Invalid MsgType";
                        break;

                    default:
                        break;
                }
                return S_Value;
            }

            /// <summary>
            /// Six reason codes, 0 to 5, compared as whole strings. Unknown or null input returns
            /// Name null in the normal colours.
            /// </summary>
            public static FieldStruct BusinessRejectReason_Info(string value0)
            {
                FieldStruct S_Value = new FieldStruct();

                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;
                switch (value0)
                {
                    case "0":
                        S_Value.Name = S_Value.Name + "Other";
                        break;
                    case "1":
                        S_Value.Name = S_Value.Name + "Unkown ID";
                        break;
                    case "2":
                        S_Value.Name = S_Value.Name + "Unknown Security";
                        break;
                    case "3":
                        S_Value.Name = S_Value.Name + "Unsupported Message Type";
                        break;
                    case "4":
                        S_Value.Name = S_Value.Name + "Application not available";
                        break;
                    case "5":
                        S_Value.Name = S_Value.Name + "Conditionally Required Field Missing";
                        break;
                    default:
                        break;
                }
                return S_Value;
            }
            /// <summary>
            /// Letter codes A to F and Z, compared as whole case-sensitive strings, so "a" or "AB"
            /// return Name null.
            /// </summary>
            public static FieldStruct DKReason_Info(string value0)
            {
                FieldStruct S_Value = new FieldStruct();

                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;
                switch (value0)
                {
                    case "A":
                        S_Value.Name = S_Value.Name + "Unknown Symbol";
                        break;
                    case "B":
                        S_Value.Name = S_Value.Name +"Wrong Side";
                        break;
                    case "C":
                        S_Value.Name = S_Value.Name + "Quantity Exceeds Order";
                        break;
                    case "D":
                        S_Value.Name = S_Value.Name + "No Matching Order";
                        break;
                    case "E":
                        S_Value.Name = S_Value.Name + "Price Exceeds Limit";
                        break;
                    case "F":
                        S_Value.Name = S_Value.Name + "Calculation Difference" ;
                        break;
                    case "Z":
                        S_Value.Name = S_Value.Name + "Other";
                        break;

                    default:
                        break;
                }
                return S_Value;
            }
        }
        #endregion

        #region FrmManagerPosition
        /// <summary>
        /// Position-lock lookups plus groups of named string values. The LockChannel and SideType
        /// values are the same letters that LockChannel_Info and SideType_Info label.
        /// </summary>
        public class Pos
        {
            /// <summary>
            /// Static string fields inside a struct act as named values and are read through the
            /// type, as in Pos.ReqCommand.MAX, with no instance needed. Each value is its own name
            /// in upper case.
            /// </summary>
            public struct ReqCommand
            {
                public static string REQUEST = "REQUEST";
                public static string MAX = "MAX";
                public static string MIN = "MIN";
            }
            /// <summary>
            /// Lock-action names, each stored as its own upper-case text.
            /// </summary>
            public struct LockAction
            {
                public static string EQUAL = "EQUAL";
                public static string ADD = "ADD";
                public static string REDUCE = "REDUCE";
                public static string REMAIN = "REMAIN";
                public static string UNLOCK = "UNLOCK";
            }


            /// <summary>
            /// Single-letter channel codes. P, O and U are exactly the characters LockChannel_Info
            /// labels, as Pre-Lock, Online and Unknown.
            /// </summary>
            public struct LockChannel
            {
                public static string PreLock = "P";
                public static string OnLine = "O";
                public static string Unknown = "U";
            }
            /// <summary>
            /// L and S are the two characters SideType_Info labels, as Long Position and Short
            /// Position.
            /// </summary>
            public struct SideType
            {
                public static string Long = "L";
                public static string Short = "S";
            }

            /// <summary>
            /// Lock-status lookup for text, with the usual length guard.
            /// </summary>
            public static FieldStruct LockStatus_Info(string value0)
            {
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
                return LockStatus_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// Locked is blue, No Lock green and Fail red, and other codes return an empty label in
            /// the normal colours. Here 'N' means No Lock, whereas TSCDAct_Info uses 'U' for the
            /// same label.
            /// </summary>
            public static FieldStruct LockStatus_Info(Char value0)
            {
                FieldStruct S_Value;

                S_Value = new FieldStruct();

                S_Value.Name = "";
                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;

                switch (value0)
                {
                    case 'L':
                        S_Value.Name = "Locked";
                        S_Value.ColorFore = Color.Blue;
                        break;
                    case 'N':
                        S_Value.Name = "No Lock";
                        S_Value.ColorFore = Color.Green;
                        break;
                    case 'F':
                        S_Value.Name = "Fail";
                        S_Value.ColorFore = Color.Red;
                        break;
                    default:
                        break;
                }
                return S_Value;
            }


            #region LockChannel_Info
            public static FieldStruct LockChannel_Info(string value0)
            {
                // Channel text of two or more characters gets the empty label before any
                // conversion.
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };

                return LockChannel_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// 'P', 'O' and 'U' give Pre-Lock in brown, Online in green and Unknown in red. Any
            /// other character returns an empty label in the normal colours.
            /// </summary>
            public static FieldStruct LockChannel_Info(char value0)
            {
                FieldStruct S_Value;

                S_Value = new FieldStruct();
                S_Value.Name = "";
                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;

                switch (value0)
                {
                    case 'P':
                        S_Value.Name = "Pre-Lock";
                        S_Value.ColorFore = Color.Brown;
                        break;
                    case 'O':
                        S_Value.Name = "Online";
                        S_Value.ColorFore = Color.Green;
                        break;
                    case 'U':
                        S_Value.Name = "Unknown";
                        S_Value.ColorFore = Color.Red;
                        break;
                    default:
                        break;
                }
                return S_Value;
            }
            #endregion

            #region SideType_Info
            public static FieldStruct SideType_Info(string value0)
            {
                // Side-type text of two or more characters gets the empty label before any
                // conversion.
                if (value0.Length > 1)
                    return new FieldStruct { ColorFore = Global.Color.Normal_F, ColorBack = Global.Color.Normal_B, Name = "" };
                return SideType_Info(FIXOMS.util.Common.Covt_Char(value0));
            }
            /// <summary>
            /// Long positions are navy on SystemColors.InactiveCaptionText, a system colour that
            /// follows the Windows colour settings, so their background can vary between machines.
            /// Short positions are indigo on lavender, and other codes get an empty label.
            /// </summary>
            public static FieldStruct SideType_Info(char value0)
            {
                FieldStruct S_Value;

                S_Value = new FieldStruct();

                S_Value.Name = "";
                S_Value.ColorFore = Global.Color.Normal_F;
                S_Value.ColorBack = Global.Color.Normal_B;

                switch (value0)
                {
                    case 'L':
                        S_Value.Name = "Long Position";
                        S_Value.ColorFore = Color.Navy;
                        S_Value.ColorBack = SystemColors.InactiveCaptionText ;
                        break;
                    case 'S':
                        S_Value.Name = "Short Position";
                        S_Value.ColorFore = Color.Indigo ;
                        S_Value.ColorBack = Color.Lavender;
                        break;
                    default:
                        break;
                }
                return S_Value;
            }
            #endregion
        }
        #endregion

    }
}
