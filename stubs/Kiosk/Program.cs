// Stand-in for the Android kiosk tablet: starts the app and runs it on the console, reading the visitor's taps
// and typing from standard input (tap N, type N TEXT, pick N VALUE, outside, quit).
using System;
using System.Threading;

namespace Kiosk
{
    static class Program
    {
        static void Main()
        {
            using var kiosk = Kiosk.Start(Console.Out);
            bool quit = false;
            SynchronizationContext ui = SynchronizationContext.Current;
            new Thread(() =>
            {
                string line;
                var done = new AutoResetEvent(false);
                while ((line = Console.ReadLine()) != null)
                {
                    string command = line;
                    // One command at a time, each on the screen that the one before it left.
                    ui.Post(_ => { quit |= !kiosk.Execute(command); done.Set(); }, null);
                    done.WaitOne();
                }
                ui.Post(_ => quit = true, null);
            }) { IsBackground = true }.Start();
            kiosk.RunUntil(() => quit, Timeout.InfiniteTimeSpan);
        }
    }
}
