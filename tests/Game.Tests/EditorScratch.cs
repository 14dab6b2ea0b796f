using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;
using Xunit.Abstractions;

public class EditorScratch
{
    readonly ITestOutputHelper o;
    public EditorScratch(ITestOutputHelper o) { this.o = o; }

    static string ShowEd()
    {
        var sb = new StringBuilder();
        typeof(Host).GetMethod("ShowEditor", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { sb });
        return sb.ToString();
    }

    [Fact]
    public void Run()
    {
        TestScene.Load("UserEditorMode");
        var sb = new StringBuilder();
        foreach (var line in File.ReadAllLines("/tmp/h6/scratch.txt"))
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            sb.AppendLine("> " + line);
            sb.Append(line == "showed" ? ShowEd() : TestScene.Do(line));
        }
        File.WriteAllText("/tmp/h6/scratch.out", sb.ToString());
    }
}
