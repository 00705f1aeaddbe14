/// <summary>
/// One block of the settings stats: a title and aligned multi-line names and values.
/// </summary>
public class StatsGroup
{
	public string title;
	public string statNames;
	public string statValues;
}
