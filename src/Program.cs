/*
 * Runs the update form as the program's main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace RalbeFen
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form_Update());
        }
    }
}
