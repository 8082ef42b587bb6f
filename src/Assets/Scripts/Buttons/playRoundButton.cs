using UnityEngine;


public class playRoundButton : MonoBehaviour
{
	public delegate void PlayRoundButton(int courseNumber);
    /// <summary>
    /// Static and shared by every instance; handlers learn the course only from the argument.
    /// </summary>
    public static event PlayRoundButton OnPlayRoundButton;
    public int courseNumber;

	void OnClick()
	{
        // event, so it can be caught by other components
        // intentionally called even if no other scripts are listening 
        if (OnPlayRoundButton != null)
        {
            OnPlayRoundButton(courseNumber);
        }
    }
}
