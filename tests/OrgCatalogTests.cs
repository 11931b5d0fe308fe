/*
 * Looks up products, product types, areas and fee types through the organisation library, against
 * seed data that the tests only read. Lookups go by id, by a key field with complete or partial
 * matching and a scope, or by a raw SQL where-clause. The tests pin the seed values that each
 * lookup should return.
 */
using System;
using priroren.Orgnize;
using priroren.Orgnize.EipUnited;
using Xunit;

namespace Eip.Tests
{
    // 产品、产品类别、地区、费用类型的查找（只读种子数据）
    public class OrgCatalogTests
    {
        [Fact]
        public void Product_FindsByIdKeyAndClause()
        {
            // The argument to FindByCode and FindByProductID is a numeric id here. The code field
            // itself holds values such as P003, whose ptid is 5.
            Assert.Equal("手机A", EipProduct.FindByCode("1").name);
            Assert.Equal("P002", new EipProduct().FindByProductID("2").code);
            EipProducts byCode = EipProduct.FindByKey(ProductKeyField.code, FindType.CompleteMatch, "P003", FindScope.All);
            Assert.Equal(5, byCode[0].ptid);
            Assert.Equal("笔记本电脑", EipProduct.FindByKey(ProductKeyField.price, FindType.CompleteMatch, 5000, FindScope.All)[0].name);
            // The trailing price argument orders the company's products, and the first and last
            // entries are checked against the two ends of that ordering.
            EipProducts byPrice = EipProduct.FindByKey(ProductKeyField.companyid, FindType.CompleteMatch, 1, FindScope.All, ProductKeyField.price);
            Assert.Equal(new[] { "A4纸", "笔记本电脑" }, new[] { byPrice[0].name, byPrice[byPrice.Count - 1].name });
            // FindByClause takes a raw where-clause fragment, so column names such as barcode must
            // exist; an unknown column raises OrgnizeException.
            Assert.Equal("笔记本电脑", EipProduct.FindByClause("barcode = '6900000000028'")[0].name);
        }

        [Fact]
        public void Product_BadClauseIsReported()
        {
            Assert.Throws<OrgnizeException>(() => EipProduct.FindByClause("no_such_column = 1"));
        }

        [Fact]
        public void ProductType_FindsAndCountsProducts()
        {
            EipProductType phone = EipProductType.FindByCode("2");
            Assert.Equal("手机", phone.ProductTypeName);
            // The check uses ">= 1" so that more products can be added under this type without
            // breaking it.
            Assert.True(phone.ChildsCount >= 1);
            EipProductTypes subs = EipProductType.FindByKey(ProductTypeKeyField.ParentProductTypeCode, FindType.CompleteMatch, "1", FindScope.LevelDept);
            string names = "";
            // Each name gets a trailing comma, so Contains matches whole names and not a longer
            // name that begins the same way.
            for (int i = 0; i < subs.Count; i++) names += subs[i].ProductTypeName + ",";
            Assert.Contains("手机,", names);
            Assert.Contains("电脑,", names);
            Assert.Equal("纸张", EipProductType.FindByClause("pid = 4 and name = '纸张'")[0].ProductTypeName);
        }

        [Fact]
        public void ProductType_UnknownCodeGivesNull()
        {
            // An unknown product type code yields null rather than an exception.
            Assert.Null(EipProductType.FindByCode("999999"));
        }

        [Fact]
        public void Area_FindsByKeyAndSubAreas()
        {
            EipArea east = new EipArea().FindByAreaCode("01");
            Assert.Equal("华东", east.AreaName);
            // AutomaticAttribute is switched on before OrderAreas is read, and the test relies on
            // this to get the sub-areas filled.
            east.AutomaticAttribute = true;
            Assert.Equal("上海", east.OrderAreas[0].AreaName);
            Assert.Equal("0201", EipArea.FindByKey(AreaKeyField.AreaName, FindType.InCompleteMatch, "北京", FindScope.All)[0].AreaCode);
        }

        [Fact]
        public void Area_UnknownCodeGivesNull()
        {
            Assert.Null(new EipArea().FindByAreaCode("no-such-area"));
        }

        [Fact]
        public void FeeType_FindsTopLevelAndSubTypes()
        {
            // A null key value with FeeTypeLevel finds the top-level fee types.
            EipFeeTypes top = EipFeeType.FindByKey(FeeTypeKeyField.FeeTypeLevel, FindType.CompleteMatch, null, FindScope.All);
            Assert.Equal("差旅费", top[0].FeeTypeName);
            top[0].AutomaticAttribute = true;
            Assert.Equal(2, top[0].OrderFeeTypes.Count);
            Assert.Equal("0201", EipFeeType.FindByKey(FeeTypeKeyField.FeeTypeName, FindType.InCompleteMatch, "用品", FindScope.All)[0].FeeTypeCode);
        }

        [Fact]
        public void FeeType_UnknownCodeFindsNothing()
        {
            // Unlike product types, an unknown fee type code returns an empty collection, not
            // null.
            Assert.Equal(0, EipFeeType.FindByKey(FeeTypeKeyField.FeeTypeCode, FindType.CompleteMatch, "zz", FindScope.All).Count);
        }
    }
}
