/*
 * Entry point: runs App on an STA thread until Run returns.
 */
using System;

namespace WIManager.Application
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}
