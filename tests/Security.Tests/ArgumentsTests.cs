using System.IO;
using System.Xml;
using DorveTo;
using Xunit;

namespace Security.Tests
{
    public class ArgumentsTests
    {
        static QlmArguments Sample()
        {
            var arguments = new QlmArguments();
            // The value holds '&' and '=' and the name holds a space, so both round trips have to
            // escape them.
            arguments.ArgumentList.Add(new QlmArgument("user name", "a&b=c"));
            arguments.ArgumentList.Add(new QlmArgument("seats", "5"));
            return arguments;
        }

        [Fact]
        public void ArgumentsGoToXmlAndBack()
        {
            QlmArguments back = QlmArguments.DeserializeArguments(Sample().SerializeArguments());

            // Names are matched without regard to case.
            Assert.Equal("a&b=c", back.GetArgumentValue("USER NAME", ""));
            // The typed overload converts the stored text, here "5" to 5. A name that is missing
            // gives the default.
            Assert.Equal(5, back.GetArgumentValue("seats", 0));
            Assert.Equal("none", back.GetArgumentValue("missing", "none"));
        }

        [Fact]
        public void ArgumentsGoToAQueryStringAndBack()
        {
            string query = Sample().ToQueryString();
            // A space becomes '+', '&' and '=' are percent-encoded, and pairs are joined by '&' in
            // the order they were added.
            Assert.Equal("user+name=a%26b%3Dc&seats=5", query);

            var back = new QlmArguments();
            // A leading '?' is accepted.
            back.DeserializeQueryString("?" + query);
            Assert.Equal(2, back.ArgumentList.Count);
            Assert.Equal("a&b=c", back.GetArgumentValue("user name", ""));
        }

        [Fact]
        public void SplitXmlFileCutsTheLicensesIntoFilesOfTheChunkSize()
        {
            string input = Path.GetTempFileName();
            string error = string.Empty;
            var files = new System.Collections.Generic.List<string>();
            try
            {
                File.WriteAllText(input, "<Licenses><License ID=\"1\"/><License ID=\"2\"/><License ID=\"3\"/></Licenses>");
                // A chunk size of 2 splits three License elements into two files, holding 2 and 1.
                files = IsXmlArgument.SplitXmlFile(input, "License", 2, ref error);

                Assert.Equal(2, files.Count);
                var first = new XmlDocument();
                first.Load(files[0]);
                Assert.Equal(2, first.SelectNodes("//License").Count);
                var last = new XmlDocument();
                last.Load(files[1]);
                Assert.Equal("3", ((XmlElement)last.SelectSingleNode("//License")).GetAttribute("ID"));
            }
            finally
            {
                File.Delete(input);
                // files starts empty, so this cleanup still runs if the split threw.
                files.ForEach(File.Delete);
            }
        }
    }
}
