using UnityEngine;


public class playHoleButton : MonoBehaviour
{
	public delegate void PlayHoleButton(int courseNumber, int holeNumber);
    /// <summary>
    /// Static, so one subscription hears every hole button and stays referenced until removed.
    /// </summary>
    public static event PlayHoleButton OnPlayHoleButton;
    public int courseNumber;
    public int holeNumber;

	/// <summary>
	/// Received as an NGUI message by name, not as an override.
	/// </summary>
	void OnClick()
	{
        
        // event, so it can be caught by other components
        // intentionally called even if no other scripts are listening 
        if (OnPlayHoleButton != null)
        {
            OnPlayHoleButton(courseNumber, holeNumber);
        }
    }
}
