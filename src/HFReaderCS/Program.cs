/*
 * Entry point that runs a MainFrm form until it closes.
 */
using System;
using System.Windows.Forms;
namespace HFReaderCS
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new MainFrm());
        }

    }
}
