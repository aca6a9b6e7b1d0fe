using System;
using System.IO;
using System.Reflection;
using Xunit;

// One at a time: the tests swap the console and share the forms' static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConsoleTests
{
    // Runs a console program's Main with the typed input and returns what it printed.
    static string RunMain(Assembly program, string input)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        program.EntryPoint.Invoke(null, new object[] { new string[0] });
        return output.ToString();
    }

    [Fact]
    public void VariablesListsEveryRoleThenEveryPay()
    {
        Assert.Equal(string.Join(Environment.NewLine,
            "senior", "programmer", "secretary", "dustman",
            "the salary for senoir na is10000",
            "the salary for programmer is5000",
            "the salary for secretary is2000",
            "nd's birthday is bd4.As a dustman, the salary is1000", ""),
            RunMain(typeof(Variables.employee).Assembly, "\n"));
    }

    [Fact]
    public void CirclePrintsCircumferenceAndAreaOfTheTypedRadius()
    {
        Assert.Equal("delimeter=12.5663704,square=12.5663704" + Environment.NewLine,
            RunMain(typeof(jisuanyuanmianji.circle).Assembly, "2\n\n"));
    }

    [Fact]
    public void WelcomeGreets()
    {
        Assert.Equal("欢迎您光临！" + Environment.NewLine, RunMain(Assembly.Load("welcome"), ""));
    }
}
