using System;
using System.Text;
using Welvidex.Opentree.CommandLine;
using Xunit;

namespace Program.Tests.CommandLine
{
    // GetArguments reads Environment.CommandLine; the test host is started with
    // "--port <n> … --role client …", which stand in for what the program is passed.
    public class GetArgumentsTests
    {
        [Fact]
        public void ProgramArguments_OptionalPathAbsent_UnexpectedOnesWarned()
        {
            var messages = new StringBuilder();
            // As App.xaml.cs asks for them.
            var arguments = new GetArguments(messages,
                new Argument { ArgumentName = "path", Description = "Open at path", Optional = true },
                new Argument { ArgumentName = "Role" });

            arguments.Execute();

            Assert.False(arguments.ArgumentContainer.Contains("path"));
            Assert.Equal("client", arguments.ArgumentContainer.GetArgument("role").ActualValue);
            Assert.Contains("WARN: port was not expected", messages.ToString());
            Assert.DoesNotContain("role was not expected", messages.ToString());
        }

        [Fact]
        public void MissingRequiredArgument_Throws()
        {
            var arguments = new GetArguments(new StringBuilder(), new Argument { ArgumentName = "path" });

            var ex = Assert.Throws<InvalidOperationException>(() => arguments.Execute());
            Assert.Equal(string.Format(GetArguments.MissingArgumentText, "path"), ex.Message);
        }
    }
}
