// Stand-in for the Flurry analytics SDK (FlurrySDK): the session builder; Build starts a session under the key given.
namespace FlurrySDK
{
	public class Flurry
	{
		public enum LogLevel { VERBOSE = 2, DEBUG = 3, INFO = 4, WARN = 5, ERROR = 6, ASSERT = 7 }

		/// <summary>The key of the started session, null before Build.</summary>
		public static string ApiKey { get; private set; }
		public static bool CrashReporting { get; private set; }
		public static bool LogEnabled { get; private set; }
		public static LogLevel Level { get; private set; }

		public class Builder
		{
			bool m_Crash, m_Log;
			LogLevel m_Level = LogLevel.WARN;

			public Builder WithCrashReporting(bool crashReporting)
			{
				m_Crash = crashReporting;
				return this;
			}

			public Builder WithLogEnabled(bool enableLog)
			{
				m_Log = enableLog;
				return this;
			}

			public Builder WithLogLevel(LogLevel logLevel)
			{
				m_Level = logLevel;
				return this;
			}

			public void Build(string apiKey)
			{
				ApiKey = apiKey;
				CrashReporting = m_Crash;
				LogEnabled = m_Log;
				Level = m_Level;
			}
		}
	}
}
