/*
 * Checks library rules that need no database by calling each method directly and comparing exact
 * outputs. The rules covered are amounts written in Chinese capital numerals, the removal of SQL
 * and markup characters from input, and the conversion of identity numbers between 15 and 18
 * digits.
 */
using System;
using priroren;
using priroren.AuthenticationFilter;
using Xunit;
using OrgUtility = priroren.Orgnize.Utility.Utility;

namespace Eip.Tests
{
    // 不连数据库的类库规则：金额大写、SQL 过滤、身份证号转换
    public class LibraryRulesTests
    {
        [Fact]
        public void ToRMB_WritesAmountsInChineseCapitals()
        {
            Assert.Equal("零圆整", XConvert.ToRMB(0m));
            Assert.Equal("壹拾圆零伍分", XConvert.ToRMB(10.05m));
            Assert.Equal("壹亿圆整", XConvert.ToRMB(100000000m));
            Assert.Equal("壹亿零壹仟贰佰叁拾肆圆整", XConvert.ToRMB(100001234m));
            Assert.Equal("伍分", XConvert.ToRMB(0.05m));
            // The double overload is called on an instance, and only the leading sign character is
            // checked.
            Assert.StartsWith("负", new XConvert().ToRMB(-3.2));
        }

        [Fact]
        public void ToRMB_RejectsAmountsPastTheLimit()
        {
            // Assert.Throws needs the exact type, so the limit check must throw a plain Exception
            // and not a subclass.
            Assert.Throws<Exception>(() => XConvert.ToRMB(1000000000000m));
        }

        [Fact]
        public void StrFilter_DropsSqlAndMarkupCharacters()
        {
            mySQLFilter f = new mySQLFilter();
            Assert.Equal("", f.StrFilter(null));
            // The semicolon, the double dash, the angle brackets and the percent sign are removed,
            // while spaces and the other characters stay: "a;b --c<d>1%" becomes "ab cd1".
            Assert.Equal("ab cd1", f.StrFilter("a;b --c<d>1%"));
            Assert.Equal("O Brien", f.StrFilter("O&apos; Brien"));
        }

        [Fact]
        public void IdNumbers_ConvertBetween15And18Digits()
        {
            // The 15-digit form gains "19" after the sixth digit and a trailing check character, X
            // here, and Get15BID drops both again. A five-character input passes through Get18BID
            // unchanged, but a three-character one makes Get15BID throw.
            Assert.Equal("11010519491231002X", OrgUtility.Get18BID("110105491231002"));
            Assert.Equal("110105491231002", OrgUtility.Get15BID("11010519491231002X"));
            Assert.Equal("12345", OrgUtility.Get18BID("12345"));
            Assert.Throws<Exception>(() => OrgUtility.Get15BID("123"));
        }
    }
}
