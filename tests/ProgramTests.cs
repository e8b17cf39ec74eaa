/*
 * Tests drive the sample program against the skeleton-tracking API, each in a fresh temporary
 * working directory with console output captured for assertions. One test runs the entry point
 * without a key, the other calls Run on an API object built without activation.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Framosai.Samples;
using Xunit;
using Api = Framosai.FAIM.SkeletonTracking.Api;

public class ProgramTests
{
    StringWriter objOut = new StringWriter();

    public ProgramTests()
    {
        // A new directory per test keeps files written by relative path apart.
        Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.GetTempPath() + Guid.NewGuid()).FullName);
        Console.SetOut(objOut);
        Console.SetIn(new StringReader("\n"));
    }

    [Fact]
    public void StartWithoutKeyTriesWorkingDirectoryThenStops()
    {
        // Reflection wraps whatever the entry point throws in TargetInvocationException.
        Assert.Throws<TargetInvocationException>(() => typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
        Assert.Contains("Trying again in the working directory", objOut.ToString());
    }

    [Fact]
    public void RunPrintsJointsOfEachPerson()
    {
        // This skips the constructor, which always throws on the activation key.
        Api objApi = (Api)FormatterServices.GetUninitializedObject(typeof(Api));
        File.WriteAllText(@".\models\skeleton-tracking\FP32\skeleton-tracking.faim", "model");
        Bitmap objImage = new Bitmap(10, 10);
        Graphics objGraphics = Graphics.FromImage(objImage);
        objGraphics.Clear(Color.White);
        // Two figures of different shapes, dark on white
        objGraphics.FillRectangles(Brushes.Black, new[] { new Rectangle(1, 2, 3, 5), new Rectangle(2, 0, 1, 2), new Rectangle(6, 4, 2, 2), new Rectangle(8, 1, 1, 8) });
        objImage.Save(@".\.\pose_dance.jpg", ImageFormat.Png);

        Program.Run(objApi, null);

        // Traced: the left figure's head is (2,0), its ends are the first and last column tops
        // (1,2) and (3,2), and its feet are (1,6); the right figure gives (8,1), (6,4), (8,1) and
        // (8,8).
        Assert.Contains("# Persons detected: 2|Skeleton #0|#0: 2; 0|#1: 1; 2|#2: 3; 2|#3: 1; 6|Skeleton #1|#0: 8; 1|#1: 6; 4|#2: 8; 1|#3: 8; 8|",
            objOut.ToString().Replace("\tJoint coordinate ", "").Replace(Environment.NewLine, "|"));
    }
}
