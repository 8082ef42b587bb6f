/*
 * Acts as the central controller for a disc golf game. On Start it loads or seeds every persisted
 * setting, skill, coin and star count, and all round and hole data through ES2, then builds the
 * menu state from them. Button and menu events drive coroutines that load a course or hole scene,
 * place the player at the tagged start point, and run the camera intro before the hole starts. The
 * state field gates those coroutines so each one acts only from the expected state. Finished holes
 * feed the scorecard, and finished rounds update the five best results per course, the rating and
 * an optional leaderboard post.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps the menu, course, score and shop data in serialized lists (radat, kierrosTulosTaulukko,
/// palkinnot) that are indexed by course, hole and row numbers taken from the saved strings.
/// </summary>
public class Peli : MonoBehaviour {
    public delegate void SaveRound(string rataNimi, float kierroskeskiarvo);
    /// <summary>
    /// Raised from SaveRoundResults only when the game service reports a connection, with the
    /// course's leaderboard name and its five-slot average.
    /// </summary>
    public static event SaveRound OnSaveRound;

    public bool mirror;
    public bool range;
    [SerializeField] private ThrowControl thrower;
    [SerializeField] private Valikot valikot;
    public float rating;
    [SerializeField] private UILabel ratingUilabel;
    /// <summary>
    /// Skill points. They are stored encrypted, seeded to 25 and capped at 100 by UpdateSkill; the
    /// buy buttons' prices depend on them.
    /// </summary>
    private int power;
    private int technique;
    private int putting;
    [SerializeField] private skillButton powerNappi;
    [SerializeField] private skillButton techniqueNappi;
    [SerializeField] private skillButton puttingNappi;
    [HideInInspector] public State state;
    [HideInInspector] public string playerHand;
    [HideInInspector] public bool handTutorialDone;
    [HideInInspector] public bool tutorialDone;
    [SerializeField] private UIToggleMetricSystem metricSystemUitoggle;
    [SerializeField] private UIToggleMusic musicUitoggle;
    [SerializeField] private UIToggleSoundEffects soundeffectsUitoggle;
    public bool metricSystem;
    public bool music;
    public bool soundeffects;
    /// <summary>
    /// Set by NewRound and by Restart in round state; it picks the course whose scorecard, results
    /// and leaderboard are used.
    /// </summary>
    [HideInInspector] public int rataNumero;
    /// <summary>
    /// One-based hole counter within a round, reset to 1 by ResetRoundScore; levelit is read at
    /// vaylaNumero - 1 and scorecard rows at vaylaNumero.
    /// </summary>
    [HideInInspector] public int vaylaNumero;
    [HideInInspector] public int par;
    /// <summary>
    /// Running stroke total for the round; kokonaisTulosPar below is the running difference from
    /// par.
    /// </summary>
    [HideInInspector] public int kokonaisTulos;
    [HideInInspector] public int kokonaisTulosPar;
    public List<rataArray> radat;
    /// <summary>
    /// Per-course average used as scratch inside UpdateRating; kierroskeskiarvo below is the
    /// separate average for the current course that is sent to the leaderboard.
    /// </summary>
    private float kierrostuloskeskiarvo;
    public int tahdet;
    public UILabel tahdetLabel;
    private int kolikot;
    public UILabel kolikotLabel;
    private Kiekot kiekot;

    public GameObject pelaaja;
    private ThrowControl throwcontrol;
    private Transform aloituspaikka;
    /// <summary>
    /// Scorecard rows: row 0 holds the course par and the running total, rows 1 to vaylat hold one
    /// hole each.
    /// </summary>
    public List<kierrosTulosTaulukkoArray> kierrosTulosTaulukko = new List<kierrosTulosTaulukkoArray>();

    private Transform intro;
    private CameraPathAnimator introCameraPathAnimator;

    /// <summary>
    /// String form of round results, "course,slot,score", as saved under the key "kierrokset".
    /// </summary>
    public List<string> kierrostuloksetTemp = new List<string>();
    /// <summary>
    /// String form of hole data, "course,hole,stars,open", as saved under the key "vaylat".
    /// </summary>
    private List<string> radatTemp = new List<string>();
    private List<string[]> radatArray = new List<string[]>();
    private List<int> tulokset = new List<int>();

    /// <summary>
    /// Course and slot counters shared with SaveRoundResults while it rebuilds the result strings.
    /// </summary>
    private int i;
    private int j;
    private float kierroskeskiarvo;

    /// <summary>
    /// Price of the disc being bought. BuyDiscButtonClick sets it and DiscBought later subtracts it
    /// from the coins.
    /// </summary>
    private int kiekonHinta = 100;
    [SerializeField] private List<palkintoArray> palkinnot;

    /// <summary>
    /// Subscribes to static events from buttons, the disc shop and the menus; OnDisable removes the
    /// same handlers so a disabled object gets no callbacks.
    /// </summary>
    private void OnEnable() {
        buyDiscButton.OnBuyDiscButtonClick += BuyDiscButtonClick;
        Kiekot.OnDiscBought += DiscBought;
        startButton.OnOpenHole += OpenHole;
        startRoundButton.OnNewRound += NewRound;
        Valikot.OnRestart += Restart;
        Valikot.OnNewRoundHole += NewRoundHole;
        Valikot.OnUpdateStars += UpdateStars;
        Valikot.OnSaveStars += SaveStars;
        Valikot.OnUpdateKolikot += UpdateKolikot;
        handednessButton.OnHandednessButtonClick += HandednessButtonClick;
    }
    private void OnDisable() {
        buyDiscButton.OnBuyDiscButtonClick -= BuyDiscButtonClick;
        Kiekot.OnDiscBought -= DiscBought;
        startButton.OnOpenHole -= OpenHole;
        startRoundButton.OnNewRound -= NewRound;
        Valikot.OnRestart -= Restart;
        Valikot.OnNewRoundHole -= NewRoundHole;
        Valikot.OnUpdateStars -= UpdateStars;
        Valikot.OnSaveStars -= SaveStars;
        Valikot.OnUpdateKolikot -= UpdateKolikot;
        handednessButton.OnHandednessButtonClick -= HandednessButtonClick;
    }
    private void Start() {
        // On first launch no unit setting exists, so the device locale picks it asynchronously in
        // HandleLocaleInfoLoaded; otherwise the saved choice is applied to the toggle right away.
        if (!ES2.Exists("metricsystem"))
        {
            UM_Location.OnLocaleLoaded += HandleLocaleInfoLoaded;
            SA_Singleton<UM_Location>.Instance.GetLocale ();
        }
        else
        {
            metricSystem = ES2.Load<bool>("metricsystem");
            metricSystemUitoggle.Set(metricSystem);
        }
        state = State.Valikko;
        throwcontrol = pelaaja.GetComponentInChildren<ThrowControl>();
        // Each skill follows the same pattern: seed 25 into the encrypted entry if missing, load
        // it, then price its buy button.
        if (!ES2.Exists("power")) {
            ES2.Save(25, "power?encrypt=true&password=power");
        }
        power = ES2.Load<int>("power?encrypt=true&password=power");
        UpdateSkillButton("power");
        if (!ES2.Exists("technique")) {
            ES2.Save(25, "technique?encrypt=true&password=technique");
        } 
        technique = ES2.Load<int>("technique?encrypt=true&password=technique");
        UpdateSkillButton("technique");
        if (!ES2.Exists("putting")) {
            ES2.Save(25, "putting?encrypt=true&password=putting");
        } 
        putting = ES2.Load<int>("putting?encrypt=true&password=putting");
        UpdateSkillButton("putting");
        // Power maps to throw strength as 15 + 0.2 per point, so the seeded 25 gives 20 and the
        // cap of 100 gives 35; the menu bars show points as a 0 to 1 fraction.
        thrower.playerPower = 15 + (power * 0.2f);
        thrower.playerTechnique = technique;
        thrower.playerPutting = putting;
        valikot.powerPalkki.value = power * 0.01f;
        valikot.techniquePalkki.value = technique * 0.01f;
        valikot.puttingPalkki.value = putting * 0.01f;
        if (!ES2.Exists("music")) {
            ES2.Save(true, "music");
        } 
        music = ES2.Load<bool>("music");
        musicUitoggle.Set(music);
        // A stored "off" mutes the playlist volume at startup; MusicChange and SoundEffectsChange
        // handle later changes.
        if (!music) {
            MasterAudio.PlaylistMasterVolume = 0;
        }
        if (!ES2.Exists("soundeffects")) {
            ES2.Save(true, "soundeffects");
        } 
        soundeffects = ES2.Load<bool>("soundeffects");
        soundeffectsUitoggle.Set(soundeffects);
        if (!soundeffects) {
            MasterAudio.MasterVolumeLevel = 0;
        }
        if (!ES2.Exists("playerhand")) {
            ES2.Save("right", "playerhand");
        }
        playerHand = ES2.Load<string>("playerhand");
        // Sets the opposite handedness before calling the thrower's HandednessButtonClick, so the
        // saved hand is only reached through that call.
        if (playerHand == "left") {
            thrower.handedness = ThrowControl.Handedness.Right;
            thrower.HandednessButtonClick();
        } else if (playerHand == "right") {
            thrower.handedness = ThrowControl.Handedness.Left;
            thrower.HandednessButtonClick();
        }
        if (!ES2.Exists("handtutorialdone")) {
            ES2.Save(false, "handtutorialdone");
        } 
        handTutorialDone = ES2.Load<bool>("handtutorialdone");
        if (!ES2.Exists("tutorialdone")) {
            ES2.Save(false, "tutorialdone");
        } 
        tutorialDone = ES2.Load<bool>("tutorialdone");

        // First-launch seed of round results: courses 0 to 2 with five slots each, all 100, the
        // value UpdateRating treats as a round not yet played.
        if (!ES2.Exists("kierrokset")) {
            kierrostuloksetTemp.Clear();
            kierrostuloksetTemp.Add("0,0,100");
            kierrostuloksetTemp.Add("0,1,100");
            kierrostuloksetTemp.Add("0,2,100");
            kierrostuloksetTemp.Add("0,3,100");
            kierrostuloksetTemp.Add("0,4,100");
            kierrostuloksetTemp.Add("1,0,100");
            kierrostuloksetTemp.Add("1,1,100");
            kierrostuloksetTemp.Add("1,2,100");
            kierrostuloksetTemp.Add("1,3,100");
            kierrostuloksetTemp.Add("1,4,100");
            kierrostuloksetTemp.Add("2,0,100");
            kierrostuloksetTemp.Add("2,1,100");
            kierrostuloksetTemp.Add("2,2,100");
            kierrostuloksetTemp.Add("2,3,100");
            kierrostuloksetTemp.Add("2,4,100");
            ES2.Save(kierrostuloksetTemp, "kierrokset");
        }
        // First-launch seed of hole data for four courses of nine holes each, with no stars; only
        // hole 0 of each course is marked open (last field 1).
        if (!ES2.Exists("vaylat")) {
            radatTemp.Clear();
            radatTemp.Add("0,0,0,1");
            radatTemp.Add("0,1,0,0");
            radatTemp.Add("0,2,0,0");
            radatTemp.Add("0,3,0,0");
            radatTemp.Add("0,4,0,0");
            radatTemp.Add("0,5,0,0");
            radatTemp.Add("0,6,0,0");
            radatTemp.Add("0,7,0,0");
            radatTemp.Add("0,8,0,0");
            radatTemp.Add("1,0,0,1");
            radatTemp.Add("1,1,0,0");
            radatTemp.Add("1,2,0,0");
            radatTemp.Add("1,3,0,0");
            radatTemp.Add("1,4,0,0");
            radatTemp.Add("1,5,0,0");
            radatTemp.Add("1,6,0,0");
            radatTemp.Add("1,7,0,0");
            radatTemp.Add("1,8,0,0");
            radatTemp.Add("2,0,0,1");
            radatTemp.Add("2,1,0,0");
            radatTemp.Add("2,2,0,0");
            radatTemp.Add("2,3,0,0");
            radatTemp.Add("2,4,0,0");
            radatTemp.Add("2,5,0,0");
            radatTemp.Add("2,6,0,0");
            radatTemp.Add("2,7,0,0");
            radatTemp.Add("2,8,0,0");
            radatTemp.Add("3,0,0,1");
            radatTemp.Add("3,1,0,0");
            radatTemp.Add("3,2,0,0");
            radatTemp.Add("3,3,0,0");
            radatTemp.Add("3,4,0,0");
            radatTemp.Add("3,5,0,0");
            radatTemp.Add("3,6,0,0");
            radatTemp.Add("3,7,0,0");
            radatTemp.Add("3,8,0,0");
            ES2.Save(radatTemp, "vaylat");
        }
        // Logs any stored per-course result list, then caches the star sprite, lock and button
        // widgets under each hole's menu transform; holes without a transform are skipped.
        foreach(var rata in radat) {
            if (ES2.Exists("tulokset?tag=" + rata.numero)) {
                tulokset.Clear();
                tulokset = ES2.LoadList<int>("tulokset?tag=" + rata.numero + "&encrypt=true&password=tulokset");
                foreach (int tulos in tulokset) {
                    Debug.Log("rata:" + rata.numero + " tulos:" + tulos);
                }
            }

            foreach(var level in rata.levelit) {
                if (level.level) {
                    level.tahdetKuva = level.level.FindChild("tahdet").GetComponent<UISprite>();
                    level.lukko = level.level.FindChild("lukko").GetComponent<UIWidget>();
                    level.nappi = level.level.FindChild("nappi").GetComponent<UIWidget>();
                }
            }
        }
        // Reload both string lists from storage so the parsing below works on saved data, whether
        // it was just seeded or existed already.
        kierrostuloksetTemp = ES2.LoadList<string>("kierrokset");
        radatTemp = ES2.LoadList<string>("vaylat");
        LoadRoundResults();
        LoadStars();
        UpdateMyRounds();
        // The first hole of each of the four courses is always opened, whatever the saved data
        // says.
        radat[0].levelit[0].auki = true;
        radat[1].levelit[0].auki = true;
        radat[2].levelit[0].auki = true;
        radat[3].levelit[0].auki = true;
        // UpdateStars recomputes and saves the star total, and SaveStars writes the forced-open
        // first holes back, before the total is read again below.
        UpdateStars();
        SaveStars();
        UpdateRating();

        if (!ES2.Exists("tahdet")) {
            ES2.Save<int>(0, "tahdet?encrypt=true&password=tahdet");
        }
        tahdet = ES2.Load<int>("tahdet?encrypt=true&password=tahdet");
        tahdetLabel.text = tahdet.ToString();
        if (!ES2.Exists("kolikot")) {
            // New players are seeded with 2000 coins.
            ES2.Save<int>(2000, "kolikot?encrypt=true&password=kolikot");
        }
        kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
        kolikotLabel.text = kolikot.ToString();
        kiekot = GetComponentInChildren<Kiekot>();
        NewRound(0);
        UpdateRoundScore(3);
        UpdateRoundScore(3);
        UpdateRoundScore(3);
        UpdateRoundScore(3);
        UpdateRoundScore(3);
        UpdateRoundScore(3);
        UpdateRoundScore(3);
        UpdateRoundScore(3);
        UpdateRoundScore(3);
        // With the range flag set, the range scene opens right after startup instead of waiting in
        // the menu.
        if (range) {
            StartCoroutine(OpenRange());
        }
        // Star thresholds unlock whole courses: 10 stars open course 0, and each further 10 opens
        // the next one, up to all four at 40 or more. For example 27 stars open courses 0 and 1.
        if (tahdet >= 50) {
            radat[0].auki = true;
            NGUITools.SetActive(radat[0].lukko.cachedGameObject, false);
            radat[1].auki = true;
            NGUITools.SetActive(radat[1].lukko.cachedGameObject, false);
            radat[2].auki = true;
            NGUITools.SetActive(radat[2].lukko.cachedGameObject, false);
            radat[3].auki = true;
            NGUITools.SetActive(radat[3].lukko.cachedGameObject, false);
        } else if (tahdet >= 40) {
            radat[0].auki = true;
            NGUITools.SetActive(radat[0].lukko.cachedGameObject, false);
            radat[1].auki = true;
            NGUITools.SetActive(radat[1].lukko.cachedGameObject, false);
            radat[2].auki = true;
            NGUITools.SetActive(radat[2].lukko.cachedGameObject, false);
            radat[3].auki = true;
            NGUITools.SetActive(radat[3].lukko.cachedGameObject, false);
        } else if (tahdet >= 30) {
            radat[0].auki = true;
            NGUITools.SetActive(radat[0].lukko.cachedGameObject, false);
            radat[1].auki = true;
            NGUITools.SetActive(radat[1].lukko.cachedGameObject, false);
            radat[2].auki = true;
            NGUITools.SetActive(radat[2].lukko.cachedGameObject, false);
        } else if (tahdet >= 20) {
            radat[0].auki = true;
            NGUITools.SetActive(radat[0].lukko.cachedGameObject, false);
            radat[1].auki = true;
            NGUITools.SetActive(radat[1].lukko.cachedGameObject, false);
        } else if (tahdet >= 10) {
            radat[0].auki = true;
            NGUITools.SetActive(radat[0].lukko.cachedGameObject, false);
        }
    }
    /// <summary>
    /// Runs once: it unsubscribes itself first, then stores imperial units for the two US locale
    /// codes and metric units for every other locale.
    /// </summary>
    private void HandleLocaleInfoLoaded (UM_LocaleInfo locale)
    {
        UM_Location.OnLocaleLoaded -= HandleLocaleInfoLoaded;

        if (locale.LanguageCode == "en_US" || locale.LanguageCode == "es_US") { //US
            ES2.Save(false, "metricsystem");
            metricSystem = ES2.Load<bool>("metricsystem");
            metricSystemUitoggle.Set(metricSystem);
        } else { // not US
            ES2.Save(true, "metricsystem");
            metricSystem = ES2.Load<bool>("metricsystem");
            metricSystemUitoggle.Set(metricSystem);
        }
    }
    /// <summary>
    /// Called with the new toggle value; it only stores the unit choice and does not refresh any
    /// label.
    /// </summary>
    public void MetricSystemChange(bool metricsystem) {
        if (metricsystem) {
            metricSystem = true;
            ES2.Save(true, "metricsystem");
        } else {
            metricSystem = false;
            ES2.Save(false, "metricsystem");
        }
    }
    public void MusicChange(bool _music) {
        if (_music) {
            music = true;
            ES2.Save(true, "music");
            MasterAudio.PlaylistMasterVolume = 1;
        } else {
            music = false;
            ES2.Save(false, "music");
            MasterAudio.PlaylistMasterVolume = 0;
        }
    }
    public void SoundEffectsChange(bool _soundeffects) {
        if (_soundeffects) {
            soundeffects = true;
            ES2.Save(true, "soundeffects");
            MasterAudio.MasterVolumeLevel = 1;
        } else {
            soundeffects = false;
            ES2.Save(false, "soundeffects");
            MasterAudio.MasterVolumeLevel = 0;
        }
    }
    /// <summary>
    /// Rating per course is 900 - 20 × (average of the five slots - course par), where an unplayed
    /// slot (100) counts as par + 9. For example, par 27 with 25, 27, 27, 100, 100 gives
    /// (25+27+27+36+36)/5 = 30.2, so 900 - 64 = 836. The course values are then averaged and
    /// rounded.
    /// </summary>
    public void UpdateRating() {
        rating = 0;
        foreach (rataArray rata in radat) {
            kierrostuloskeskiarvo = 0;
            foreach (int kierrostulos in rata.kierrostulokset) {
                if (kierrostulos == 100) {
                    kierrostuloskeskiarvo += (rata.par + 9);
                } else {
                    kierrostuloskeskiarvo += kierrostulos;
                }
            }
            // Divides by 5 whatever the list length, so the result assumes five stored slots per
            // course.
            kierrostuloskeskiarvo = kierrostuloskeskiarvo / 5;
            rating += 900 + ((kierrostuloskeskiarvo - rata.par) * -20);
        }
        rating = rating / radat.Count;
        rating = Mathf.RoundToInt(rating);
        ratingUilabel.text = rating.ToString();
    }
    /// <summary>
    /// Buying one point needs a value below 100 and enough coins for the button's current price.
    /// The new value is saved and read back, applied to the thrower and the bar, the price is
    /// deducted and saved, and the button is re-priced for the next point.
    /// </summary>
    public void UpdateSkill(string skill) {
        if (skill == "power") {
            if (power < 100 && powerNappi.hinta <= kolikot) {
                power += 1;
                ES2.Save(power, "power?encrypt=true&password=power");
                power = ES2.Load<int>("power?encrypt=true&password=power");
                thrower.playerPower = (15 + (power * 0.2f));
                valikot.powerPalkki.value += 0.01f;
                kolikot -= powerNappi.hinta;
                ES2.Save(kolikot, "kolikot?encrypt=true&password=kolikot");
                kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
                kolikotLabel.text = kolikot.ToString();
                UpdateSkillButton("power");
            }
        } else if (skill == "technique") {
            if (technique < 100 && techniqueNappi.hinta <= kolikot) {
                technique += 1;
                ES2.Save(technique, "technique?encrypt=true&password=technique");
                technique = ES2.Load<int>("technique?encrypt=true&password=technique");
                thrower.playerTechnique = technique;
                valikot.techniquePalkki.value += 0.01f;
                kolikot -= techniqueNappi.hinta;
                ES2.Save(kolikot, "kolikot?encrypt=true&password=kolikot");
                kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
                kolikotLabel.text = kolikot.ToString();
                UpdateSkillButton("technique");
            }
        } else if (skill == "putting") {
            if (putting < 100 && puttingNappi.hinta <= kolikot) {
                putting += 1;
                ES2.Save(putting, "putting?encrypt=true&password=putting");
                putting = ES2.Load<int>("putting?encrypt=true&password=putting");
                thrower.playerPutting = putting;
                valikot.puttingPalkki.value += 0.01f;
                kolikot -= puttingNappi.hinta;
                ES2.Save(kolikot, "kolikot?encrypt=true&password=kolikot");
                kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
                kolikotLabel.text = kolikot.ToString();
                UpdateSkillButton("putting");
            }
        }
    }
    /// <summary>
    /// Price tiers by current value: below 50 costs 500, then 1000, 1500, 2000, 2500 for each
    /// further band of 10, and 3000 from 90 to 99. At 100 the method returns and leaves the old
    /// price in place.
    /// </summary>
    private void UpdateSkillButton(string skill) {
        if (skill == "power") {	
            if (power < 50) {
                powerNappi.hinta = 500;
                powerNappi.hintateksti.text = 500.ToString();
            } else if (power < 60) {
                powerNappi.hinta = 1000;
                powerNappi.hintateksti.text = 1000.ToString();
            } else if (power < 70) {
                powerNappi.hinta = 1500;
                powerNappi.hintateksti.text = 1500.ToString();
            } else if (power < 80) {
                powerNappi.hinta = 2000;
                powerNappi.hintateksti.text = 2000.ToString();
            } else if (power < 90) {
                powerNappi.hinta = 2500;
                powerNappi.hintateksti.text = 2500.ToString();
            } else if (power < 100) {
                powerNappi.hinta = 3000;
                powerNappi.hintateksti.text = 3000.ToString();
            } else {
                return;
            }
        } else if (skill == "technique") {	
            if (technique < 50) {
                techniqueNappi.hinta = 500;
                techniqueNappi.hintateksti.text = 500.ToString();
            } else if (technique < 60) {
                techniqueNappi.hinta = 1000;
                techniqueNappi.hintateksti.text = 1000.ToString();
            } else if (technique < 70) {
                techniqueNappi.hinta = 1500;
                techniqueNappi.hintateksti.text = 1500.ToString();
            } else if (technique < 80) {
                techniqueNappi.hinta = 2000;
                techniqueNappi.hintateksti.text = 2000.ToString();
            } else if (technique < 90) {
                techniqueNappi.hinta = 2500;
                techniqueNappi.hintateksti.text = 2500.ToString();
            } else if (technique < 100) {
                techniqueNappi.hinta = 3000;
                techniqueNappi.hintateksti.text = 3000.ToString();
            } else {
                return;
            }
        } else if (skill == "putting") {	
            if (putting < 50) {
                puttingNappi.hinta = 500;
                puttingNappi.hintateksti.text = 500.ToString();
            } else if (putting < 60) {
                puttingNappi.hinta = 1000;
                puttingNappi.hintateksti.text = 1000.ToString();
            } else if (putting < 70) {
                puttingNappi.hinta = 1500;
                puttingNappi.hintateksti.text = 1500.ToString();
            } else if (putting < 80) {
                puttingNappi.hinta = 2000;
                puttingNappi.hintateksti.text = 2000.ToString();
            } else if (putting < 90) {
                puttingNappi.hinta = 2500;
                puttingNappi.hintateksti.text = 2500.ToString();
            } else if (putting < 100) {
                puttingNappi.hinta = 3000;
                puttingNappi.hintateksti.text = 3000.ToString();
            } else {
                return;
            }
        }
    }
    /// <summary>
    /// Waits 5.5 seconds, then grows the chosen prize image to 1.25 scale over half a second with
    /// DOTween.
    /// </summary>
    public IEnumerator newPrize(int numero) {
        yield return new WaitForSeconds(5.5f);
        palkinnot[numero].kuva.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.5f).SetEase(Ease.OutSine);
    }
    /// <summary>
    /// Reloads the stored coins, then adds 100 per unit of the argument, so 3 adds 300, and saves
    /// and shows the new total.
    /// </summary>
    public void alphaKolikot(int kiekot) {
        kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
        kolikot += kiekot * 100;
        ES2.Save<int>(kolikot, "kolikot?encrypt=true&password=kolikot");
        kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
        kolikotLabel.text = kolikot.ToString();
    }
    private void HandednessButtonClick() {
        thrower.HandednessButtonClick();
    }
    /// <summary>
    /// Each entry is "course,slot,score" and writes one score into that course's result list. The
    /// step of 3 would also handle several triples joined in one string.
    /// </summary>
    private void LoadRoundResults() {
        foreach (string kierrostulos in kierrostuloksetTemp) {
            var temp = kierrostulos.Split(',');
            for (var i2 = 0; i2 < temp.Length; i2 += 3) {
                radat[int.Parse(temp[i2])].kierrostulokset[int.Parse(temp[i2 + 1])] = int.Parse(temp[i2 + 2]);
            }
        }
    }
    /// <summary>
    /// Shows the five result slots in stored order; after NewRoundResult that order is best first,
    /// and unplayed slots show as 100.
    /// </summary>
    private void UpdateMyRounds() {
        foreach (var rata in radat) {
            rata.myRounds.text = "My Rounds: " + rata.kierrostulokset[0] + "," + rata.kierrostulokset[1] + "," + rata.kierrostulokset[2] + "," + rata.kierrostulokset[3] + "," + rata.kierrostulokset[4];
        }
    }
    /// <summary>
    /// Keeps the five best rounds: the new score is added, the list is sorted ascending and the
    /// last (worst) entry is dropped. For example [30,32,100,100,100] plus 29 becomes
    /// [29,30,32,100,100].
    /// </summary>
    private void NewRoundResult(int ratanumero, int kierrostulos) {
        radat[ratanumero].kierrostulokset.Add(kierrostulos);
        radat[ratanumero].kierrostulokset.Sort(CompareRoundResults);
        radat[ratanumero].kierrostulokset.RemoveAt(radat[ratanumero].kierrostulokset.Count - 1);
    }
    /// <summary>
    /// Serializes every course's slots back to "course,slot,score" strings using the shared i and j
    /// counters, saves them, then averages the current course's slots the same way as UpdateRating
    /// does for the leaderboard value.
    /// </summary>
    private void SaveRoundResults() {
        i = 0;
        j = 0;
        kierrostuloksetTemp.Clear();
        foreach(var rata in radat) {
            foreach(int kierrostulos in rata.kierrostulokset) {
                kierrostuloksetTemp.Add(i + "," + j + "," + kierrostulos);
                j++;
            }
            i++;
            j = 0;
        }
        ES2.Save(kierrostuloksetTemp, "kierrokset");

        kierroskeskiarvo = 0;
        foreach(int kierrostulos in radat[rataNumero].kierrostulokset) {
            if (kierrostulos == 100) {
                kierroskeskiarvo += (radat[rataNumero].par + 9);
            } else {
                kierroskeskiarvo += kierrostulos;
            }
        }
        kierroskeskiarvo = kierroskeskiarvo / 5;
        UpdateRating();
        UpdateMyRounds();
        // The leaderboard post needs both a connected game service and at least one OnSaveRound
        // subscriber; otherwise only local data changes.
        if(SA_Singleton<UM_GameServiceManager>.Instance.IsConnected && OnSaveRound != null) {
            OnSaveRound(radat[rataNumero].leaderboardNimi, kierroskeskiarvo);
        }
    }
    /// <summary>
    /// Each entry is "course,hole,stars,open". An open value of 0 locks the hole and 1 opens it;
    /// any other value leaves the current flag unchanged.
    /// </summary>
    private void LoadStars() {
        foreach (string rata in radatTemp) {
            var temp = rata.Split(',');
            for (var i2 = 0; i2 < temp.Length; i2 += 4) {
                radat[int.Parse(temp[i2])].levelit[int.Parse(temp[i2 + 1])].tahdet = int.Parse(temp[i2 + 2]);
                if (int.Parse(temp[i2 + 3]) == 0) {
                    radat[int.Parse(temp[i2])].levelit[int.Parse(temp[i2 + 1])].auki = false;
                } else if (int.Parse(temp[i2 + 3]) == 1) {
                    radat[int.Parse(temp[i2])].levelit[int.Parse(temp[i2 + 1])].auki = true;
                }
            }
        }
    }
    /// <summary>
    /// Recomputes the star total from every hole, hides the lock or the button through alpha, picks
    /// the sprite named "tahdet_" plus the hole's stars, and saves the total encrypted.
    /// </summary>
    private void UpdateStars() {
        tahdet = 0;
        foreach(var rata in radat) {
            foreach(var level in rata.levelit) {
                if (level.auki) {
                    level.lukko.alpha = 0;
                    level.nappi.alpha = 1;
                } else {
                    level.lukko.alpha = 1;
                    level.nappi.alpha = 0;
                }
                level.tahdetKuva.spriteName = "tahdet_" + level.tahdet;
                tahdet += level.tahdet;
            }
        }
        ES2.Save<int>(tahdet, "tahdet?encrypt=true&password=tahdet");
        tahdetLabel.text = tahdet.ToString();
    }
    /// <summary>
    /// Rebuilds the hole strings from the in-memory lists in the same "course,hole,stars,open" form
    /// that LoadStars reads.
    /// </summary>
    private void SaveStars() {
        radatTemp.Clear();
        foreach(var rata in radat) {
            foreach(var level in rata.levelit) {
                if (level.auki) {
                    radatTemp.Add(rata.numero.ToString() + "," + level.numero.ToString() + "," + level.tahdet.ToString() + ",1");
                } else {
                    radatTemp.Add(rata.numero.ToString() + "," + level.numero.ToString() + "," + level.tahdet.ToString() + ",0");
                }
            }
        }
        ES2.Save(radatTemp, "vaylat");
    }
    /// <summary>
    /// Waits for the end of the frame, and acts only from the menu state so repeated calls cannot
    /// load twice. After the async "range" load it places the player at the tagged start and starts
    /// the hole directly after half a second, with no camera intro.
    /// </summary>
    private IEnumerator OpenRange() {
        yield return new WaitForEndOfFrame();
        if (state == State.Valikko) {
            state = State.Peli;
            valikot.LoadHole();
            AsyncOperation async = Application.LoadLevelAsync("range");
            yield return async;
            // Each loaded hole scene must contain an object tagged "aloituspaikka";
            // FindGameObjectWithTag returns null otherwise, and reading its transform would fail.
            aloituspaikka = GameObject.FindGameObjectWithTag("aloituspaikka").transform;
            pelaaja.transform.position = aloituspaikka.position;
            pelaaja.transform.rotation = aloituspaikka.rotation;
            throwcontrol.OpenHole();
            valikot.OpenHole();
            yield return new WaitForSeconds(0.5f);
            StartHole();
        }
    }
    /// <summary>
    /// Free play of a single hole scene, only from the menu. It switches to the Peli state before
    /// loading, so the round scoring in NewRoundHole, which needs the Tulos state, does not apply.
    /// </summary>
    private IEnumerator OpenHole(string rata) {
        yield return new WaitForEndOfFrame();
        if (state == State.Valikko) {
            state = State.Peli;
            valikot.LoadHole();
            kiekot.drawUiOmatKiekot();
            AsyncOperation async = Application.LoadLevelAsync(rata);
            yield return async;
            aloituspaikka = GameObject.FindGameObjectWithTag("aloituspaikka").transform;
            pelaaja.transform.position = aloituspaikka.position;
            pelaaja.transform.rotation = aloituspaikka.rotation;
            throwcontrol.OpenHole();
            valikot.OpenHole();
            StartHoleIntro();
        }
    }
    /// <summary>
    /// Replays from Peli or Kierros state. In Peli it reloads the given hole. In Kierros it resets
    /// the whole round on the course and loads its first hole, while par is taken from the given
    /// hole.
    /// </summary>
    private IEnumerator Restart(int ratanumero, int vaylanumero) {
        yield return new WaitForEndOfFrame();
        if (state == State.Peli) {
            thrower.par = radat[ratanumero].levelit[vaylanumero].par;
            AsyncOperation async = Application.LoadLevelAsync(radat[ratanumero].levelit[vaylanumero].scene);
            yield return async;
            aloituspaikka = GameObject.FindGameObjectWithTag("aloituspaikka").transform;
            pelaaja.transform.position = aloituspaikka.position;
            pelaaja.transform.rotation = aloituspaikka.rotation;
            throwcontrol.OpenHole();
            valikot.OpenHole();
            StartHoleIntro();
        }
        if (state == State.Kierros) {
            rataNumero = ratanumero;
            ResetRoundScore();
            thrower.par = radat[ratanumero].levelit[vaylanumero].par;
            AsyncOperation async = Application.LoadLevelAsync(radat[ratanumero].levelit[0].scene);
            yield return async;
            aloituspaikka = GameObject.FindGameObjectWithTag("aloituspaikka").transform;
            pelaaja.transform.position = aloituspaikka.position;
            pelaaja.transform.rotation = aloituspaikka.rotation;
            throwcontrol.OpenHole();
            valikot.OpenHole();
            StartHoleIntro();
        }
    }
    /// <summary>
    /// Starts a scored round from the menu. It resets the scorecard for the course before loading
    /// the first hole scene, so the vaylaNumero of 1 matches the loaded hole.
    /// </summary>
    private IEnumerator NewRound(int ratanumero) {
        yield return new WaitForEndOfFrame();
        if (state == State.Valikko) {
            state = State.Kierros;
            rataNumero = ratanumero;
            ResetRoundScore();
            valikot.LoadHole();
            kiekot.drawUiOmatKiekot();
            AsyncOperation async = Application.LoadLevelAsync(radat[ratanumero].levelit[0].scene);
            yield return async;
            aloituspaikka = GameObject.FindGameObjectWithTag("aloituspaikka").transform;
            pelaaja.transform.position = aloituspaikka.position;
            pelaaja.transform.rotation = aloituspaikka.rotation;
            throwcontrol.OpenHole();
            valikot.OpenHole();
            StartHoleIntro();
        }
    }
    /// <summary>
    /// Acts only in the Tulos state. It records the hole's throws, advances the hole counter and
    /// loads the next hole while any remain. After the last hole it switches to Kierrostulos, hides
    /// the intro, keeps the round total among the five best results, saves, and shows the round
    /// score.
    /// </summary>
    private IEnumerator NewRoundHole(int heitot) {
        yield return new WaitForEndOfFrame();
        if (state == State.Tulos) {
            state = State.Kierros;
            UpdateRoundScore(heitot);
            vaylaNumero++;
            Debug.Log("vaylanumero:" + vaylaNumero);
            if (vaylaNumero <= radat[rataNumero].vaylat) {
                thrower.par = radat[rataNumero].levelit[vaylaNumero - 1].par;
                AsyncOperation async = Application.LoadLevelAsync(radat[rataNumero].levelit[vaylaNumero - 1].scene);
                yield return async;
                aloituspaikka = GameObject.FindGameObjectWithTag("aloituspaikka").transform;
                pelaaja.transform.position = aloituspaikka.position;
                pelaaja.transform.rotation = aloituspaikka.rotation;
                throwcontrol.OpenHole();
                valikot.OpenHole();
                StartHoleIntro();
                Debug.Log("kokonaistulospar:" + kokonaisTulosPar);
            } else {
                state = State.Kierrostulos;
                intro.gameObject.SetActive(false);
                NewRoundResult(rataNumero, kokonaisTulos);
                SaveRoundResults();
                StartCoroutine(valikot.ShowRoundScore());
            }
        }
    }
    /// <summary>
    /// Clears the hole scores and totals and fills the par column from the current course. The loop
    /// covers rows 1 to vaylat, so the scorecard needs at least vaylat + 1 rows.
    /// </summary>
    private void ResetRoundScore() {
        tulokset.Clear();
        vaylaNumero = 1;
        kokonaisTulos = 0;
        kokonaisTulosPar = 0;
        kierrosTulosTaulukko[0].par.text = radat[rataNumero].par.ToString();
        kierrosTulosTaulukko[0].tulos.text = "0 (0)";
        for(int i = 1; i <= radat[rataNumero].vaylat; i++) {
            kierrosTulosTaulukko[i].par.text = radat[rataNumero].levelit[i - 1].par.ToString();
            NGUITools.SetActive(kierrosTulosTaulukko[i].birdie, false);
            NGUITools.SetActive(kierrosTulosTaulukko[i].bogey, false);
        }
    }
    /// <summary>
    /// Row 0 shows the total against par with a sign, for example +2 or -1. A score below par shows
    /// the birdie marker, above par the bogey marker, and par shows neither.
    /// </summary>
    private void UpdateRoundScore(int tulos) {
        tulokset.Add(tulos);
        kierrosTulosTaulukko[vaylaNumero].tulos.text = tulos.ToString();
        // Par is read back from the scorecard label that ResetRoundScore filled, so the two must
        // be called in that order.
        par = int.Parse(kierrosTulosTaulukko[vaylaNumero].par.text);
        kokonaisTulos += tulos;
        kokonaisTulosPar += (tulos - par);
        if (kokonaisTulosPar <= 0) {
            kierrosTulosTaulukko[0].tulos.text = kokonaisTulosPar.ToString();
        } else {
            kierrosTulosTaulukko[0].tulos.text = "+" + kokonaisTulosPar.ToString();
        }
        if (tulos < par) {
            NGUITools.SetActive(kierrosTulosTaulukko[vaylaNumero].birdie, true);
        } else if (tulos > par) {
            NGUITools.SetActive(kierrosTulosTaulukko[vaylaNumero].bogey, true);
        }
        // From the ninth hole on, the total row shows the absolute stroke count instead of the
        // difference from par.
        if (vaylaNumero > 8) {
            kierrosTulosTaulukko[0].tulos.text = kokonaisTulos.ToString();
        }
    }

    private void ShowRoundScore() {
    }
    public void NewRoundScore(int score) {
    }
    /// <summary>
    /// Finds the intro rig in the newly loaded scene and plays its camera path. Either the path
    /// finishing or a tap starts the hole; both handlers unsubscribe both events, so StartHole runs
    /// once per intro.
    /// </summary>
    private void StartHoleIntro() {
        intro = GameObject.FindGameObjectWithTag("intro").transform;
        introCameraPathAnimator = intro.FindChild("Path01").GetComponent<CameraPathAnimator>();
        introCameraPathAnimator.AnimationFinishedEvent += OnIntroAnimationFinished;
        introTapToPlay.OnIntroTapToPlay += OnIntroTapToPlayClick;
        introCameraPathAnimator.Play();
    }
    private void OnIntroTapToPlayClick() {
        introCameraPathAnimator.AnimationFinishedEvent -= OnIntroAnimationFinished;
        introTapToPlay.OnIntroTapToPlay -= OnIntroTapToPlayClick;
        introCameraPathAnimator.Stop();
        StartHole();
    }
    private void OnIntroAnimationFinished() {
        introCameraPathAnimator.AnimationFinishedEvent -= OnIntroAnimationFinished;
        introTapToPlay.OnIntroTapToPlay -= OnIntroTapToPlayClick;
        StartHole();
    }
    private void StartHole() {
        throwcontrol.StartHole();
        valikot.StartHole();
    }
    /// <summary>
    /// Only checks that the coins cover the price; the coins are deducted later in DiscBought using
    /// the price stored here. The disc's values, weight text and body and stamp colors are read
    /// from the first child of the disc info panel.
    /// </summary>
    private void BuyDiscButtonClick(int hinta) {
        if (hinta <= kolikot) {
            kiekonHinta = hinta;
            Transform kiekkoTemp = valikot.kiekontiedotKiekkoTransform.GetChild(0);
            if (kiekkoTemp != null) {
                kiekot.BuyDisc(kiekkoTemp.GetComponent<kiekonArvot>().nopeus, kiekkoTemp.GetComponent<kiekonArvot>().tyyppi, kiekkoTemp.GetComponent<kiekonArvot>().muovi, kiekkoTemp.GetComponent<kiekonArvot>().nimi, kiekkoTemp.name, kiekkoTemp.FindChild("painoteksti").GetComponent<UILabel>().text, ColorToHex(kiekkoTemp.FindChild("kuva").GetComponent<UISprite>().color), ColorToHex(kiekkoTemp.FindChild("stamp").GetComponent<UISprite>().color), "0", kiekkoTemp.GetComponent<kiekonArvot>().durability, "false", "true");
            }
        } else {
            Debug.Log("ei tarpeeksi kolikoita");
        }
    }
    private void UpdateKolikot(int amount) {
        kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
        kolikot += amount;
        ES2.Save<int>(kolikot, "kolikot?encrypt=true&password=kolikot");
        kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
        kolikotLabel.text = kolikot.ToString();
    }
    /// <summary>
    /// Deducts the price stored by the last BuyDiscButtonClick, then saves, reloads and shows the
    /// coins.
    /// </summary>
    private void DiscBought(int jarjestysnumero) {
        kolikot -= kiekonHinta;
        ES2.Save<int>(kolikot, "kolikot?encrypt=true&password=kolikot");
        kolikot = ES2.Load<int>("kolikot?encrypt=true&password=kolikot");
        kolikotLabel.text = kolikot.ToString();
        Debug.Log("osto onnistui");
    }
    /// <summary>
    /// Converts with 3.28 feet per meter rounded to one decimal, so 10 m gives 32.8.
    /// </summary>
    float MetersToFeet(float m) {
        Debug.Log(Mathf.Round(m * 3.28f * 10) / 10);
        return Mathf.Round(m * 3.28f * 10) / 10;
    }
    /// <summary>
    /// Same factor rounded to a whole number, so 10 m gives 33.
    /// </summary>
    int MetersToFeetInt(int m) {
        return Mathf.RoundToInt(m * 3.28f);
    }
    /// <summary>
    /// Writes two uppercase hex digits per channel and drops alpha, so (255, 128, 0) gives
    /// "FF8000".
    /// </summary>
    string ColorToHex(Color32 color)
    {
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        return hex;
    }
    [Serializable]
    public class rataArray{
        public int numero;
        public string nimi;
        public string leaderboardNimi;
        public int vaylat;
        public int par;
        public bool auki;
        public UIWidget lukko;
        public UISprite lukkokuva;
        public List<int> kierrostulokset;
        public UILabel myRounds;
        public List<levelArray> levelit;
    }
    [Serializable]
    public class levelArray{
        public int numero;
        public int par;
        public int kolikot1;
        public int kolikot2;
        public int windAmount;
        public Transform level;
        public string scene;
        [HideInInspector] public UISprite tahdetKuva;
        public int tahdet;
        public bool auki;
        public UIWidget lukko;
        public UIWidget nappi;
    }
    [Serializable]
    public class kierrosTulosTaulukkoArray{
        public UILabel par;
        public UILabel tulos;
        public GameObject birdie;
        public GameObject bogey;
    }
    /// <summary>
    /// Create stores the given array reference in a new wrapper; the wrapper exposes no member to
    /// read it back.
    /// </summary>
    public class ArrayWrapper
    {
        private int[] array;
        public static ArrayWrapper Create(int[] array)
        {
            var wrapper = new ArrayWrapper();
            wrapper.array = array;
            return wrapper;
        }
    }
    /// <summary>
    /// Orders results ascending so lower (better) scores come first in NewRoundResult.
    /// </summary>
    private static int CompareRoundResults(int o1, int o2)
    {
        return o1.CompareTo(o2);
    }
    [HideInInspector] public enum State {
        Alkuvalikko,
        Palkinto,
        Valikko,
        Peli,
        Ohje,
        Kierros,
        Tulos,
        Kierrostulos
    }
    /// <summary>
    /// One prize entry whose image newPrize animates; the flags and coin amount are not read in
    /// this class.
    /// </summary>
    [Serializable] private class palkintoArray{
        public Transform kuva;
        public bool kolikkopalkinto;
        public int kolikot;
        public bool kiekkopalkinto;
    }
}
