/*
 * Static helpers for typed text entry, chosen by tagDataType. DataTextMask decides, key by key,
 * whether a character is refused (true) or let through (false). DataTextChanged rebuilds date,
 * year-month and time text into fixed-width fields split on '/' or ':', cutting or space-padding
 * each field to its width. TextLastStart moves a caret past a separator after an ordinary key. The
 * four private TextChanged helpers share one pattern: count separators while scanning, append
 * every other character to the field the count selects, drop characters past the last field, then
 * fix each field's width. No state is kept, and all members are static apart from the empty public
 * constructor.
 */
using System;
using System.Windows.Forms;

using ObdaLin.Framework;
namespace ObdaLin.Controls
{
    public class DataUtil
    {
        public DataUtil()
        { }

        /// <summary>
        /// Example: "9:5" becomes "9 :5 ", and "123:4567" becomes "12:45". Anything after a second
        /// colon is dropped, so "12:34:56" becomes "12:34".
        /// </summary>
        static private string TextChangedTimeHM(string CurrentValue)
        {
            string vReturnTime = "";
            string vHour = "";
            string vMinute = "";
            // Six spaces cover the widest padding any helper needs (4, for a year), so the padding
            // Substring calls stay in range.
            string space = "      ";

            int vSplitCount = 0;

            int vDataLength = CurrentValue.Length;
            if (vDataLength > 0)
            {
                for (int i = 0; i < vDataLength; i++)
                {
                    string newValue = CurrentValue.Substring(i, 1);

                    // Every colon advances to the next field, even when colons are adjacent.
                    // "1::2" puts "2" past the minute field, so it is dropped and the result is "1
                    // :  ".
                    if (newValue == ":")
                    {
                        vSplitCount++;
                        continue;
                    }
                    switch (vSplitCount)
                    {
                        case 0:
                            vHour += newValue;
                            break;
                        case 1:
                            vMinute += newValue;
                            break;
                    }
                }

                // A field is cut to its first 2 characters or padded on the right with spaces.
                // "123" becomes "12" and "9" becomes "9 ".
                vHour = vHour.Length >= 2 ? vHour.Substring(0, 2) : vHour + space.Substring(0, 2 - vHour.Length);
                vMinute = vMinute.Length >= 2 ? vMinute.Substring(0, 2) : vMinute + space.Substring(0, 2 - vMinute.Length);

                vReturnTime = vHour + ":" + vMinute;
            }
            else
            {
                // Empty input yields a blank pattern with the same width as a filled result.
                vReturnTime = "  :  ";
            }

            return vReturnTime;
        }

        /// <summary>
        /// Example: "1:2:3" becomes "1 :2 :3 ". A fourth field is dropped, so "1:2:3:4" gives the
        /// same result.
        /// </summary>
        static private string TextChangedTimeHMS(string CurrentValue)
        {
            string vReturnTime = "";
            string vHour = "";
            string vMinute = "";
            string vSecond = "";
            string space = "      ";

            int vSplitCount = 0;


            int vDataLength = CurrentValue.Length;
            if (vDataLength > 0)
            {
                for (int i = 0; i < vDataLength; i++)
                {
                    string newValue = CurrentValue.Substring(i, 1);

                    if (newValue == ":")
                    {
                        vSplitCount++;
                        continue;
                    }
                    switch (vSplitCount)
                    {
                        case 0:
                            vHour += newValue;
                            break;
                        case 1:
                            vMinute += newValue;
                            break;
                        case 2:
                            vSecond += newValue;
                            break;

                    }
                }

                vHour = vHour.Length >= 2 ? vHour.Substring(0, 2) : vHour + space.Substring(0, 2 - vHour.Length);
                vMinute = vMinute.Length >= 2 ? vMinute.Substring(0, 2) : vMinute + space.Substring(0, 2 - vMinute.Length);
                vSecond = vSecond.Length >= 2 ? vSecond.Substring(0, 2) : vSecond + space.Substring(0, 2 - vSecond.Length);

                vReturnTime = vHour + ":" + vMinute + ":" + vSecond;
            }
            else
            {
                vReturnTime = "  :  :  ";
            }

            return vReturnTime;
        }

        /// <summary>
        /// The year field is 4 characters wide and the month 2. "12345/6" becomes "1234/6 ", and
        /// "12/3" becomes "12  /3 ".
        /// </summary>
        static private string TextChangedDateYM(string CurrentValue)
        {
            string vReturnDate = "";
            string vYear = "";
            string vMonth = "";
            string space = "      ";

            int vSplitCount = 0;


            int vDataLength = CurrentValue.Length;
            if (vDataLength > 0)
            {
                for (int i = 0; i < vDataLength; i++)
                {
                    string newValue = CurrentValue.Substring(i, 1);

                    if (newValue == "/")
                    {
                        vSplitCount++;
                        continue;
                    }
                    switch (vSplitCount)
                    {
                        case 0:
                            vYear += newValue;
                            break;
                        case 1:
                            vMonth += newValue;
                            break;

                    }
                }

                vYear = vYear.Length >= 4 ? vYear.Substring(0, 4) : vYear + space.Substring(0, 4 - vYear.Length);
                vMonth = vMonth.Length >= 2 ? vMonth.Substring(0, 2) : vMonth + space.Substring(0, 2 - vMonth.Length);

                vReturnDate = vYear + "/" + vMonth;
            }
            else
            {
                vReturnDate = "    /  ";
            }

            return vReturnDate;
        }

        /// <summary>
        /// Example: "1/22/333" becomes "1   /22/33", a 10-character result. Characters after a
        /// third slash are dropped.
        /// </summary>
        static private string TextChangedDate(string CurrentValue)
        {
            string vReturnDate = "";
            string vYear = "";
            string vMonth = "";
            string vDay = "";
            string space = "      ";

            int vSplitCount = 0;

            int vDataLength = CurrentValue.Length;
            if (vDataLength > 0)
            {
                for (int i = 0; i < vDataLength; i++)
                {
                    string newValue = CurrentValue.Substring(i, 1);

                    if (newValue == "/")
                    {
                        vSplitCount++;
                        continue;
                    }
                    switch (vSplitCount)
                    {
                        case 0:
                            vYear += newValue;
                            break;
                        case 1:
                            vMonth += newValue;
                            break;
                        case 2:
                            vDay += newValue;
                            break;

                    }
                }

                vYear = vYear.Length >= 4 ? vYear.Substring(0, 4) : vYear + space.Substring(0, 4 - vYear.Length);
                vMonth = vMonth.Length >= 2 ? vMonth.Substring(0, 2) : vMonth + space.Substring(0, 2 - vMonth.Length);
                vDay = vDay.Length >= 2 ? vDay.Substring(0, 2) : vDay + space.Substring(0, 2 - vDay.Length);

                vReturnDate = vYear + "/" + vMonth + "/" + vDay;
            }
            else
            {
                vReturnDate = "    /  /  ";
            }

            return vReturnDate;
        }

        /*****************************************
         * 功能： 格式化日期、时间类型的数据
         * *************************************/
        static public string DataTextChanged(tagDataType dataType, string CurrentValue)
        {
            string returnData = CurrentValue;
            // Types other than the four listed return CurrentValue unchanged.
            switch (dataType)
            {
                case tagDataType.Date:
                    returnData = TextChangedDate(CurrentValue);
                    break;
                case tagDataType.YearMonth:
                    returnData = TextChangedDateYM(CurrentValue);
                    break;
                case tagDataType.TimeHM:
                    returnData = TextChangedTimeHM(CurrentValue);
                    break;
                case tagDataType.TimeHMS:
                    returnData = TextChangedTimeHMS(CurrentValue);
                    break;

            }
            return returnData;
        }

        /* ***********************************
         * 格式化时间类型数据； 
         * 输入删除的时候的光标位置
         * *********************************/
        static public int TextLastStart(string text, int vLastStart, char KeyChar)
        {
            int retStart = vLastStart;
            // A caret at 0 or below is never moved. A negative value is raised to 0 further down.
            if (vLastStart > 0)
            {
                switch (KeyChar)
                {
                    case '\r':
                        break;
                    case '\b':
                        // On backspace the position is returned as given, whether or not a
                        // separator sits at that index.
                        if (text.Length > vLastStart && (text.Substring(vLastStart, 1) == ":" || text.Substring(vLastStart, 1) == "/" || text.Substring(vLastStart, 1) == "."))
                        {
                            retStart = vLastStart;
                        }
                        break;
                    default:
                        // For any other key, a caret resting on ':', '/' or '.' moves one past it.
                        // With "12:34" and caret 2, the result is 3.
                        if (text.Length > vLastStart)
                        {
                            switch (text.Substring(vLastStart, 1))
                            {
                                case ":":
                                case "/":
                                case ".":
                                    retStart = vLastStart + 1;
                                    break;
                            }
                        }
                        break;
                }
            }

            // Only a negative vLastStart reaches this branch, because no earlier branch lowers the
            // position.
            if (retStart < 0)
            {
                retStart = 0;
            }

            return retStart;
        }


        /*************************************************
         * 功能：当输入信息是日期、数字、布尔型时，判断其是否合法的输入
         * 输出： true------合法字符不允许被显示    false-----合法字符允许被显示
         **************************************************/
        static public bool DataTextMask(tagDataType dataType, TextBox textBox, char KeyChar)
        {
            string text = textBox.Text;

            switch (dataType)
            {
                // Example: in an empty box 'n' returns false. A box holding "Y" with that
                // character selected gives 1 - 1 = 0, so a new Y or N may replace it.
                case tagDataType.Boolean:
                    // A yes/no field holds one character. Once it holds one that is not selected
                    // for typing over, every key is refused.
                    if (text.Length - textBox.SelectionLength >= 1)
                        return true;
                    // Only Y, N, y or n pass here. Any other key falls through to the refusal at
                    // the end.
                    string ynType = "YNyn";
                    if (ynType.IndexOf(Convert.ToString(KeyChar)) > -1)
                        return false;

                    break;
                case tagDataType.Date:
                    // Once the text is longer than 10 characters every key is refused. Below that
                    // only digits pass, so a typed '/' is refused.
                    if (text.Length > 10)
                        return true;

                    if (Char.IsDigit(KeyChar))
                        return false;
                    else
                        return true;

                // YearMonth, TimeHM, TimeHMS, Int and Long accept only digits. Every other key
                // reaches the final return true.
                case tagDataType.YearMonth:
                    if (Char.IsDigit(KeyChar))
                        return false;

                    break;
                case tagDataType.TimeHM:
                    if (Char.IsDigit(KeyChar))
                        return false;

                    break;
                case tagDataType.TimeHMS:
                    if (Char.IsDigit(KeyChar))
                        return false;

                    break;
                case tagDataType.Int:
                    if (Char.IsDigit(KeyChar))
                        return false;

                    break;
                case tagDataType.Long:
                    if (Char.IsDigit(KeyChar))
                        return false;

                    break;
                case tagDataType.Numeric:
                    if (Char.IsDigit(KeyChar))
                        return false;

                    // A decimal point passes only if the text has none yet. "12" plus '.' passes,
                    // while "1.2" plus '.' is refused.
                    int t = text.IndexOf(".");
                    if (t < 0 && KeyChar == '.')
                        return false;

                    int t1 = text.IndexOf("-");
                    // A minus passes only into an empty box. "" plus '-' passes, while "5" plus
                    // '-' is refused.
                    if (t1 < 0 && text.Length == 0 && KeyChar == '-')
                        return false;

                    return true;
                case tagDataType.String:
                    // String and RTF let every key through.
                    return false;
                case tagDataType.RTF:
                    return false;
            }

            // This is reached by a Boolean key other than Y/N, by a non-digit for the digit-only
            // types, and by any type not handled above.
            return true;
        }

        /*************************************
         * 计算字符串中，某个字符出现的字符
         * ***********************************/
        static private int ContainCharNumber(string str, string Char)
        {
            // The method counts one-character matches: "12:34:56" with ":" gives 2. A Char longer
            // than one character never equals a single-character substring, so the result is 0.
            if (str.Length < 1) return 0;
            int num = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (str.Substring(i, 1) == Char)
                    num++;
            }

            return num;
        }
    }
}
