using UnityEngine;

/// <summary>
/// Shows fatal errors to the player in an ErrorMessageBox.
/// </summary>
public class ErrorHandler : MonoBehaviour
{
	/// <summary>
	/// The box is put under the handler, so it lasts across scene changes.
	/// </summary>
	public static void ShowErrorMessageBox(string message)
	{
		ErrorMessageBox messageBox = Helpers.CreateInstance<ErrorMessageBox>("ErrorMessageBox", Singleton<ErrorHandler>.Instance.transform);
		messageBox.Initialize(message);
	}
}
