/// <summary>
/// How TextBox wraps: not at all, at any character, or between words.
/// </summary>
public enum LINE_CHANGE_TYPE
{
	NONE_CHANGE_LINE,
	ONE_CHAR,
	WORD
}
