/*
 * On click, passes the configured skill string to the serialized Peli's UpdateSkill.
 */
using UnityEngine;


public class skillButton : MonoBehaviour
{
    [SerializeField]
    private Peli peli;
    [SerializeField]
    private string skill;
    public int hinta;
    public UILabel hintateksti;


	void OnClick()
	{
        peli.UpdateSkill(skill);
    }
}
