using UnityEngine;


public class useDiscButton : MonoBehaviour
{
    public delegate void UseDiscButton();
    /// <summary>
    /// Static, so one subscription receives clicks from every useDiscButton instance.
    /// </summary>
    public static event UseDiscButton OnUseDiscButtonClick;
    

    void OnClick()
    {
        // event, so it can be caught by other components
        // intentionally called even if no other scripts are listening 
        if (OnUseDiscButtonClick != null)
        {
            OnUseDiscButtonClick();
        }
    }
}
