/*
 * Runs the built example as a child dotnet process in the test output folder, then checks its exit
 * code and one fragment of each printed line.
 */
using System;
using System.Diagnostics;
using Xunit;

public class ExampleTests
{
    [Fact]
    public void ExamplePrintsWhatEachCallGaveBack()
    {
        var start = new ProcessStartInfo("dotnet", "Example.dll")
        {
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory
        };
        using (Process example = Process.Start(start))
        {
            // Reading all output before WaitForExit keeps a full redirected pipe from stalling the
            // child.
            string output = example.StandardOutput.ReadToEnd();
            example.WaitForExit();
            Assert.Equal(0, example.ExitCode);
            // Matches the secure round trip whatever the temp folder prefix is.
            Assert.Contains(": 5x7", output);
            Assert.Contains("FastJson in PlayerPrefs: {\"gridSize\":{\"x\":5,\"y\":7}}", output);
            Assert.Contains("Downloaded Red fox: Animal_42", output);
            Assert.Contains("Animal owned: True", output);
            Assert.Contains("Forest pack: 1 levels, 5x7", output);
            Assert.Contains("Deal consumed after Apply: True", output);
            Assert.Contains("Facebook reachable: False", output);
        }
    }
}
