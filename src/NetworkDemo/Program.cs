using System;
using System.Windows.Forms;
namespace NetworkDemo
{
    /// <summary>
    /// Entry point that runs the network status window on the calling thread until it closes.
    /// </summary>
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }

    }
}
