/*
 * Writes timestamped, level-tagged log lines to standard output through one shared instance, which
 * the static constructor creates and GetInstance returns.
 */
using System;

namespace DalmeTia.Radio.Logging
{
	public class Logger
	{
		private static Logger m_currentLogger;

		static Logger()
		{
			m_currentLogger = new Logger();
		}

		public static Logger GetInstance()
		{
			return m_currentLogger;
		}

		public void Info(string p_format, params object[] p_args)
		{
			// The prefix is joined into the format string before formatting, so placeholders in
			// p_format index into p_args; the timestamp holds only the day of month and time of
			// day.
			Console.Out.WriteLine(string.Format(DateTime.Now.ToString("dd HH:mm:ss") +
			                                    " INF " + p_format, p_args));
		}

		public void Warn(string p_format, params object[] p_args)
		{
			Console.Out.WriteLine(string.Format(DateTime.Now.ToString("dd HH:mm:ss") +
			                                    " WRN " + p_format, p_args));
		}

		public void Error(string p_format, params object[] p_args)
		{
			Console.Out.WriteLine(string.Format(DateTime.Now.ToString("dd HH:mm:ss") +
			                                    " ERR " + p_format, p_args));
		}

		public void ErrorException(string p_message, Exception p_ex)
		{
			// The message skips string.Format, so any braces in it print literally; the
			// exception's full text follows on its own line.
			Console.Out.WriteLine(DateTime.Now.ToString("dd HH:mm:ss") + " ERR " + p_message);
			Console.Out.WriteLine(p_ex.ToString());
		}

        public void Debug(string p_format, params object[] p_args)
        {
            Console.Out.WriteLine(string.Format(DateTime.Now.ToString("dd HH:mm:ss") +
                                                " INF " + p_format, p_args));
        }

    }
}
