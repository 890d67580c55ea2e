/*
 * Runs the Windows Forms message loop on one MyForm until that window closes.
 */
using System;
using System.Windows.Forms;

namespace Project2
{
static class Program
	{
	[STAThread]
	static void Main()
		{
		Application.Run(new MyForm());
		}
	}
}
