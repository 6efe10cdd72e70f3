/*
 * Starts the host at the first argument's scene, else MainMenu, then runs it on console input.
 */
using System;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new Host(Console.Out);
            host.Start(args.Length > 0 ? args[0] : "MainMenu");
            host.Run(Console.In);
        }
    }
}
