// Starts the game at scene "loading" (or the scene named) and reads one command a line.
using System;

static class Program
{
    static void Main(string[] args)
    {
        GameHost host = new GameHost(null, Console.WriteLine);
        host.Start(args.Length > 0 ? args[0] : "loading");
        string line;
        while ((line = Console.ReadLine()) != null) host.Execute(line);
    }
}
