using System;
using Welvidex.Opentree.Application;
using Xunit;

namespace Program.Tests.Application
{
    public class ApplicationRulesTests
    {
        // The user task overviews turn each child task's ChildType into the ObjectType of its item.
        [Fact]
        public void ConvertTypes_MapsTheSharedTypesBothWays_AndRefusesOthers()
        {
            foreach (ChildType childType in Enum.GetValues<ChildType>())
            {
                Assert.Equal(childType, childType.ToObjectType().ToChildType());
            }

            Assert.Equal(ObjectType.Set, ChildType.Set.ToObjectType());
            Assert.Throws<ArgumentOutOfRangeException>(() => ObjectType.Template.ToChildType());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ChildType)99).ToObjectType());
        }

        [Fact]
        public void ObjectKeywordValue_MarksFreeTextAndFormatsFreeTextDates()
        {
            var dateKeyword = new ObjectKeyword { Keyword = new KeywordDto { Id = 3, DataType = KeywordDataType.Date } };
            var date = new DateTime(2024, 3, 5, 0, 0, 0, DateTimeKind.Utc);

            var freeText = new ObjectKeywordValue(dateKeyword, new KeywordValue { DefinedValueId = -1, Value = date.Ticks.ToString() });
            var defined = new ObjectKeywordValue(dateKeyword, new KeywordValue { DefinedValueId = 12, Value = "Q1" });

            Assert.Equal(KeywordValueType.FreeEntry, freeText.ValueType);
            Assert.Equal(date.ToLongDateString(), freeText.Value);
            Assert.Equal(KeywordValueType.Defined, defined.ValueType);
            Assert.Equal("Q1", defined.Value);
        }

        private class KeywordValue : IKeywordValue
        {
            public long Id { get; set; }
            public long KeywordId { get; set; }
            public long DefinedValueId { get; set; }
            public string Value { get; set; }
        }
    }
}
