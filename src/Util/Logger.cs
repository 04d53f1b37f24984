using System;

namespace Util
{
	/// <summary>
	/// Writes log lines to the console.
	/// </summary>
	public class Logger
	{
		/// <summary>
		/// One line: the source's type name, then the formatted message.
		/// </summary>
		public void WriteLine(object source, string format, params object[] args)
		{
			Console.WriteLine("{0}: {1}", source.GetType().Name, String.Format(format, args));
		}
	}
}
