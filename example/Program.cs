// The start: a console host that plays Unity's part and reads the player's commands, one a line.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        using Host host = new Host(args.Length > 0 ? args[0] : "example/routes", Console.WriteLine);
        host.Wait(0.5f);
        host.Run(Console.In);
    }
}
