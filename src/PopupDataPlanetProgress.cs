/// <summary>
/// Data for PopupPlanetProgress: the planet whose dig progress is shown.
/// </summary>
public class PopupDataPlanetProgress : PopupDataBase
{
	public DefPlanet planetDef;

	//--CONSTRUCTION--
	public PopupDataPlanetProgress(DefPlanet planetDef, UiTransitionType transitionType)
	{
		this.prefabName = "PopupPlanetProgress";
		this.planetDef = planetDef;
		this.transitionType = transitionType;
	}
}
