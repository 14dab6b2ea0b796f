// Stand-in for the Flurry analytics SDK (FlurrySDK): the session builder; there is no session to start.
namespace FlurrySDK
{
	public class Flurry
	{
		public enum LogLevel { VERBOSE = 2, DEBUG = 3, INFO = 4, WARN = 5, ERROR = 6, ASSERT = 7 }

		public class Builder
		{
			public Builder WithCrashReporting(bool crashReporting)
			{
				return this;
			}

			public Builder WithLogEnabled(bool enableLog)
			{
				return this;
			}

			public Builder WithLogLevel(LogLevel logLevel)
			{
				return this;
			}

			public void Build(string apiKey)
			{
			}
		}
	}
}
