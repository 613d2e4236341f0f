using System;
using System.Windows.Forms;

namespace Uninstall
{
	static class Program
	{
		static void Main()
		{
			try
			{
				Application.Run(new Form1());
			}
			catch (ObjectDisposedException)
			{
				// Under Mono, Form1 closing itself in its Load handler is disposed before
				// Application.Run has shown it; the uninstall has finished by then.
			}
		}
	}
}
