/// <summary>
/// Common type of the data handed to popups, dialogs and callouts; each view casts it to its own
/// data class.
/// </summary>
public interface IGuiData
{
}
