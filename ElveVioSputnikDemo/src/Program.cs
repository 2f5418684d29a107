/*
 * Runs ElnoToForm on an STA thread until that window closes.
 */
using System;
using System.Windows.Forms;

namespace ElveVio.SputnikDemo
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new ElnoToForm());
		}
	}
}
