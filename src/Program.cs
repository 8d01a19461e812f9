/*
 * Runs FormMain's message loop, and the program ends when that loop ends.
 */
using System;
using System.Windows.Forms;

namespace eltaNia
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new FormMain());
		}
	}
}
