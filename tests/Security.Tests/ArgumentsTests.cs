using DorveTo;
using Xunit;

namespace Security.Tests
{
    public class ArgumentsTests
    {
        static QlmArguments Sample()
        {
            var arguments = new QlmArguments();
            arguments.ArgumentList.Add(new QlmArgument("user name", "a&b=c"));
            arguments.ArgumentList.Add(new QlmArgument("seats", "5"));
            return arguments;
        }

        [Fact]
        public void ArgumentsGoToXmlAndBack()
        {
            QlmArguments back = QlmArguments.DeserializeArguments(Sample().SerializeArguments());

            Assert.Equal("a&b=c", back.GetArgumentValue("USER NAME", ""));
            Assert.Equal(5, back.GetArgumentValue("seats", 0));
            Assert.Equal("none", back.GetArgumentValue("missing", "none"));
        }

        [Fact]
        public void ArgumentsGoToAQueryStringAndBack()
        {
            string query = Sample().ToQueryString();
            Assert.Equal("user+name=a%26b%3Dc&seats=5", query);

            var back = new QlmArguments();
            back.DeserializeQueryString("?" + query);
            Assert.Equal(2, back.ArgumentList.Count);
            Assert.Equal("a&b=c", back.GetArgumentValue("user name", ""));
        }
    }
}
