/*
 * Converts numbers to Chinese numeral text, digit by digit or with positional units, and to Arabic
 * digits grouped with the large units. Every public method formats the value with ToString and
 * matches it against m_NumberRx, then works on the captured sign, integer and fraction digit
 * strings; text that does not match throws ChineseFormatException. The unit forms cut the integer
 * into four-digit groups with Split, spell each group with the small units, add a large unit per
 * non-zero group, and collapse runs of the zero numeral. The Little and Big variants differ only
 * in the tables they pass down.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace BRIVATIX
{
    public sealed class ChineseNumber
    {

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private ChineseNumber() { }

        //單位
        private static string[] m_Unit = { "", "萬", "億", "兆", "京" };
        /// <summary>
        /// Indexed by a digit's position inside a four-digit group: 0 ones, 1 tens, 2 hundreds, 3
        /// thousands. m_Unit above is indexed by group number instead, and its five entries cover
        /// integer parts of up to 20 digits.
        /// </summary>
        private static string[] m_UnitLittle = { "", "十", "百", "千" };
        private static string[] m_UnitBig = { "", "拾", "佰", "仟" };
        
        //數字
        private static string[] m_NumberLittle = { "○", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        /// <summary>
        /// The index is the digit value, so entry 0 is the zero numeral that the unit forms emit
        /// for zero digits and later trim or collapse.
        /// </summary>
        private static string[] m_NumberBig = { "零", "壹", "貳", "參", "肆", "伍", "陸", "柒", "捌", "玖" };

        //去除無效Zero
        private static Regex m_LittleRx = new Regex(m_NumberLittle[0] + "+");
        /// <summary>
        /// Matches one or more zero numerals, so a run such as ○○○ can be replaced by a single ○.
        /// </summary>
        private static Regex m_BigRx = new Regex(m_NumberBig[0] + "+");

        //數字驗證
        private static Regex m_NumberRx = new Regex(@"^(?<Sign>[-]?)(?<Integer>\d+)([.](?<Decimal>\d*))?$");

        /// <summary>
        /// Digit-by-digit forms: each digit maps straight to a numeral with no units.
        /// </summary>
        public static string GetChineseNumberLittle<T>(T number) where T : struct { return GetChineseNumber(number, m_NumberLittle); }
        public static string GetChineseNumberBig<T>(T number) where T : struct { return GetChineseNumber(number, m_NumberBig); }
        /// <summary>
        /// Unit forms: positional units are inserted, so 1200 gives 一千二百.
        /// </summary>
        public static string GetChineseUnitNumberLittle<T>(T number) where T : struct { return GetChineseUnitNumber(number, m_NumberLittle, m_UnitLittle, m_LittleRx); }
        public static string GetChineseUnitNumberBig<T>(T number) where T : struct { return GetChineseUnitNumber(number, m_NumberBig, m_UnitBig, m_BigRx); }

        /// <summary>
        /// Cuts a digit string into four-digit groups from the right, lowest group first, and only
        /// the leftmost group may be shorter. For example "123456789" yields ["6789", "2345", "1"],
        /// and an empty input yields an empty list.
        /// </summary>
        private static List<string> Split(string input)
        {
            List<string> list = new List<string>();

            string buffer = input;

            while (buffer.Length > 0)
            {
                if (buffer.Length > 4)
                {
                    list.Add(buffer.Substring(buffer.Length - 4));
                    buffer = buffer.Remove(buffer.Length - 4);
                }
                else
                {
                    list.Add(buffer);
                    buffer = "";
                }
            }

            return list;
        }

        private static string GetChineseNumber<T>(T quantity, string[] number) where T : struct
        {
            // ToString uses the current culture, so exponent output such as 1E+20 or a comma
            // decimal separator fails the pattern and throws.
            Match match = m_NumberRx.Match(quantity.ToString());

            if (!match.Success) { throw new ChineseFormatException("型別只可為int、long、float、double、decimal"); }

            string integer = GetChineseNumber(match.Groups["Integer"].Value, number);

            // Example: -12.05 with the little table gives 負一二點○五; the fraction keeps its zeros
            // here, unlike in the unit form.
            return (!string.IsNullOrEmpty(match.Groups["Sign"].Value) ? "負" : "")
                + integer.ToString() + (!string.IsNullOrEmpty(match.Groups["Decimal"].Value) ? "點" + GetChineseNumber(match.Groups["Decimal"].Value, number) : "");
        }

        private static string GetChineseNumber(string quantity, string[] number)
        {
            StringBuilder buffer = new StringBuilder();

            for (int i = 0; i < quantity.Length; i++)
            {
                // Each character is one digit matched by \d, and its value 0–9 indexes the
                // ten-entry numeral table.
                buffer.Append(number[int.Parse(quantity[i].ToString(), new NumberFormatInfo())]);
            }

            return buffer.ToString();
        }

        private static string GetChineseUnitNumber<T>(T quantity, string[] number, string[] unit, Regex rx) where T : struct
        {
            Match match = m_NumberRx.Match(quantity.ToString());

            if (!match.Success) { throw new ChineseFormatException("型別只可為int、long、float、double、decimal"); }

            string integer = GetChineseUnitNumber(match.Groups["Integer"].Value, number, unit, rx);

            if (string.IsNullOrEmpty(integer)) { integer = number[0]; }

            if (!string.IsNullOrEmpty(match.Groups["Sign"].Value))
            {
                integer = "負" + integer;
            }
            // Trailing zeros of the fraction are dropped before it is spelled, so 1.50 gives 一點五
            // and 1.0 gives just 一.
            if (!string.IsNullOrEmpty(match.Groups["Decimal"].Value.TrimEnd('0')))
            {
                integer = integer + "點" + GetChineseNumber(match.Groups["Decimal"].Value.TrimEnd('0'), number);
            }

            // An integer part of zero produced empty text, which is replaced above by the zero
            // numeral.
            return integer;
        }

        private static string GetChineseUnitNumber(string quantity, string[] number, string[] unit, Regex rx)
        {
            List<string> lists = Split(quantity);

            StringBuilder split = new StringBuilder();

            for (int i = 0; i < lists.Count; i++)
            {
                // The large unit for group i goes in only when the group is non-zero. It is
                // inserted before the group text, so it ends up after that text: group "2345" at i
                // = 1 becomes 二千三百四十五萬.
                if (int.Parse(lists[i], new NumberFormatInfo()) > 0)
                {
                    split.Insert(0, m_Unit[i]);
                }

                StringBuilder sb = new StringBuilder(4);

                for (int j = lists[i].Length - 1; j >= 0; j--)
                {
                    // k is the digit's position from the right within the group, and it selects
                    // the small unit.
                    int k = lists[i].Length - j - 1;
                    int value = int.Parse(lists[i][j].ToString(), new NumberFormatInfo());

                    string temp;

                    // Zero digits emit the zero numeral with no unit. A group whose whole value is
                    // 10–19 drops the leading one, so 12 gives 十二 rather than 一十二.
                    if (value == 0)
                    {
                        temp = number[0];
                    }
                    else if (k == 1 && int.Parse(lists[i], new NumberFormatInfo()) < 20 && int.Parse(lists[i], new NumberFormatInfo()) >= 10)
                    {
                        temp = unit[k];
                    }
                    else
                    {
                        temp = number[value] + unit[k];
                    }

                    // Digits are visited right to left and each piece is put in front, so the
                    // group reads left to right.
                    sb.Insert(0, temp);
                }

                // Trailing zero numerals are trimmed from the group, so 1200 gives 一千二百 and an
                // all-zero group gives empty text.
                split.Insert(0, sb.ToString().TrimEnd(number[0][0]));
            }

            // Remaining zero runs, inside a group or across skipped groups, collapse to one:
            // 100000001 builds 一億○○○一 and returns 一億○一.
            return rx.Replace(split.ToString(), number[0]);
        }

        public static string GetSpecialUnitNumberBig<T>(T number) where T : struct { return GetSpecialUnitNumber(number, m_NumberBig, m_UnitBig, m_BigRx); }
        public static string GetSpecialUnitNumberLittle<T>(T number) where T : struct { return GetSpecialUnitNumber(number, m_NumberLittle, m_UnitLittle, m_LittleRx); }

        private static string GetSpecialUnitNumber<T>(T quantity, string[] number, string[] unit, Regex rx) where T : struct
        {
            // Applied to the finished unit text, so 25 becomes 二十五 and then 廿五. With the Big
            // tables, the pairs replaced are 貳拾 and 參拾.
            return GetChineseUnitNumber(quantity, number, unit, rx).Replace(number[2] + unit[1], "廿").Replace(number[3] + unit[1], "卅");
        }

        public static string GetNormalNumber<T>(T number) where T : struct
        {
            Match match = m_NumberRx.Match(number.ToString());

            if (match.Success)
            {
                NumberFormatInfo nfi = new NumberFormatInfo();

                // The fraction keeps exactly as many digits as ToString produced. The fresh
                // NumberFormatInfo supplies comma grouping in threes and a dot separator, so
                // 1234567.5 gives 1,234,567.5.
                nfi.NumberDecimalDigits = match.Groups["Decimal"].Value.Length;

                return string.Format(nfi, "{0:N}", number);
            }
            else
            {
                throw new ChineseFormatException("型別只可為int、long、float、double、decimal");
            }
        }

        public static string GetUnitNumber<T>(T number) where T : struct
        {
            Match match = m_NumberRx.Match(number.ToString());

            if (!match.Success) { throw new ChineseFormatException("型別只可為int、long、float、double、decimal"); }

            List<string> lists = ChineseNumber.Split(match.Groups["Integer"].Value);

            StringBuilder split = new StringBuilder();

            NumberFormatInfo nfo = new NumberFormatInfo();

            nfo.CurrencyDecimalDigits = 0;

            nfo.NumberDecimalDigits = 0;

            // Works like the unit form but with Arabic digits: each non-zero group keeps its
            // digits and large unit, and zero groups vanish. 123456789 gives 1億2345萬6789, and
            // 100000001 gives 1億0001.
            for (int i = 0; i < lists.Count; i++)
            {
                if (int.Parse(lists[i], new NumberFormatInfo()) > 0)
                {
                    split.Insert(0, m_Unit[i]);
                }

                int value = int.Parse(lists[i], nfo);

                if (value != 0)
                {
                    // Only the highest group, the last in the list, goes unpadded; lower groups
                    // are padded to four digits so inner zeros survive.
                    if ((lists.Count - i) == 1)
                        split.Insert(0, value.ToString());
                    else
                        split.Insert(0, value.ToString().PadLeft(4, '0'));
                }
            }

            // An integer part of zero leaves the builder empty, so "0" is written.
            if (split.Length == 0) split.Append('0');

            split.Insert(0, match.Groups["Sign"].Value);

            if (string.IsNullOrEmpty(match.Groups["Decimal"].Value)) return split.ToString();

            // The fraction is appended verbatim, trailing zeros included.
            return split.ToString() + "." + match.Groups["Decimal"].Value;
        }

    }
}
