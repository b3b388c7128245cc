// What every test starts from: a fresh scene built by the start, in its own save folder, with the
// time server on this machine, and the commands a player types.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    static readonly string timeurl = TimeServer.Start(0);
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    protected Commands game;

    protected Play(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        game = Commands.Start(data, timeurl);
    }

    // Types each line and returns all that the screen printed.
    protected string Do(params string[] lines)
    {
        string printed = "";
        foreach (string line in lines) printed += game.Run(line);
        return printed;
    }

    // A new cultivator: rolled, named and created.
    protected string NewGame(string name = "韩立") => Do("click 随机", "type 姓名 " + name, "click 创建");

    // A figure of the character sheet.
    protected int Stat(string name) => int.Parse(System.Text.RegularExpressions.Regex.Match(Do("show updatestate"), name + @":(\d+)").Groups[1].Value);

    // The same save folder, a new run.
    protected void Restart() => game = Commands.Start(data, timeurl);

    public void Dispose()
    {
        Assert.Empty(Loop.Errors);
        Loop.Reset();
        try { Directory.Delete(data, true); } catch (IOException) { }
    }
}
