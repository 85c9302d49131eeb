using System;
using Internal.Build;
using Xunit;

namespace Program.Tests.InternalBuild
{
    // GetArguments reads Environment.CommandLine; the test host is started with
    // "--port <n> … --role client …", so those switches stand in for the program's own.
    public class GetArgumentsTests
    {
        [Fact]
        public void Execute_ResolvesPassedDefaultedAndBooleanArguments()
        {
            var getArguments = new GetArguments(true, false,
                new Argument { ArgumentName = "Role" },
                new Argument { ArgumentName = "port" },
                new Argument { ArgumentName = "missingWithDefault", DefaultValue = "fallback" },
                new Argument { ArgumentName = "verbose", IsBoolean = true },
                new Argument { ArgumentName = "skipped", Optional = true });

            getArguments.Execute();
            ArgumentContainer container = getArguments.ArgumentContainer;

            Assert.Equal("client", container.GetArgument("ROLE").ActualValue);
            Assert.True(int.TryParse(container.GetArgument("port").ActualValue, out _));
            Assert.Equal("fallback", container.GetArgument("missingWithDefault").ActualValue);
            Assert.Equal("true", container.GetArgument("verbose").ActualValue);
            Assert.False(container.Contains("skipped"));
            Assert.Throws<InvalidOperationException>(() => container.GetArgument("unknown"));
        }

        [Fact]
        public void Execute_ConvertOptional_AddsOmittedOptionalWithDefault()
        {
            var getArguments = new GetArguments(true, true,
                new Argument { ArgumentName = "skipped", Optional = true, DefaultValue = "d" });

            getArguments.Execute();

            Assert.Equal("d", getArguments.ArgumentContainer.GetArgument("skipped").ActualValue);
        }

        [Fact]
        public void Execute_RequiredArgumentMissing_Throws()
        {
            var getArguments = new GetArguments(true, false, new Argument { ArgumentName = "notPassed" });

            var ex = Assert.Throws<InvalidOperationException>(() => getArguments.Execute());
            Assert.Equal(string.Format(GetArguments.MissingArgumentText, "notPassed"), ex.Message);
        }

        [Fact]
        public void ArgumentHelp_ListsRequiredAndOptional()
        {
            var container = new ArgumentContainer();
            container.Arguments.Add(new Argument { ArgumentName = "file", Description = "input" });
            container.Arguments.Add(new Argument { ArgumentName = "jobs", Description = "count", DefaultValue = "1" });

            string help = container.ArgumentHelp();

            int required = help.IndexOf("Required Parameters:");
            int file = help.IndexOf("\tfile - input");
            int optional = help.IndexOf("Optional Parameters:");
            int jobs = help.IndexOf("\tjobs - count");

            Assert.DoesNotContain(-1, new[] { required, file, optional, jobs });
            Assert.True(required < file && file < optional && optional < jobs);
        }
    }
}
