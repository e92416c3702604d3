
/// <summary>
/// One entry of the help popup of a screen: localization keys of the question and its answer.
/// </summary>
public class BSAppDataHelpQuestion
{
	protected string __question = "";
	protected string __answer = "";

	public BSAppDataHelpQuestion(string _question, string _answer)
	{
		__question = _question;
		__answer = _answer;
	}

	public string getQuestion() { return __question; }
	public string getAnswer() { return __answer; }
}
