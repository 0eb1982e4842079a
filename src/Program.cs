/*
 * Starts the program by running frMain's message loop on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace Athletics
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frMain());
        }
    }
}
