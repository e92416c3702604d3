
/// <summary>
/// One entry of the help popup of a screen: localization keys of the question and its answer.
/// </summary>
public class BSAppDataHelpQuestion
{
	protected string __screen = "";
	protected string __question = "";
	protected string __answer = "";

	public BSAppDataHelpQuestion(string _screen, string _question, string _answer)
	{
		__screen = _screen;
		__question = _question;
		__answer = _answer;
	}

	public string getScreen() { return __screen; }
	public string getQuestion() { return __question; }
	public string getAnswer() { return __answer; }
}
