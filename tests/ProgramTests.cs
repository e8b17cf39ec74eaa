using System;
using System.IO;
using System.Reflection;
using Framosai.Samples;
using Xunit;

public class ProgramTests
{
    StringWriter objOut = new StringWriter();

    public ProgramTests()
    {
        Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.GetTempPath() + Guid.NewGuid()).FullName);
        Console.SetOut(objOut);
        Console.SetIn(new StringReader("\n"));
    }

    [Fact]
    public void StartWithoutKeyTriesWorkingDirectoryThenStops()
    {
        Assert.Throws<TargetInvocationException>(() => typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
        Assert.Contains("Trying again in the working directory", objOut.ToString());
    }
}
