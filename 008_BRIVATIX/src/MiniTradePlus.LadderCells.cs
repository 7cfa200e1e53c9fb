/*
 * Styles and relabels the cells of the dgBidAsk price ladder while the grid owner-draws them. For
 * the first row after the fixed rows, the price column gets an instrument label or a cumulative
 * volume. Every later row reads a numeric mark from the intColPriceMark column and swaps in a
 * named style from dgBidAsk.Styles. Two mappings turn marks into styles, and the parent form and
 * is使用新版顏色 decide which one runs. If the first mapping throws, it falls back to the second. The
 * handler reads shared fields such as MoveColor, 報價移動, Packet, 成交量 and Global.PersonalSetting,
 * changes only the event's Text and Style, and writes failures to Global.swLog.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BRIVATIX
{
    public partial class MiniTradePlus : UserControl
    {
        /// <summary>
        /// Gets its result only by assigning e.Text, e.Style or e.Style.ForeColor and never touches
        /// the grid data. Any cell that no branch picks is drawn with whatever style and text the
        /// grid already supplied. The styles are fetched by name on every call, so each cell
        /// reflects the current values of MoveColor, 報價移動 and the mark column at the moment it is
        /// painted.
        /// </summary>
        private void BestGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Wraps the whole handler so that an exception raised while drawing one cell is logged
            // by the catch at the end. Without it, the exception would leave this paint handler.
            // The unboxing casts below are the usual source of such exceptions.
            try
            {
                // Rows inside the fixed area, rows past the last row, and cells whose own value is
                // null are left untouched, which is why this branch is empty. The null test covers
                // only the cell being drawn. The mark cell and the stop and partial-fill cells
                // read further down are not checked here.
                if (e.Row < dgBidAsk.Rows.Fixed || e.Row >= dgBidAsk.Rows.Count || dgBidAsk[e.Row, e.Col] == null)
                {
                }
                else
                {
                    // The first scrollable row gets special treatment: only its price column is
                    // relabelled, and none of the mark styling, volume suffix or bracket
                    // formatting below applies to any cell in that row.
                    if (e.Row == dgBidAsk.Rows.Fixed)
                    {
                        if (e.Col == intColPrice)
                        {
                            // Packet.CP picks both the label and the foreground colour. 'C' gives
                            // Call, 'P' gives Put, and any other character falls to Future with
                            // MiniMid.
                            if (Packet.CP == 'C')
                            {
                                // The colour is set on the event's style, not on a style from
                                // dgBidAsk.Styles, so no named style is chosen for this cell.
                                e.Text = "Call";
                                e.Style.ForeColor = ColorSetting.Instance.CallColorText;
                            }
                            else if (Packet.CP == 'P')
                            {
                                e.Text = "Put";
                                e.Style.ForeColor = ColorSetting.Instance.PutColorText;
                            }
                            else
                            {
                                // This else also catches any unexpected CP character, so a packet
                                // with an unset or unknown CP is labelled Future rather than left
                                // blank.
                                e.Text = "Future";
                                e.Style.ForeColor = ColorSetting.Instance.MiniMid;
                            }
                            // Runs after the label is chosen, so it replaces only the text and
                            // keeps the Call, Put or Future colour. For example, with CP 'P' and
                            // the flag on, the cell shows 累積成交量 in PutColorText.
                            if (顯示累積成交量) { e.Text = 累積成交量.ToString(); }

                        }
                    }
                    else
                    {
                        // The mark-to-style mapping in this branch is used only when the parent
                        // form is an BRIVATIX72052 with is使用新版顏色 set. Any other parent, or no
                        // parent, falls through to the mapping in the else branch.
                        if (ParentForm != null && ParentForm is BRIVATIX72052 && ((BRIVATIX72052)ParentForm).is使用新版顏色)
                        {
                            // In the price column, the style is chosen first from the mark value,
                            // and then the text may get the volume suffix. Both steps read the
                            // same mark cell, so the suffix is added even when the style switch
                            // threw.
                            if (e.Col == intColPrice)
                            {
                                // The cast unboxes the mark cell, so it must hold a boxed ushort.
                                // A null or another boxed type throws here, outside the inner try,
                                // and the exception goes straight to the outer catch, skipping the
                                // suffix step too. Zero means no mark, and the default style
                                // stays.
                                if ((ushort)dgBidAsk[e.Row, intColPriceMark] > 0)
                                {
                                    // Any exception inside this switch is caught just below,
                                    // logged, and the older mapping is tried on the same mark
                                    // value, so a cell can still be coloured.
                                    try
                                    {
                                        // The mark is matched against fixed values, not tested bit
                                        // by bit. A value that no case lists, such as 6 or 24,
                                        // falls through and keeps the default style. Values of 256
                                        // and above select a Last style, and in most groups an odd
                                        // value selects the Mark variant of the group's style.
                                        switch ((ushort)dgBidAsk[e.Row, intColPriceMark])
                                        {
                                            case 1:
                                                // Value 1 on its own gets the plain Mark style, with
                                                // no price group and no direction colouring.
                                                e.Style = dgBidAsk.Styles[@"Mark"];
                                                break;
                                            // 280 is 256 plus 8 plus 16, so it matches neither the
                                            // high nor the low cases and is styled like a plain
                                            // 256 last price.
                                            case 256:
                                            case 280:
                                                // With MoveColor on, 報價移動 picks the colour: '+'
                                                // gives the up style, '-' the down style, and any
                                                // other character, including an unset one, the
                                                // neutral LastPrice. With MoveColor off, direction
                                                // is ignored. Every Last case below follows this
                                                // same three-way pattern.
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"]; //2017.3.14 漲跌顏色
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];//2017.3.14 漲跌顏色
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPrice"];//2017.3.14 漲跌顏色
                                                    }

                                                }
                                                else
                                                {
                                                    e.Style = dgBidAsk.Styles[@"LastPrice"];
                                                }

                                                break;
                                            // 257 is 256 plus 1 and follows the same direction
                                            // rule as 256, but every choice uses the Mark-suffixed
                                            // style, so marked and unmarked last prices stay
                                            // distinct while moving.
                                            case 257:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUpMark"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDownMark"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceMark"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastPriceMark"]; }
                                                break;
                                            // 2 and 3 get the bid average styles with no direction
                                            // colouring, because these values have no 256 part.
                                            case 2:
                                                e.Style = dgBidAsk.Styles[@"BAvgPrice"];
                                                break;
                                            case 3:
                                                e.Style = dgBidAsk.Styles[@"BAvgPriceMark"];
                                                break;
                                            // For 258, the up and down colours are the generic
                                            // LastPriceUp and LastPriceDown. A moving cell
                                            // therefore looks the same as a moving 256 cell, and
                                            // only the neutral style, LastBAvgPrice, shows that
                                            // the value also carries 2.
                                            case 258:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastBAvgPrice"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastBAvgPrice"]; }
                                                break;
                                            // 259 is the marked form of 258. It uses
                                            // LastPriceUpMark and LastPriceDownMark for movement
                                            // and LastBAvgPriceMark when neutral or when MoveColor
                                            // is off.
                                            case 259:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUpMark"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDownMark"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastBAvgPriceMark"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastBAvgPriceMark"]; }
                                                break;
                                            // 4 and 5 mirror 2 and 3 for the sell average:
                                            // unmarked and marked, with no direction colouring.
                                            case 4:
                                                e.Style = dgBidAsk.Styles[@"SAvgPrice"];
                                                break;
                                            case 5:
                                                e.Style = dgBidAsk.Styles[@"SAvgPriceMark"];
                                                break;
                                            // 260 mirrors 258 for the sell average. Moves use the
                                            // generic last-price colours, and the neutral style is
                                            // LastSAvgPrice.
                                            case 260:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastSAvgPrice"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastSAvgPrice"]; }
                                                break;
                                            // 261 mirrors 259. It uses the marked direction
                                            // styles, with LastSAvgPriceMark as the neutral and
                                            // MoveColor-off style.
                                            case 261:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUpMark"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDownMark"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastSAvgPriceMark"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastSAvgPriceMark"]; }
                                                break;
                                            // 10 is 8 plus 2 and 12 is 8 plus 4. When the value
                                            // also carries a bid or sell average, it still gets
                                            // the high-price style, so the average styling is not
                                            // shown for these values.
                                            case 8:
                                            case 10:
                                            case 12:
                                                e.Style = dgBidAsk.Styles[@"HighPrc"];
                                                break;
                                            // The odd counterparts of 8, 10 and 12 take
                                            // HighPrcMark, following the same rule that an added 1
                                            // selects the Mark variant.
                                            case 9:
                                            case 11:
                                            case 13:
                                                e.Style = dgBidAsk.Styles[@"HighPrcMark"];
                                                break;
                                            // The values 264, 266 and 268 are 256 added to 8, 10
                                            // and 12. With MoveColor on they take the generic up
                                            // or down colour, and otherwise LastHighPrc.
                                            case 264:
                                            case 266:
                                            case 268:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastHighPrc"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastHighPrc"]; }
                                                break;
                                            // These odd values resolve to exactly the same styles
                                            // as 264, 266 and 268 in every branch, including the
                                            // neutral and MoveColor-off cases.
                                            case 265:
                                            case 267:
                                            case 269:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastHighPrc"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastHighPrc"]; }
                                                break;
                                            // 18 is 16 plus 2 and 20 is 16 plus 4. As with the
                                            // high group, the low-price style wins over the
                                            // average styles.
                                            case 16:
                                            case 18:
                                            case 20:
                                                e.Style = dgBidAsk.Styles[@"LowPrc"];
                                                break;
                                            // The odd low values take LowPrcMark.
                                            case 17:
                                            case 19:
                                            case 21:
                                                e.Style = dgBidAsk.Styles[@"LowPrcMark"];
                                                break;
                                            // The values 272, 274 and 276 are 256 added to 16, 18
                                            // and 20. Movement uses the generic colours, and the
                                            // neutral style is LastLowPrc.
                                            case 272:
                                            case 274:
                                            case 276:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastLowPrc"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastLowPrc"]; }
                                                break;
                                            // The marked low values with 256 use the marked
                                            // direction styles, with LastLowPrcMark as the neutral
                                            // and MoveColor-off style.
                                            case 273:
                                            case 275:
                                            case 277:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUpMark"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDownMark"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastLowPrcMark"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastLowPrcMark"]; }
                                                break;
                                            // 40 is 32 plus 8, 288 is 256 plus 32, and 296 is 256
                                            // plus 32 plus 8. All of them take TopPrc, and even
                                            // when 256 is present, no last-price or direction
                                            // colour is applied. When Packet.IsForeign is true,
                                            // the break leaves the default style in place.
                                            case 32:
                                            case 40:
                                            case 288:
                                            case 296:
                                                if (!Packet.IsForeign)
                                                {
                                                    e.Style = dgBidAsk.Styles[@"TopPrc"];
                                                }
                                                break;
                                            // These are the same four combinations plus 1. They
                                            // take TopPrcMark, again only when Packet.IsForeign is
                                            // false.
                                            case 33:
                                            case 41:
                                            case 289:
                                            case 297:
                                                if (!Packet.IsForeign)
                                                {
                                                    e.Style = dgBidAsk.Styles[@"TopPrcMark"];
                                                }
                                                break;
                                            // 80 is 64 plus 16, and 320 and 336 add 256 to 64 and
                                            // 80. All four take BtmPrc only when Packet.IsForeign
                                            // is false, and as with the top group, no last-price
                                            // colouring is applied.
                                            case 64:
                                            case 80:
                                            case 320:
                                            case 336:
                                                if (!Packet.IsForeign)
                                                {
                                                    e.Style = dgBidAsk.Styles[@"BtmPrc"];
                                                }
                                                break;
                                            // The marked bottom values take BtmPrcMark under the
                                            // same IsForeign condition.
                                            case 65:
                                            case 81:
                                            case 321:
                                            case 337:
                                                if (!Packet.IsForeign)
                                                {
                                                    e.Style = dgBidAsk.Styles[@"BtmPrcMark"];
                                                }
                                                break;
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        // This log line is not flushed here. Only the outer catch
                                        // calls Flush, so the entry stays in the writer until a
                                        // later flush.
                                        Global.swLog.WriteLine("BRIVATIX72052 Draw Color Exception (new): " + exception.Message + exception.StackTrace);
                                        #region 新版有問題時讓舊版的畫畫色還是可以使用
                                        // This test and the cast on the next switch run inside the
                                        // catch block, not inside the try below it. If the mark
                                        // cell cannot be unboxed, the exception leaves this catch
                                        // and is logged by the outer catch instead.
                                        if ((ushort)dgBidAsk[e.Row, intColPriceMark] > 0)
                                        {
                                            try
                                            {
                                                // This fallback has the same mapping as the branch
                                                // used when the new colours are off. After a
                                                // failure, the cell is drawn as it would look with
                                                // is使用新版顏色 turned off.
                                                switch ((ushort)dgBidAsk[e.Row, intColPriceMark])
                                                {
                                                    // 256 and 280 behave exactly as in the new mapping:
                                                    // direction styles when MoveColor is on and 報價移動 is
                                                    // '+' or '-', and LastPrice otherwise.
                                                    case 256:
                                                    case 280:
                                                        if (MoveColor)
                                                        {
                                                            if (報價移動 == '+')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceUp"]; //2017.3.14 漲跌顏色
                                                            }
                                                            else if (報價移動 == '-')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceDown"];//2017.3.14 漲跌顏色
                                                            }
                                                            else
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPrice"];//2017.3.14 漲跌顏色
                                                            }

                                                        }
                                                        else
                                                        {
                                                            e.Style = dgBidAsk.Styles[@"LastPrice"];
                                                        }

                                                        break;
                                                    // Marked and unmarked bid averages share BAvgPrice
                                                    // here, so the mark is not visible on these cells in
                                                    // the fallback.
                                                    case 2:
                                                    case 3:
                                                        e.Style = dgBidAsk.Styles[@"BAvgPrice"];
                                                        break;
                                                    // 258 and 259 share one style path in the fallback,
                                                    // so the mark on 259 is not distinguished.
                                                    case 258:
                                                    case 259:
                                                        if (MoveColor)
                                                        {
                                                            if (報價移動 == '+')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                            }
                                                            else if (報價移動 == '-')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                            }
                                                            else
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastBAvgPrice"];
                                                            }
                                                        }
                                                        else
                                                        { e.Style = dgBidAsk.Styles[@"LastBAvgPrice"]; }
                                                        break;
                                                    // 4 and 5 share SAvgPrice in the fallback.
                                                    case 4:
                                                    case 5:
                                                        e.Style = dgBidAsk.Styles[@"SAvgPrice"];
                                                        break;
                                                    // 260 and 261 share the sell-average last-price
                                                    // path, with LastSAvgPrice as the neutral style.
                                                    case 260:
                                                    case 261:
                                                        if (MoveColor)
                                                        {
                                                            if (報價移動 == '+')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                            }
                                                            else if (報價移動 == '-')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                            }
                                                            else
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastSAvgPrice"];
                                                            }
                                                        }
                                                        else
                                                        { e.Style = dgBidAsk.Styles[@"LastSAvgPrice"]; }
                                                        break;
                                                    case 1:
                                                        e.Style = dgBidAsk.Styles[@"Mark"];
                                                        break;
                                                    case 257:
                                                        if (MoveColor)
                                                        {
                                                            if (報價移動 == '+')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                            }
                                                            else if (報價移動 == '-')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                            }
                                                            else
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceMark"];
                                                            }
                                                        }
                                                        else
                                                        { e.Style = dgBidAsk.Styles[@"LastPriceMark"]; }
                                                        break;
                                                    // Only the even high values are listed in the
                                                    // fallback, so 9, 11, 13 and 265, 267, 269 keep the
                                                    // default style on this path.
                                                    case 8:
                                                    case 10:
                                                    case 12:
                                                        e.Style = dgBidAsk.Styles[@"HighPrc"];
                                                        break;
                                                    case 264:
                                                    case 266:
                                                    case 268:
                                                        if (MoveColor)
                                                        {
                                                            if (報價移動 == '+')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                            }
                                                            else if (報價移動 == '-')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                            }
                                                            else
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastHighPrc"];
                                                            }
                                                        }
                                                        else
                                                        { e.Style = dgBidAsk.Styles[@"LastHighPrc"]; }
                                                        break;
                                                    // Only the even low values are listed in the
                                                    // fallback, so the odd low values keep the default
                                                    // style here.
                                                    case 16:
                                                    case 18:
                                                    case 20:
                                                        e.Style = dgBidAsk.Styles[@"LowPrc"];
                                                        break;
                                                    case 272:
                                                    case 274:
                                                    case 276:
                                                        if (MoveColor)
                                                        {
                                                            if (報價移動 == '+')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                            }
                                                            else if (報價移動 == '-')
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                            }
                                                            else
                                                            {
                                                                e.Style = dgBidAsk.Styles[@"LastLowPrc"];
                                                            }
                                                        }
                                                        else
                                                        { e.Style = dgBidAsk.Styles[@"LastLowPrc"]; }
                                                        break;
                                                    case 32:
                                                        if (!Packet.IsForeign)
                                                        {
                                                            e.Style = dgBidAsk.Styles[@"TopPrc"];
                                                        }
                                                        break;
                                                    case 64:
                                                        if (!Packet.IsForeign)
                                                        {
                                                            e.Style = dgBidAsk.Styles[@"BtmPrc"];
                                                        }
                                                        break;
                                                }
                                            }
                                            catch (Exception exception2)
                                            {
                                                // A second failure is only logged. The cell keeps
                                                // whatever style it had when the exception was
                                                // raised, and drawing goes on to the volume suffix
                                                // step below.
                                                Global.swLog.WriteLine("BRIVATIX72052 Draw Color Exception again. (old): " + exception2.Message + exception2.StackTrace);
                                            }
                                        }
                                        #endregion
                                    }


                                }

                                // The test uses a bitwise AND, so it holds for any mark whose 256
                                // bit is set, from 256 to 511. That includes values such as 280,
                                // 288 and 320 that got top, bottom or no last-price style. A zero
                                // mark gives zero and skips the suffix.
                                if (Global.PersonalSetting.DomesticSz && ((ushort)dgBidAsk[e.Row, intColPriceMark] & 256) > 0)
                                {
                                    // Only CenterCenter alignment strips and pads the text. Every
                                    // other alignment simply appends the volume.
                                    if (Global.PersonalSetting.PriceTextAlign == TextAlignEnum.CenterCenter)
                                    {
                                        // The number of leading spaces depends only on the length
                                        // of 成交量, not on the price text. If 成交量 is null, reading
                                        // Length throws, and the outer catch logs it.
                                        switch (成交量.Length)
                                        {
                                            case 3:
                                                // Trim removes the outer spaces, and Split('(')[0]
                                                // keeps only the part before the first '(', so any
                                                // bracketed part already in the text is dropped
                                                // before the volume is appended. For example,
                                                // "17500" with a three-character 成交量 becomes four
                                                // spaces, then "17500", then the volume.
                                                e.Text = "    " + e.Text.Trim().Split('(')[0] + 成交量;
                                                break;
                                            case 4:
                                                // A four-character volume gets six leading spaces,
                                                // two more than the three-character case.
                                                e.Text = "      " + e.Text.Trim().Split('(')[0] + 成交量;
                                                break;
                                            default:
                                                // Every other length, including 0, 1, 2 and anything
                                                // over 4, gets eight spaces.
                                                e.Text = "        " + e.Text.Trim().Split('(')[0] + 成交量;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Without centring, nothing is trimmed or stripped, so any
                                        // existing text, including a bracketed part, stays in
                                        // front of the appended volume.
                                        e.Text = e.Text + 成交量;
                                    }
                                    

                                }
                            }
                            else if (e.Col == intColOwnBid)
                            {
                                // The own-bid cell must unbox to a nonzero ushort before any style
                                // is chosen. Then the named columns are checked in a fixed
                                // priority: stop-limit first, then stop, then partial size. The
                                // first nonzero one decides the style.
                                if ((ushort)dgBidAsk[e.Row, e.Col] > 0)
                                {
                                    // These lookups use column names, and each named cell must
                                    // also hold a boxed ushort, or the cast throws and the outer
                                    // catch logs it. If all three are zero, the cell keeps its
                                    // default style.
                                    if ((ushort)dgBidAsk[e.Row, @"BidStopLimit"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"BidStopLimit"];
                                    }
                                    else if ((ushort)dgBidAsk[e.Row, @"BidStop"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"BidStop"];
                                    }
                                    else if ((ushort)dgBidAsk[e.Row, @"BidPartialSz"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"BidPartialFill"];
                                    }
                                }
                            }
                            else if (e.Col == intColOwnAsk)
                            {
                                // This is the ask-side mirror of the own-bid logic, with the same
                                // stop-limit, stop, partial-fill priority and the same unboxing
                                // requirement on the AskStopLimit, AskStop and AskPartialSz cells.
                                if ((ushort)dgBidAsk[e.Row, e.Col] > 0)
                                {
                                    if ((ushort)dgBidAsk[e.Row, @"AskStopLimit"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"AskStopLimit"];
                                    }
                                    else if ((ushort)dgBidAsk[e.Row, @"AskStop"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"AskStop"];
                                    }
                                    else if ((ushort)dgBidAsk[e.Row, @"AskPartialSz"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"AskPartialFill"];
                                    }
                                }
                            }
                            else if (顯示買成賣成 && (e.Col == intColAskTrdCnt || e.Col == intColBidTrdCnt) && e.Text != "")
                            {
                                // Runs only when the column is not the price, own bid or own ask
                                // column. A non-empty trade count such as "12" becomes "(12)", and
                                // an empty text is left as is.
                                e.Text = string.Format("({0})",e.Text);
                            }
                        }
                        else
                        {
                            #region 舊方式有時會錯色
                            // This mapping is used when the new colour scheme is off or the parent
                            // is not an BRIVATIX72052. It matches the fallback above. Marked
                            // average cells share the unmarked style. The up and down colours on
                            // 257 use the unmarked styles. Top and bottom prices are handled only
                            // for 32 and 64, so other top and bottom combinations keep the default
                            // style.
                            if (e.Col == intColPrice)
                            {
                                // As in the new branch, this cast is outside the try below. A mark
                                // cell that cannot be unboxed is handled by the outer catch and
                                // skips the suffix step.
                                if ((ushort)dgBidAsk[e.Row, intColPriceMark] > 0)
                                {
                                    try
                                    {
                                        // This switch is the same as the fallback used by the new
                                        // branch, so both paths give identical styles for any mark
                                        // value they share.
                                        switch ((ushort)dgBidAsk[e.Row, intColPriceMark])
                                        {
                                            // 256 and 280 use the direction styles when MoveColor
                                            // is on and 報價移動 is '+' or '-', and LastPrice when
                                            // neutral or when MoveColor is off.
                                            case 256:
                                            case 280:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"]; //2017.3.14 漲跌顏色
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];//2017.3.14 漲跌顏色
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPrice"];//2017.3.14 漲跌顏色
                                                    }

                                                }
                                                else
                                                {
                                                    e.Style = dgBidAsk.Styles[@"LastPrice"];
                                                }

                                                break;
                                            case 2:
                                            case 3:
                                                e.Style = dgBidAsk.Styles[@"BAvgPrice"];
                                                break;
                                            // 258 and 259 take one path. Moves use the generic
                                            // last-price colours, and the neutral style is
                                            // LastBAvgPrice.
                                            case 258:
                                            case 259:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastBAvgPrice"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastBAvgPrice"]; }
                                                break;
                                            case 4:
                                            case 5:
                                                e.Style = dgBidAsk.Styles[@"SAvgPrice"];
                                                break;
                                            // 260 and 261 take one path, with LastSAvgPrice as the
                                            // neutral style.
                                            case 260:
                                            case 261:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastSAvgPrice"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastSAvgPrice"]; }
                                                break;
                                            case 1:
                                                e.Style = dgBidAsk.Styles[@"Mark"];
                                                break;
                                            case 257:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceMark"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastPriceMark"]; }
                                                break;
                                            // Only the even high values are styled on this path.
                                            // The odd ones and 265, 267 and 269 match no case.
                                            case 8:
                                            case 10:
                                            case 12:
                                                e.Style = dgBidAsk.Styles[@"HighPrc"];
                                                break;
                                            case 264:
                                            case 266:
                                            case 268:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastHighPrc"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastHighPrc"]; }
                                                break;
                                            // Likewise, only the even low values are styled here.
                                            case 16:
                                            case 18:
                                            case 20:
                                                e.Style = dgBidAsk.Styles[@"LowPrc"];
                                                break;
                                            case 272:
                                            case 274:
                                            case 276:
                                                if (MoveColor)
                                                {
                                                    if (報價移動 == '+')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceUp"];
                                                    }
                                                    else if (報價移動 == '-')
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastPriceDown"];
                                                    }
                                                    else
                                                    {
                                                        e.Style = dgBidAsk.Styles[@"LastLowPrc"];
                                                    }
                                                }
                                                else
                                                { e.Style = dgBidAsk.Styles[@"LastLowPrc"]; }
                                                break;
                                            // Top and bottom styles still depend on
                                            // Packet.IsForeign being false. A foreign packet
                                            // leaves these cells in the default style.
                                            case 32:
                                                if (!Packet.IsForeign)
                                                {
                                                    e.Style = dgBidAsk.Styles[@"TopPrc"];
                                                }
                                                break;
                                            case 64:
                                                if (!Packet.IsForeign)
                                                {
                                                    e.Style = dgBidAsk.Styles[@"BtmPrc"];
                                                }
                                                break;
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        // There is no further fallback on this path. After
                                        // logging, the cell keeps its current style, and the
                                        // suffix step below still runs. The message prefix tells
                                        // this failure apart from the two failures logged in the
                                        // new-colour branch.
                                        Global.swLog.WriteLine("BRIVATIX7205 Draw Color Exception (old): " + exception.Message + exception.StackTrace);
                                    }
                                }

                                // This is the same volume suffix rule as in the new-colour branch:
                                // it needs DomesticSz and the 256 bit in the mark, and it runs
                                // whether or not the style switch succeeded.
                                if (Global.PersonalSetting.DomesticSz && ((ushort)dgBidAsk[e.Row, intColPriceMark] & 256) > 0)
                                {
                                    if (Global.PersonalSetting.PriceTextAlign == TextAlignEnum.CenterCenter)
                                    {
                                        // For centred text, the padding again depends only on the
                                        // length of 成交量: four spaces for length 3, six for length
                                        // 4, and eight for any other length.
                                        switch (成交量.Length)
                                        {
                                            case 3:
                                                // Trimming and cutting at the first '(' drop any
                                                // bracketed part already in the text, so only the
                                                // leading price part is kept before the volume.
                                                e.Text = "    " + e.Text.Trim().Split('(')[0] + 成交量;
                                                break;
                                            case 4:
                                                e.Text = "      " + e.Text.Trim().Split('(')[0] + 成交量;
                                                break;
                                            default:
                                                e.Text = "        " + e.Text.Trim().Split('(')[0] + 成交量;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // For other alignments, the volume is appended to the
                                        // untouched text.
                                        e.Text = e.Text + 成交量;
                                    }


                                }
                            }
                            else if (e.Col == intColOwnBid)
                            {
                                // Own-bid styling uses the same priority as in the new-colour
                                // branch: a nonzero stop-limit wins over stop, and stop wins over
                                // partial size. With all three zero, the default style stays.
                                if ((ushort)dgBidAsk[e.Row, e.Col] > 0)
                                {
                                    if ((ushort)dgBidAsk[e.Row, @"BidStopLimit"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"BidStopLimit"];
                                    }
                                    else if ((ushort)dgBidAsk[e.Row, @"BidStop"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"BidStop"];
                                    }
                                    else if ((ushort)dgBidAsk[e.Row, @"BidPartialSz"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"BidPartialFill"];
                                    }
                                }
                            }
                            else if (e.Col == intColOwnAsk)
                            {
                                // Own-ask styling is the mirror of own bid, reading AskStopLimit,
                                // AskStop and AskPartialSz by name.
                                if ((ushort)dgBidAsk[e.Row, e.Col] > 0)
                                {
                                    if ((ushort)dgBidAsk[e.Row, @"AskStopLimit"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"AskStopLimit"];
                                    }
                                    else if ((ushort)dgBidAsk[e.Row, @"AskStop"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"AskStop"];
                                    }
                                    else if ((ushort)dgBidAsk[e.Row, @"AskPartialSz"] > 0)
                                    {
                                        e.Style = dgBidAsk.Styles[@"AskPartialFill"];
                                    }
                                }
                            }
                            else if (顯示買成賣成)
                            {
                                // The brackets are added only to the two trade-count columns, and
                                // only when 顯示買成賣成 is on and the column was not matched by an
                                // earlier branch.
                                if (e.Col == intColAskTrdCnt || e.Col == intColBidTrdCnt)
                                {

                                    // An empty trade count stays empty rather than becoming "()".
                                    if (e.Text != "")
                                    {
                                        e.Text = string.Format("({0})", e.Text);
                                    }

                                }
                            }
                            #endregion
                        }
                      
                            

                    }
                }
            }
            catch (Exception ex)
            {
                // The log gets the method name, the message and the stack trace. The cell is then
                // drawn with whatever text and style were set before the exception.
                Global.swLog.WriteLine("BRIVATIX7205 BestGrid_OwnerDrawCell: " + ex.Message + ex.StackTrace);
                // Writes a blank line so that consecutive failures are easy to tell apart in the
                // log.
                Global.swLog.WriteLine("");
                // Flushes the log so that this entry, and any entries written by the inner catches
                // without a flush, reach the writer's target.
                Global.swLog.Flush();
            }
        }
    }
}
