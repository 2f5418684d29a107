/*
 * Runs ValraNix3DemoForm on an STA thread until that window closes.
 */
using System;
using System.Windows.Forms;

namespace ElveVio.Sentinel_3Demo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ValraNix3DemoForm());
        }
    }
}
