// Stand-in for the native share plug-in (GeneralShare): the system share sheet is not shown; the last text shared is kept.
public class GeneralShare
{
	public static string LastSubject { get; private set; }
	public static string LastBody { get; private set; }

	static GeneralShare()
	{
		UnityEngine.EngineHost.Resetting += () =>
		{
			LastSubject = LastBody = null;
		};
	}

	public void shareText(string subject, string body)
	{
		LastSubject = subject;
		LastBody = body;
	}
}
