// Stand-in for the native share plug-in (GeneralShare): the system share sheet is not shown.
public class GeneralShare
{
	public void shareText(string subject, string body)
	{
	}
}
