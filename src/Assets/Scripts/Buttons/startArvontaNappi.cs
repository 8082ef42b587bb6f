/*
 * Only in the Palkinto state does a click switch Peli to Alkuvalikko, spin the spring panel to a
 * random prize and start newPrize with its index.
 */
using UnityEngine;
using DG.Tweening;

public class startArvontaNappi : MonoBehaviour {

    [SerializeField]
    private Peli peli;
    [SerializeField]
    private SpringPanel springpanel;

    int numero;

    private void OnClick()
    {
        if (peli.state == Peli.State.Palkinto)
        {
            peli.state = Peli.State.Alkuvalikko;
            numero = Random.Range(0, 4);
            springpanel.strength = 0.5f;
            // Random.Range excludes 4, so index 2 gives x = -11250 - 450 = -11700.
            springpanel.target.x = -11250 - (numero * 225);
            springpanel.enabled = true;

            DOTween.To(() => springpanel.strength, x => springpanel.strength = x, 2.5f, 5f).SetEase(Ease.InSine);


            StartCoroutine(peli.newPrize(numero));


        }





    }
}
