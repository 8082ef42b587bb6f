/*
 * Runs the game's menus. It shows, hides and fades NGUI panels with DOTween alpha tweens, and it
 * reacts to static button and game events that it subscribes to in OnEnable and removes in
 * OnDisable. Picking a hole or a round fills the player menu and the intro panel from peli.radat,
 * and stores the chosen course, hole and par for the play that follows. Buying a disc goes from
 * the shop panel to a disc info view loaded from Resources, then back to the player menu with the
 * disc carousel scrolled to the new disc. Most handlers read peli, so Awake must have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PigeonCoopToolkit.AllTheTags;
using UnityStandardAssets.ImageEffects;
using System.Collections.ObjectModel;

 
public partial class Valikot : MonoBehaviour {
	
	
	
	/// <summary>
	/// Found in Awake on this GameObject or one of its parents. The course list, game state and
	/// tutorial flag are read and written through it.
	/// </summary>
	private Peli 							peli;
	
	[SerializeField()] private AudioListener 		menuAudio;
	[SerializeField()] private AudioListener 		peliAudio;
	[SerializeField()] private Transform 			pelaaja;
	[SerializeField()] private Transform 			pelaajakamera;
	[SerializeField()] private Kiekot 				kiekot;
	[SerializeField()] private ThrowControl 		thrower;
	
	[SerializeField()] private UIPanel				uiroot;
	[SerializeField()] private UIPanel				valikko;
	[SerializeField()] private UIPanel				ratavalinta;
	public  UIPanel									pelaajavalikko;
	[SerializeField()] private UIPanel				kiekotvalikko;
	[SerializeField()] private UIGrid				kiekotvalikkoUigrid;
	[SerializeField()] private SpringPanel			kiekotvalikkoSpringpanel;
	
	[SerializeField()] private UIPanel				kiekkokauppavalikko;
	[SerializeField()] private UIPanel				kiekontiedotvalikko;
	
	[SerializeField()] private UIPanel				ylavalikko;
	[SerializeField()] private UIPanel				latausruutu;
	[SerializeField()] private UIPanel				valikkoonruutu;
	[SerializeField()] public  UIProgressBar		latauspalkki;
	
	[SerializeField()] private UIPanel				introvalikko;
	[SerializeField()] private UILabel				introvalikkoRata;
	[SerializeField()] private UILabel				introvalikkoVayla;
	[SerializeField()] private GameObject 			introvalikkoTulos;
	[SerializeField()] private UILabel				introvalikkoTulosNimi;
	[SerializeField()] private UILabel				introvalikkoScore;
	
	[SerializeField()] private UIPanel				pelivalikko;
	[SerializeField()] private UIPanel				katisyysvalikko;
	[SerializeField()] private UIWidget				katisyysvalikkotausta;
	[SerializeField()] private UIWidget				katisyysvalikkoOhjeikkuna;
	[SerializeField()] private UIWidget				katisyysvalikkoJatkoohjeikkuna;
	[SerializeField()] private UIWidget				katisyysvalikkoJatkoohjeNuoli;
	[SerializeField()] private Transform			katisyysvalikkoJatkoohjeNuoliTransform;
	[SerializeField()] private UIPanel				tutorialvalikko;
	[SerializeField()] private UIWidget				tutorialAloitusohjeIkkuna;
	[SerializeField()] private UIWidget				tutorialAloitusohjeJatkoikkuna;
	[SerializeField()] private UIWidget				tutorialOhjeIkkuna;
	[SerializeField()] private UIWidget				tutorialKasi;
	[SerializeField()] private UIWidget				tutorialKosketus;
	[SerializeField()] private UIWidget				tutorialHowToAimTeksti;
	[SerializeField()] private UIWidget				tutorialHowToThrowTeksti;
	[SerializeField()] private UIWidget				tutorialIcon;
	[SerializeField()] private Transform			tutorialIconTransform;
	
	
	[SerializeField()] private UIPanel				optionspopup;
	[SerializeField()] private UIPanel				howtoplaypopup;
	[SerializeField()] private UIPanel				ilmoitukset;
	[SerializeField()] private UIPanel				tulosvalikko;
	[SerializeField()] private UILabel				tulosteksti;
	[SerializeField()] private UISprite				tulostausta;
	[SerializeField()] private UISprite				tulostahdet;
	[SerializeField()] private UIWidget				tuloskolikot;
	[SerializeField()] private UILabel				tuloskolikkomaara;
	[SerializeField()] private UIWidget				tulostaptoskip;
	
	[SerializeField()] private UIPanel				tuloksettaulukko;
	[SerializeField()] private UILabel				tuloksettaulukkoRata;
	[SerializeField()] private UIWidget				tuloksetBackToMenuNappi;
	[SerializeField()] private UILabel				tuloksetkolikkomaara;
	
	[SerializeField()] private UIPanel				leaderboardvalikko;
	[SerializeField()] private UIPanel				leaderboardGameservicesPopup;
	
	[SerializeField()] private GameObject			ruutuCollider;
	
	
	public  UIProgressBar							powerPalkki;
	public UIProgressBar 							techniquePalkki;
	public UIProgressBar 							puttingPalkki;
	
	
	private List<GameObject>						kamerat;
	public GameObject								kierrosvalmisKamera;
	
	
	public UICenterOnChild							kiekkoValintaUiCenterOnChild;
	public GameObject								kiekkoTausta;
	
	public startButton								startHoleNappi;
	[SerializeField()] private UIWidget				startHoleNappiUiwidget;
	
	public startRoundButton							startRoundNappi;
	[SerializeField()] private UIWidget				startRoundNappiUiwidget;
	
	public UIWidget									usediscNappi;
	public UIToggle 								myAttributesToggle;
	public UIToggle 								myDiscsToggle;
	
	
	
	public Transform								kiekontiedotKiekkoTransform;
	[SerializeField()] private Transform			tuuliNuoli;
	[SerializeField()] private GameObject			holeTiedot;
	[SerializeField()] private GameObject			roundTiedot;
	private UILabel									kiekonPaino;
	private UISprite								kiekonVari;
	
	[SerializeField()] private GameObject			buyDiscEffect;
	[SerializeField()] private GameObject			star1Effect;
	[SerializeField()] private GameObject			star2Effect;
	[SerializeField()] private GameObject			star3Effect;
	[SerializeField()] private UILabel				pelaajavalikkoHoleRata;
	[SerializeField()] private UILabel				pelaajavalikkoHole;
	[SerializeField()] private UISprite				pelaajavalikkoTahdet;
	[SerializeField()] private UILabel				pelaajavalikkoRoundRata;
	[SerializeField()] private UILabel				pelaajavalikkoRoundHoles;
	[SerializeField()] private UILabel				pelaajavalikkoRoundRecord;
	[SerializeField()] private buyDiscButton		ostaKiekkoNappi;
	/// <summary>
	/// Hold the course and hole last chosen by PlayHoleButton or PlayRoundButton. A round always
	/// starts with holeNumberTemp at 0.
	/// </summary>
	private int 									courseNumberTemp;
	private int										holeNumberTemp;
	private int										tahdetTemp;
	/// <summary>
	/// The star count the selected hole had before this play. kolikoita is reset to 0 on every hole
	/// or round selection.
	/// </summary>
	private int										aiemmatTahdet;
	private int										kolikoita;
	
	private UIWidget								lukkoTemp;
	private UISprite								lukkokuvaTemp;
	private UIWidget								nappiTemp;
	
	
	/// <summary>
	/// The course's best round score minus its par. PlayRoundButton uses it to build the signed
	/// record label.
	/// </summary>
	private int 									roundresultTemp;
	
	
	
	
	/// <summary>
	/// These events are static, so a subscriber is shared by every Valikot instance rather than
	/// tied to one component.
	/// </summary>
	public static event Restart						OnRestart;
	public static event ResetHole 					OnResetHole;
	public static event NewRoundHole 				OnNewRoundHole;
	public static event UpdateStars 				OnUpdateStars;
	public static event SaveStars 					OnSaveStars;
	public static event UpdateKolikot 				OnUpdateKolikot;
	/// <summary>
	/// Cleared to null in Start.
	/// </summary>
	public				 IEnumerator 				holecomplete;
	
	[SerializeField()] private PlaylistController	musiikki;
		
	
	
	/// <summary>
	/// Releasing the V key sets the game state to Alkuvalikko and calls valikkoon, returning to the
	/// start menu.
	/// </summary>
	void Update () {
		if (Input.GetKeyUp(KeyCode.V)){
			peli.state = Peli.State.Alkuvalikko;
			valikkoon();
		}
	}
	
	/// <summary>
	/// Each subscription here has a matching removal in OnDisable, so a disabled component is not
	/// left on a static event. Several handlers are IEnumerator methods. Their bodies run only if
	/// whoever raises the event iterates the returned enumerator, for example with StartCoroutine.
	/// </summary>
	void OnEnable () {
		playHoleButton.OnPlayHoleButton += PlayHoleButton;
		playRoundButton.OnPlayRoundButton += PlayRoundButton;
		
		howToAimButton.OnHowToAimButtonClick += HowToAimButton;
		howToThrowButton.OnHowToThrowButtonClick += HowToThrowButton;
		
		discShopButton.OnOpenDiscShopButtonDown += OpenDiscShopButtonDown;
		discShopButton.OnOpenDiscShopButtonUp += OpenDiscShopButtonUp;
		discShopButton.OnOpenDiscShopButtonClick += OpenDiscShopButtonClick;
		
		Kiekot.OnDiscBought += DiscBought;
		
		restartButton.OnRestart += RestartButton;
		backToMenuButton.OnBackToMenu += BackToMenu;
		
		ThrowControl.OnHoleComplete += OnHoleComplete;
		
		openMyDiscsButton.OnOpenMyDiscsButton += OpenMyDiscsButton;
		
		backFromLeaderboardNappi.OnBackFromLeaderboard += BackFromLeaderboard;
		tutorialSelectHandButton.OnTutorialSelectHandButtonClick += TutorialSelectHandButtonClick;
		closeHandTutorialButton.OnCloseHandTutorialButtonClick += CloseHandTutorialButtonClick;
	}
 
    void OnDisable () {
		 playHoleButton.OnPlayHoleButton -= PlayHoleButton;
		 playRoundButton.OnPlayRoundButton -= PlayRoundButton;
		 
		howToAimButton.OnHowToAimButtonClick -= HowToAimButton;
		howToThrowButton.OnHowToThrowButtonClick -= HowToThrowButton;
		
		 discShopButton.OnOpenDiscShopButtonDown -= OpenDiscShopButtonDown;
		 discShopButton.OnOpenDiscShopButtonUp -= OpenDiscShopButtonUp;
		 discShopButton.OnOpenDiscShopButtonClick -= OpenDiscShopButtonClick;
		
		Kiekot.OnDiscBought -= DiscBought;
		
		restartButton.OnRestart -= RestartButton;
		backToMenuButton.OnBackToMenu -= BackToMenu;
		
		ThrowControl.OnHoleComplete -= OnHoleComplete;
		
		openMyDiscsButton.OnOpenMyDiscsButton -= OpenMyDiscsButton;
		
		backFromLeaderboardNappi.OnBackFromLeaderboard -= BackFromLeaderboard;
		tutorialSelectHandButton.OnTutorialSelectHandButtonClick -= TutorialSelectHandButtonClick;
		closeHandTutorialButton.OnCloseHandTutorialButtonClick -= CloseHandTutorialButtonClick;
	
	}
	
	void Awake () {
		// The arguments turn off tween recycling, turn on safe mode and log only errors. It runs
		// in Awake, before any tween created in Start or in a handler.
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
		peli = GetComponentInParent<Peli>();
	}
	
	
	void Start () {
		SA_Singleton<ImmersiveMode>.Instance.EnableImmersiveMode();
		// The layout fix and the spring panel start both run as coroutines, so they take effect
		// after a delay rather than in this frame.
		StartCoroutine(TulostaustaStart());
		holecomplete = null;
		StartCoroutine(StartKiekot());
		
	}
	
	/// <summary>
	/// After 0.1 s, sizes the results background and the tap-to-skip widget to the screen aspect at
	/// a height of 720 units. With integer math, 1920x1080 gives 720*1920/1080 = 1280. The results
	/// panel is then placed 50 units past that width, to the right of the view.
	/// </summary>
	IEnumerator TulostaustaStart () {
		yield return new WaitForSeconds(0.1f);
		tulostausta.width = 720 * Screen.width / Screen.height;
		tulostaptoskip.width = 720 * Screen.width / Screen.height;
		tulosvalikko.transform.localPosition = new Vector3(tulostausta.width + 50, 0,0);
	}
	
	/// <summary>
	/// Waits until the end of the first frame before enabling the spring panel, so it only begins
	/// moving the disc carousel after that frame.
	/// </summary>
	IEnumerator StartKiekot () {
		yield return new WaitForEndOfFrame();
		kiekotvalikkoSpringpanel.enabled = true;
	}
	
	
	/// <summary>
	/// The mapping is crossed: "left" assigns Handedness.Right and "right" assigns Handedness.Left,
	/// each followed by HandednessButtonClick. Any other string leaves handedness unchanged, but
	/// the panels still advance.
	/// </summary>
	IEnumerator TutorialSelectHandButtonClick (string hand) {
		if(hand == "left") {
			thrower.handedness = ThrowControl.Handedness.Right;
			thrower.HandednessButtonClick();
		} else if (hand == "right") {
			thrower.handedness = ThrowControl.Handedness.Left;
			thrower.HandednessButtonClick();
		}
		// Swaps the instruction window for the follow-up window and arrow over 0.1 s.
		// ruutuCollider stays active until the end, about 0.75 s in total.
		DG.Tweening.DOTween.To(()=> katisyysvalikkoOhjeikkuna.alpha, x=> katisyysvalikkoOhjeikkuna.alpha = x, 0, 0.1F).SetEase(Ease.OutCubic);
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeikkuna.alpha, x=> katisyysvalikkoJatkoohjeikkuna.alpha = x, 1, 0.1F).SetEase(Ease.OutCubic);
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeNuoli.alpha, x=> katisyysvalikkoJatkoohjeNuoli.alpha = x, 1, 0.1F).SetEase(Ease.OutCubic);
		NGUITools.SetActive(ruutuCollider, true);
		
		yield return new WaitForSeconds(0.25F);
		// These tweens target alpha 1 again over 0.5 s, so widgets that already reached 1 do not
		// change.
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeikkuna.alpha, x=> katisyysvalikkoJatkoohjeikkuna.alpha = x, 1, 0.5F).SetEase(Ease.OutCubic);
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeNuoli.alpha, x=> katisyysvalikkoJatkoohjeNuoli.alpha = x, 1, 0.5F).SetEase(Ease.OutCubic);
		yield return new WaitForSeconds(0.5F);
		NGUITools.SetActive(ruutuCollider, false);
	}
	
	
	/// <summary>
	/// Fades the follow-up window and the background. The arrow grows to 1.5x, then shrinks back
	/// while it flies to katisyysvalikkoJatkoohjeNuoliTransform and fades, for about 1.5 s in all.
	/// Only after that is "handtutorialdone" saved with ES2 and mirrored in peli.handTutorialDone,
	/// and the arrow and panel deactivated.
	/// </summary>
	IEnumerator CloseHandTutorialButtonClick () {
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeikkuna.alpha, x=> katisyysvalikkoJatkoohjeikkuna.alpha = x, 0, 0.5F).SetEase(Ease.OutCubic);
		DG.Tweening.DOTween.To(()=> katisyysvalikkotausta.alpha, x=> katisyysvalikkotausta.alpha = x, 0, 0.5F).SetEase(Ease.OutCubic);
		katisyysvalikkoJatkoohjeNuoli.cachedTransform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f).SetEase(Ease.OutCubic);
		yield return new WaitForSeconds(0.5f);
		katisyysvalikkoJatkoohjeNuoli.cachedTransform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutCubic);
		katisyysvalikkoJatkoohjeNuoli.cachedTransform.DOMove(katisyysvalikkoJatkoohjeNuoliTransform.position, 1f).SetEase(Ease.InOutCirc);
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeNuoli.alpha, x=> katisyysvalikkoJatkoohjeNuoli.alpha = x, 0, 1).SetEase(Ease.OutCubic);
		yield return new WaitForSeconds(1f);
		ES2.Save(true, "handtutorialdone");
		peli.handTutorialDone = true;
		NGUITools.SetActive(katisyysvalikkoJatkoohjeNuoli.gameObject, false);
		NGUITools.SetActive(katisyysvalikko.gameObject, false);
	}
	
	/// <summary>
	/// NGUI does not recheck static widgets for movement. Clearing the flag while the shop button
	/// is held lets the disc panel's widgets update, and OpenDiscShopButtonUp sets it back 0.1 s
	/// after release.
	/// </summary>
	void OpenDiscShopButtonDown () {
		kiekotvalikko.widgetsAreStatic = false;
	}
	
	IEnumerator OpenDiscShopButtonUp () {
		yield return new WaitForSeconds(0.1F);
		kiekotvalikko.widgetsAreStatic = true;
	}
	
	/// <summary>
	/// The shop panel is activated before its fade-in starts. The player menu is deactivated only
	/// in OnComplete, after its 0.25 s fade-out has finished.
	/// </summary>
	void OpenDiscShopButtonClick () {
		NGUITools.SetActive(kiekkokauppavalikko.gameObject, true);
		DG.Tweening.DOTween.To(()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 0, 0.25F).SetEase(Ease.OutCubic).OnComplete(() => NGUITools.SetActive(pelaajavalikko.gameObject, false));
		DG.Tweening.DOTween.To(()=> kiekkokauppavalikko.alpha, x=> kiekkokauppavalikko.alpha = x, 1F, 0.25f).SetEase(Ease.OutCubic);
	}
	
	/// <summary>
	/// Destroys the previously shown disc model, then instantiates the prefab
	/// "Prefabs/kiekot/_tiedot/" + nimi. The prefab must carry kiekonArvot, whose hinta becomes the
	/// buy button's price and its label text.
	/// </summary>
	public void OnOpenDiscInfoButtonClick (string nimi) {
		foreach (Transform child in kiekontiedotKiekkoTransform) {
			Destroy(child.gameObject);
		}
		GameObject kiekko = (GameObject) Resources.Load ("Prefabs/kiekot/_tiedot/" + nimi);
		GameObject prefInstance = (GameObject) Instantiate(kiekko);
		prefInstance.name = nimi;
		// Assigning transform.parent keeps the world transform, so localScale is reset to 1 to
		// show the model at its own size under the info anchor.
		prefInstance.transform.parent = kiekontiedotKiekkoTransform;
		prefInstance.transform.localScale = new Vector3(1f,1f,1f);
		ostaKiekkoNappi.hinta = prefInstance.GetComponent<kiekonArvot>().hinta;
		ostaKiekkoNappi.hintateksti.text = prefInstance.GetComponent<kiekonArvot>().hinta.ToString();
		NGUITools.SetActive(kiekontiedotvalikko.gameObject, true);
		DG.Tweening.DOTween.To(()=> kiekontiedotvalikko.alpha, x=> kiekontiedotvalikko.alpha = x, 1, 0.25f).SetEase(Ease.OutCubic);
		
		// Each loop overwrites the field on every match, so with several tagged objects the last
		// one found wins. With none, the field keeps its earlier value.
		ReadOnlyCollection<GameObject> gs = Tags.FindGameObjectsWithTag("paino");
		foreach (GameObject g in gs) {
			kiekonPaino = g.gameObject.GetComponent<UILabel>();
		}
		
		gs = Tags.FindGameObjectsWithTag("vari");
		foreach (GameObject g in gs) {
			kiekonVari = g.gameObject.GetComponent<UISprite>();
		}
	}
	
	
	
	/// <summary>
	/// jarjestysnumero is 1-based. KillAll stops every running DOTween tween, including ones
	/// started by other components, before the new fades are set up.
	/// </summary>
	void DiscBought (int jarjestysnumero) {
		Debug.Log("järjestysnumero:" + jarjestysnumero);
		DG.Tweening.DOTween.KillAll();
		DG.Tweening.DOTween.To(()=> kiekontiedotvalikko.alpha, x=> kiekontiedotvalikko.alpha = x, 0, 0.25f).SetEase(Ease.OutCubic).OnComplete(() => NGUITools.SetActive(kiekontiedotvalikko.gameObject, false));
		DG.Tweening.DOTween.To(()=> kiekkokauppavalikko.alpha, x=> kiekkokauppavalikko.alpha = x, 0, 0.25f).SetEase(Ease.OutCubic).OnComplete(() => NGUITools.SetActive(kiekkokauppavalikko.gameObject, false));
		// Switches the player menu to its discs tab so the carousel holding the purchase is the
		// one visible.
		myAttributesToggle.Set(false);
		myDiscsToggle.Set(true);
		NGUITools.SetActive(pelaajavalikko.gameObject, true);
		// Scrolls the carousel in 250-unit slots. Disc 1 targets x 250 - 250*1 = 0, and disc 3
		// targets 250 - 750 = -500.
		kiekotvalikkoSpringpanel.target.x = 250 - 250 * jarjestysnumero;
		kiekotvalikkoSpringpanel.enabled = true;
		
		
		DG.Tweening.DOTween.To(()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 1, 0.25f).SetEase(Ease.OutCubic);
		// The grid child index is jarjestysnumero - 1. The new disc is hidden, then fades in after
		// a 1.5 s delay, the same delay given to the "kiekkoOstettu" sound's variation.
		UIWidget ostettuKiekko = kiekotvalikkoUigrid.GetChild(jarjestysnumero-1).GetComponent<UIWidget>();
		ostettuKiekko.alpha = 0;
		
		DG.Tweening.DOTween.To(()=> ostettuKiekko.alpha, x=> ostettuKiekko.alpha = x, 1, 0.25f).SetEase(Ease.OutCubic).SetDelay(1.5F);
		
		buyDiscEffect.SetActive(true);
	
		MasterAudio.PlaySound("kiekkoOstettu", 1f, null, 1.5F, "kiekkoOstettu02");
	}
	
	
	/// <summary>
	/// The rata argument is not used; this only calls valikkoon.
	/// </summary>
	void OpenCourseMenu (int rata) {
		valikkoon();
		
	}
	
	/// <summary>
	/// courseNumber and holeNumber are zero-based indexes into peli.radat and its levelit, so the
	/// labels add 1. The star sprite name is "tahdet_" plus the stored count. The hole's scene goes
	/// to the start-hole button, and its par goes to the thrower.
	/// </summary>
	void PlayHoleButton (int courseNumber, int holeNumber) {
		NGUITools.SetActive(roundTiedot, false);
		NGUITools.SetActive(holeTiedot, true);
		
		pelaajavalikkoHoleRata.text = peli.radat[courseNumber].nimi;
		pelaajavalikkoHole.text = "Hole " + (holeNumber+1);
		pelaajavalikkoTahdet.spriteName = "tahdet_" + peli.radat[courseNumber].levelit[holeNumber].tahdet;
		
		NGUITools.SetActive(startRoundNappiUiwidget.cachedGameObject, false);
		NGUITools.SetActive(startHoleNappiUiwidget.cachedGameObject, true);
		startHoleNappi.rata = peli.radat[courseNumber].levelit[holeNumber].scene;
		myDiscsToggle.Set(false);
		myAttributesToggle.Set(true);
		
		
		thrower.par = peli.radat[courseNumber].levelit[holeNumber].par;
		courseNumberTemp = courseNumber;
		holeNumberTemp = holeNumber;
		
		aiemmatTahdet = peli.radat[courseNumber].levelit[holeNumber].tahdet;
		kolikoita = 0;
		
		introvalikkoRata.text = "\n"+ peli.radat[courseNumber].nimi;
		introvalikkoVayla.text = "Hole " + (holeNumber+1) + "\nPar " + peli.radat[courseNumber].levelit[holeNumber].par;
		// A single hole has no running total, so the intro score object is hidden. PlayRoundButton
		// shows it.
		NGUITools.SetActive(introvalikkoTulos, false);
		
		
		
		
	}
	
	/// <summary>
	/// Fills the round view and arms the start-round button with the course index. The thrower's
	/// par and the stored stars come from the first hole, index 0.
	/// </summary>
	void PlayRoundButton (int courseNumber) {
		NGUITools.SetActive(holeTiedot, false);
		NGUITools.SetActive(roundTiedot, true);
		
		pelaajavalikkoRoundRata.text = peli.radat[courseNumber].nimi;
		pelaajavalikkoRoundHoles.text = peli.radat[courseNumber].vaylat + " Holes";
		roundresultTemp = peli.radat[courseNumber].kierrostulokset[0]-peli.radat[courseNumber].par;
		
		// A best score of 100 is treated as no record yet and shows an empty label. Otherwise the
		// label is signed: best 52 on par 54 gives -2 and shows "-2", best 57 gives "+3", and best
		// equal to par shows "0".
		if (peli.radat[courseNumber].kierrostulokset[0] == 100) {
			pelaajavalikkoRoundRecord.text = string.Empty; 
		}
		else if (roundresultTemp < 0) {
			pelaajavalikkoRoundRecord.text = "-" + Mathf.Abs(roundresultTemp);
		}
		else if (roundresultTemp > 0) {
			pelaajavalikkoRoundRecord.text = "+" + roundresultTemp;
		}
		else {
			pelaajavalikkoRoundRecord.text = "" + roundresultTemp;
		}
		
		NGUITools.SetActive(startHoleNappiUiwidget.cachedGameObject, false);
		NGUITools.SetActive(startRoundNappiUiwidget.cachedGameObject, true);
		startRoundNappi.ratanumero = courseNumber;
		myDiscsToggle.Set(false);
		myAttributesToggle.Set(true);
		
		thrower.par = peli.radat[courseNumber].levelit[0].par;
		courseNumberTemp = courseNumber;
		holeNumberTemp = 0;
		aiemmatTahdet = peli.radat[courseNumber].levelit[0].tahdet;
		kolikoita = 0;
		
		introvalikkoRata.text = peli.radat[courseNumber].vaylat + " Holes" + "\n"+ peli.radat[courseNumber].nimi;
		introvalikkoVayla.text = "Hole 1" + "\nPar " + peli.radat[courseNumber].levelit[0].par;
		NGUITools.SetActive(introvalikkoTulos, true);
		introvalikkoScore.text = "0";
		
		// The [sup] in the text is NGUI markup, so the hole count line under the course name
		// renders as superscript.
		tuloksettaulukkoRata.text = peli.radat[courseNumber].nimi + "\n [sup]" + peli.radat[courseNumber].vaylat + " Holes - Results";
	}
	
	
	/// <summary>
	/// Hides both the hole and the round info groups, so the player menu opens showing only its
	/// disc content, fading in over 0.25 s.
	/// </summary>
	void OpenMyDiscsButton () {
		NGUITools.SetActive(roundTiedot, false);
		NGUITools.SetActive(holeTiedot, false);
		NGUITools.SetActive(pelaajavalikko.gameObject, true);
		DG.Tweening.DOTween.To(()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 1F, 0.25f).SetEase(Ease.OutCubic);
	}
	
}
