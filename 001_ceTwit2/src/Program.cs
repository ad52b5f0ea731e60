/*
 * Runs the message loop on a new ceTwit form until it closes.
 */
using System;
using System.Windows.Forms;

namespace ceTwit2
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new ceTwit());
		}
	}
}
