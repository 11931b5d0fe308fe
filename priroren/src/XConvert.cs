/*
 * Turns a money amount into the uppercase Chinese wording used on financial documents, ending in 分
 * or 整. ToRMB formats the amount to two decimals and writes the 分 and 角 digits first. It then
 * splits the integer part into four-digit groups, has stringNum4 spell each group with 仟, 佰 and 拾,
 * and joins the groups with 万 and 亿. stringNum4 gets single numerals from stringNum and decides
 * where a single 零 must stand.
 */
using System;
using System.Text;

namespace priroren
{
    /// <summary>
    /// 数行转换类
    /// </summary>
    public class XConvert
    {
        /// <summary>
        /// XConvert 的构造函数
        /// </summary>
        public XConvert()
        {
        }


        /// <summary>
        /// Instance wrapper that converts the double to decimal and calls the static overload.
        /// </summary>
        public string ToRMB(double e)
        {
            return ToRMB(Convert.ToDecimal(e));
        }

        /*
         * 数字转化为人民币
        */
        /// <summary>
        /// 将数字金额转换为大写人民币值
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static string ToRMB(decimal e)
        {
            
            string NumOfStr, StrOfChar;
            int NumOflen;
            StringBuilder StrToRMB = new StringBuilder();
            string StrTemp;
            bool ZeroAtEnd;
            bool IsNegative = false;
                        
            // Zero returns at once. Negative amounts are converted as positive and get 负 in front
            // at the end. Amounts above 999999999999.99, which has 12 integer digits, throw, so
            // NumOflen is at most 15.
            if (e == 0)
            {
                return ("零圆整");
            }

            if (e < 0)
            {
                IsNegative = true;
                e = Math.Abs(e);
            }

            if (e > 999999999999.99m)
            {
                throw new Exception("超过最大范围");
            }

            //按四舍五入方法将金额e转换为字符型并格式化
            NumOfStr = e.ToString("0.00");
            // NumOflen counts the integer digits plus 3 for the point and two decimals: 1234.56
            // gives "1234.56" and 7. The branches below therefore handle up to 4, 8 or 12 integer
            // digits.
            NumOflen = NumOfStr.Length;

            //元以
            //个位是否为0
            StrTemp = NumOfStr.Substring(0, 1) == "0" ? "" : "圆";
            // The text is built from the right by inserting at position 0. For 1234.56, 分 gives
            // 陆分, 角 gives 伍角陆分, and the first branch below adds 壹仟贰佰叁拾肆圆, giving 壹仟贰佰叁拾肆圆伍角陆分. For
            // 10.50, the final 0 gives 整 and the result is 壹拾圆伍角整.
            StrOfChar = NumOfStr.Substring(NumOflen - 1, 1);
            if (StrOfChar == "0")
            {
                StrToRMB.Append("整");
                ZeroAtEnd = true; //小数部份末尾为0，元以后部份不需插入零				
            }
            else
            {
                StrToRMB.Append(stringNum(StrOfChar) + "分");
                ZeroAtEnd = false; //小数部份末尾不为0，元以后部份末尾仍需检查是否插入零			
            }

            //角位是否为0
            StrOfChar = NumOfStr.Substring(NumOflen - 2, 1);
            if (StrOfChar == "0")
            {
                if (!ZeroAtEnd) //末尾不为0,只有在小数角位为零的情况下需要插入零,如果小数角位不为零，则不需要插入零
                {
                    //金额整数部份为0时，小数角位为零时，不用插入零，例如:e=0.01时不需要插入零                        						
                    if (NumOflen != 4 || !(NumOfStr.Substring(0, 1) == "0"))
                    {
                        StrToRMB.Insert(0, "零");
                    }
                }
            }
            else
            {
                StrToRMB.Insert(0, stringNum(StrOfChar) + "角");
                ZeroAtEnd = false;
            }

            //元以上位数小于等于7位数时
            if (NumOflen <= 7)
            {
                //小数点位数加3后为整数字数
                StrToRMB.Insert(0, stringNum4(NumOfStr.Substring(0, NumOflen - 3)) + StrTemp);
            }
            //元以上位数小于等于11位数时
            else if (NumOflen <= 11)
            {
                //小数点位数加3后为整数字数，小数点后为第8位正好是万位所以为NumOflen-7,小数点位数加3后为整数字数-7为万位字数
                StrToRMB.Insert(0, stringNum4(NumOfStr.Substring(NumOflen - 7, 4)) + StrTemp);
                StrToRMB.Insert(0, stringNum4(NumOfStr.Substring(0, NumOflen - 7)) + "万");
            }
            //元以上位数小于等于15位数时
            else if (NumOflen <= 15)
            {
                StrToRMB.Insert(0, stringNum4(NumOfStr.Substring(NumOflen - 7, 4)) + StrTemp);
                // A middle group of 0000 spells as "". 零 is added only if the lowest group starts
                // with a non-zero digit, because a lowest group starting with 0 already gets its
                // own 零 from stringNum4. For 100005000.00 this gives 壹亿, then 零, then 伍仟圆 and 整:
                // 壹亿零伍仟圆整.
                StrToRMB.Insert(0, stringNum4(NumOfStr.Substring(NumOflen - 11, 4)) + (NumOfStr.Substring(NumOflen - 11, 4) == "0000" ? (NumOfStr.Substring(NumOflen - 7, 1) == "0" ? "" : "零") : "万"));
                StrToRMB.Insert(0, stringNum4(NumOfStr.Substring(0, NumOflen - 11)) + "亿");
            }

            if (IsNegative)
            {
                StrToRMB.Insert(0, "负");
            }

            return (StrToRMB.ToString());
        }


        /// <summary>
        /// 根据字符转化为中文数字
        /// </summary>
        /// <param name="eNum4"></param>
        /// <returns></returns>
        private static string stringNum4(string eNum4)
        {
            //定义字符，临时存储
            string StrOfChar;
            //需要插入零
            bool ZeroAtEnd = false;
            //完整字符
            System.Text.StringBuilder StrOfNum = new StringBuilder();
            // Digits are read from the units end, and each result is inserted in front. ZeroAtEnd
            // records that the text already starts with 零 or that only zeros stand below, so a run
            // of zeros gives one 零 and trailing zeros give none. For example, "1001" gives 壹仟零壹,
            // "1000" gives 壹仟 and "0000" gives "". The eLen checks allow inputs of one to four
            // digits.
            int eLen = eNum4.Length;
            //个位
            StrOfChar = eNum4.Substring(eLen - 1, 1);
            if (StrOfChar == "0")
            {
                ZeroAtEnd = true;
            }
            else
            {
                StrOfNum.Append(stringNum(StrOfChar));
            }

            if (eLen >= 2) {
                //十位
                StrOfChar = eNum4.Substring(eLen - 2, 1);
                if (StrOfChar == "0")
                {
                    if (!ZeroAtEnd)
                    {
                        StrOfNum.Insert(0,"零");
                        ZeroAtEnd = true;
                    }
                }
                else
                {
                    StrOfNum.Insert(0,stringNum(StrOfChar) + "拾");
                    ZeroAtEnd = false;
                }
            }

            if (eLen >= 3) {
                //百位
                StrOfChar = eNum4.Substring(eLen - 3, 1);
                if (StrOfChar == "0")
                {
                    if (!ZeroAtEnd)
                    {
                        StrOfNum.Insert(0,"零");
                        ZeroAtEnd = true;
                    }
                }
                else
                {
                    StrOfNum.Insert(0,stringNum(StrOfChar) + "佰");
                    ZeroAtEnd = false;
                }
            }

            if (eLen == 4) {
                //千位
                StrOfChar = eNum4.Substring(0, 1);
                if (StrOfChar == "0")
                {
                    if (!ZeroAtEnd)
                    {
                        StrOfNum.Insert(0,"零");
                        ZeroAtEnd = true;
                    }
                }
                else
                {
                    StrOfNum.Insert(0,stringNum(StrOfChar) + "仟");
                    ZeroAtEnd = false;
                }
            }

            return StrOfNum.ToString();
        }

        /// <summary>
        /// Maps "1" through "9" to uppercase numerals; "0" and any other string give "". Callers
        /// test for "0" themselves before calling.
        /// </summary>
        private static string stringNum(string eNum)
        {
            switch (eNum)
            {
                case "1":
                    return "壹";
                case "2":
                    return "贰";
                case "3":
                    return "叁";
                case "4":
                    return "肆";
                case "5":
                    return "伍";
                case "6":
                    return "陆";
                case "7":
                    return "柒";
                case "8":
                    return "捌";
                case "9":
                    return "玖";
                default:
                    return "";
            }
        }
    }
}
