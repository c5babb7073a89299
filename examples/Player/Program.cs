using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Starts the game at Splash and runs 60 frames a second. Commands come from standard input,
    /// one a line, between frames; it ends on Application.Quit or at the end of input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            BlockingCollection<string> commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) commands.Add(line);
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            Host host = new Host(true);
            while (!Application.quitRequested && !commands.IsCompleted)
            {
                string command;
                if (commands.TryTake(out command)) host.Run(command);
                else host.Frame();
            }
        }
    }
}
