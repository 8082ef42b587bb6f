/*
 * Maintains the player's owned discs and the disc shop. Start fills three shop grids from the
 * shuffled manufacturer lists, then builds the owned list from saved comma-separated strings, or
 * from one random starter disc when none are saved. drawUiOmatKiekot is the hub: it sorts and
 * saves KiekotTemp, reparses the strings into kiekot, rebuilds kiekotBagissa and redraws the
 * owned-disc grid. kaytetynKiekonJarjestysnumero is a position in kiekotBagissa, and kiekotBagissa
 * holds indexes into kiekot. The selection methods use that chain to reach UseDisc, which swaps
 * the preview and the 3D disc and applies wear to its flight values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using DG.Tweening;

public class Kiekot : MonoBehaviour {

	[SerializeField] Peli peli;
	[SerializeField] Valikot valikot;
	Color kiekonVari;
	Color kiekonStampVari;
	Transform kiekkoPrefabTransform;
	/// <summary>
	/// Working list of 13-field disc strings; after the saved list is loaded in Start, or in
	/// BuyDisc, it is the same list object as pelaajanKiekot, so adding to one adds to both.
	/// </summary>
	List<string> KiekotTemp = new List<string>();
	List<string> pelaajanKiekot;
	/// <summary>
	/// Shared by DiscToThrow and DiscInBagToThrow as the running position among in-bag discs; its
	/// final value becomes kaytetynKiekonJarjestysnumero.
	/// </summary>
	int i;
	bool kiekkoLoytyi;
	/// <summary>
	/// Row counter used while parsing in drawUiOmatKiekot; it must be 0 on entry, and that method
	/// resets it to 0 after parsing.
	/// </summary>
	int j;
	/// <summary>
	/// Set during redraw to the numero of the disc whose jarjestys equals kiekot.Count-1, plus one,
	/// and passed to OnDiscBought.
	/// </summary>
	int viimeksiOstetunKiekonJarjestysNumero;
	float stampScale;
	/// <summary>
	/// Raised at the end of BuyDisc, after the redraw, so handlers receive the recomputed
	/// last-bought value.
	/// </summary>
	public static event DiscBought OnDiscBought;
	public delegate void DiscBought(int jarjestysnumero);
	public List<Valmistajat> valmistajat;
	public UIGrid putterit;
	public UIPanel putteritUipanel;
	public UIGrid midranget;
	public UIPanel midrangetUipanel;
	public UIGrid driverit;
	public UIPanel driveritUipanel;
	public kiekko Kiekko;
	public Transform kiekkoTransform;
	public UIGrid kiekotUiGrid;
	public UILabel kiekonNimi;
	public GameObject kiekkovalinta;
	/// <summary>
	/// Parsed owned discs in sorted string order; each entry's numero equals its index here, which
	/// UseDisc and the toggle components rely on.
	/// </summary>
	public List<kiekotArray> kiekot;
	/// <summary>
	/// numero values of the in-bag discs, in kiekot order, rebuilt on every drawUiOmatKiekot;
	/// FavouriteBagToggle does not refresh it.
	/// </summary>
	public List<int> kiekotBagissa;
	public UICenterOnChild centeronchild;
	public int kaytetynKiekonJarjestysnumero;

	/// <summary>
	/// One manufacturer's shop entries; Start uses the type string of each entry to choose the grid
	/// its prefab goes into.
	/// </summary>
	[System.Serializable]
	public class Valmistajat {
		public string valmistaja;
		public List<kauppakiekotArray> kiekot;
	}
	[System.Serializable]
	public class kauppakiekotArray
	{
		public GameObject kiekko;
		public string type;
	}

	/// <summary>
	/// One owned disc; the fields from nopeus to bag follow the 13-field order of the saved
	/// strings, while numero is assigned at parse time and is not saved.
	/// </summary>
	[System.Serializable]
	public class kiekotArray
	{
		public int numero;
		public int nopeus;
		public string tyyppi;
		public string muovi;
		public string nimi;
		public string prefab;
		public int paino;
		public int jarjestys;
		public string vari;
		public string stamp;
		public float wear;
		public float durability;
		public bool favourite;
		public bool bag;
	}

	/// <summary>
	/// A pair of six-digit hex strings for body and stamp colour, used only when building the
	/// random starter disc.
	/// </summary>
	[System.Serializable]
	public class KiekonVari
	{
		public string kiekkoVari;
		public string stampVari;
	}

	/// <summary>
	/// Subscribes to a static event, so the matching removal in OnDisable is needed to stop clicks
	/// from reaching a disabled or destroyed instance.
	/// </summary>
	void OnEnable()
	{
		useDiscButton.OnUseDiscButtonClick += useDiscButtonClick;
	}

	public void SortKiekot()
	{
		foreach(Valmistajat valmistaja in valmistajat)
		{
			valmistaja.kiekot.Sort(NimenMukaan);
		}
	}
	/// <summary>
	/// Orders shop entries by the string form of their prefab GameObject, using culture-sensitive
	/// String.Compare.
	/// </summary>
	public static int NimenMukaan( kauppakiekotArray a, kauppakiekotArray b ) {
		return String.Compare( a.kiekko.ToString(), b.kiekko.ToString() );
	}

	void OnDisable()
	{
		useDiscButton.OnUseDiscButtonClick -= useDiscButtonClick;
	}
	void Start () 
    {
		// Randomises manufacturer order in place before the grids are filled, so the shop order
		// differs between runs.
		shuffle(valmistajat);
		foreach(Valmistajat valmistaja in valmistajat)
		{
			int temp = valmistaja.kiekot.Count;
			for(int i = 0; i < temp;i++)
			{
				GameObject kiekonPrefab = valmistaja.kiekot[i].kiekko;

				string type = valmistaja.kiekot[i].type;
				// Entries with a null type or any type other than the three cases are skipped and
				// never shown in the shop.
				if(type != null)
				{
					switch(type)
					{
					case "putter":
						GameObject kiekotPutteri = NGUITools.AddChild(putterit.gameObject, kiekonPrefab);
						kiekotPutteri.name = valmistaja.kiekot[i].kiekko.name;
						kiekotPutteri.GetComponent<discInfoButton>().valikot = valikot;
						// The "nappi" child gets the same menu reference plus the panel of its own
						// grid, so each info view button knows which panel it belongs to.
						kiekotPutteri.transform.FindChild("nappi").GetComponent<discInfoViewButton>().valikot = valikot;
						kiekotPutteri.transform.FindChild("nappi").GetComponent<discInfoViewButton>().uipanel = putteritUipanel;
						NGUITools.MarkParentAsChanged(kiekotPutteri);
						break;
					case "midrange":
						GameObject kiekotMidrange = NGUITools.AddChild(midranget.gameObject, kiekonPrefab);
						kiekotMidrange.name = valmistaja.kiekot[i].kiekko.name;
						kiekotMidrange.GetComponent<discInfoButton>().valikot = valikot;
						kiekotMidrange.transform.FindChild("nappi").GetComponent<discInfoViewButton>().valikot = valikot;
						kiekotMidrange.transform.FindChild("nappi").GetComponent<discInfoViewButton>().uipanel = midrangetUipanel;
						NGUITools.MarkParentAsChanged(kiekotMidrange);
						break;
					case "driver":
						GameObject kiekotDriver = NGUITools.AddChild(driverit.gameObject, kiekonPrefab);
						kiekotDriver.name = valmistaja.kiekot[i].kiekko.name;
						kiekotDriver.GetComponent<discInfoButton>().valikot = valikot;
						kiekotDriver.transform.FindChild("nappi").GetComponent<discInfoViewButton>().valikot = valikot;
						kiekotDriver.transform.FindChild("nappi").GetComponent<discInfoViewButton>().uipanel = driveritUipanel;
						NGUITools.MarkParentAsChanged(kiekotDriver);
						break;
					}
				}
			}
		}
		// Called once after all AddChild calls so each grid lays out its new children in one pass.
		putterit.Reposition();
		midranget.Reposition();
		driverit.Reposition();
		
		// pelaajan kiekot
		if(ES2.Exists("kiekot"))
		{
			// The same key string, including its query part, is used for every later save, load
			// and delete of the owned list.
			pelaajanKiekot = ES2.LoadList<string>("kiekot?encrypt=true&password=kiekot");
			KiekotTemp = pelaajanKiekot;
			// Only the first string's field count is checked; current entries have 13 fields, and
			// a 13-field list is kept as loaded.
			int temp = KiekotTemp[0].Split(',').Length;

			// Lists with 7, 9 or 12 fields are discarded and replaced by a three-disc starting set
			// whose jarjestys values are 0, 1 and 2, all in the bag.
			if(temp == 7)
			{
				ES2.Delete("kiekot?encrypt=true&password=kiekot");
				// peli.alphaKolikot gets the old entry count minus three; for example 10 old
				// entries pass 7.
				peli.alphaKolikot(KiekotTemp.Count-3);
				KiekotTemp.Clear();
				KiekotTemp.Add("02,putter,DX,Classic Aviar,AviarClassic_dx,175,0,eeee00,005000,0,1000,true,true");
				KiekotTemp.Add("04,midrange,C-Line,MD2,MD2_c,175,1,ff0505,ffffff,0,10000,false,true");
				KiekotTemp.Add("12,driver,C-Line,PD2,PD2_c,175,2,eeee00,005000,0,10000,false,true");
			}else if(temp == 9)
			{
				ES2.Delete("kiekot?encrypt=true&password=kiekot");
				peli.alphaKolikot(KiekotTemp.Count-3);
				KiekotTemp.Clear();
				KiekotTemp.Add("02,putter,DX,Classic Aviar,AviarClassic_dx,175,0,eeee00,005000,0,1000,true,true");
				KiekotTemp.Add("04,midrange,C-Line,MD2,MD2_c,175,1,ff0505,ffffff,0,10000,false,true");
				KiekotTemp.Add("12,driver,C-Line,PD2,PD2_c,175,2,eeee00,005000,0,10000,false,true");
			}else if(temp == 12)
			{
				ES2.Delete("kiekot?encrypt=true&password=kiekot");
				peli.alphaKolikot(KiekotTemp.Count-3);
				KiekotTemp.Clear();
				KiekotTemp.Add("02,putter,DX,Classic Aviar,AviarClassic_dx,175,0,eeee00,005000,0,1000,true,true");
				KiekotTemp.Add("04,midrange,C-Line,MD2,MD2_c,175,1,ff0505,ffffff,0,10000,false,true");
				KiekotTemp.Add("12,driver,C-Line,PD2,PD2_c,175,2,eeee00,005000,0,10000,false,true");
			}
		}
		else
		{
			KiekotTemp.Clear();
			// UnityEngine.Random.Range with ints excludes the upper bound, so rnd is 1 to 8, one
			// per case below.
			int rnd = UnityEngine.Random.Range(1,9);
			// Picks 0, 1 or 2, the index of one of the three colour pairs used to build the
			// starter disc string.
			int colorRnd = UnityEngine.Random.Range(0,3);
			List<KiekonVari> colorList = new List<KiekonVari>();
			colorList.Add(new KiekonVari());
			colorList.Add(new KiekonVari());
			colorList.Add(new KiekonVari());
			colorList[0].kiekkoVari = "00ff00";
			colorList[0].stampVari = "ffffff";
			colorList[1].kiekkoVari = "ffff00";
			colorList[1].stampVari = "005000";
			colorList[2].kiekkoVari = "ff9600";
			colorList[2].stampVari = "ffffff";
			switch(rnd)
			{
			case 1:
				KiekotTemp.Add("05,midrange,Z,Buzzz,Buzzz_z,175,0," + colorList[colorRnd].kiekkoVari + "," + colorList[colorRnd].stampVari + ",0,5000,false,true");
				break;
			case 2:
				KiekotTemp.Add("05,midrange,Opto,Claymore,Claymore_opto,175,0," + colorList[colorRnd].kiekkoVari + "," + colorList[colorRnd].stampVari + ",0,5000,false,true");
				break;
			case 3:
				KiekotTemp.Add("05,midrange,400,M3,M3_400,175,0," + colorList[colorRnd].kiekkoVari + "," + colorList[colorRnd].stampVari + ",0,5000,false,true");
				break;
			case 4:
				KiekotTemp.Add("04,midrange,C-Line,MD2,MD2_c,175,0," + colorList[colorRnd].kiekkoVari + "," + colorList[colorRnd].stampVari + ",0,5000,false,true");
				break;
			case 5:
				KiekotTemp.Add("05,midrange,Premium,MIDARi,Midari_premium,175,0," + colorList[colorRnd].kiekkoVari + "," + colorList[colorRnd].stampVari + ",0,5000,false,true");
				break;
			case 6:
				KiekotTemp.Add("04,midrange,Champion,Roc Plus,RocPlus_champion,175,0," + colorList[colorRnd].kiekkoVari + "," + colorList[colorRnd].stampVari + ",0,5000,false,true");
				break;
			case 7:
				KiekotTemp.Add("06,midrange,VIP,Warship,Warship_vip,175,0," + colorList[colorRnd].kiekkoVari + "," + colorList[colorRnd].stampVari + ",0,5000,false,true");
				break;
			case 8:
				KiekotTemp.Add("05,midrange,Priority,Navigator,Navigator_priority,175,0," + colorList[colorRnd].kiekkoVari + "," + colorList[colorRnd].stampVari + ",0,5000,false,true");
				break;
			default:
				KiekotTemp.Add("05,midrange,Z,Buzzz,Buzzz_z,175,0,00ff00,ffffff,0,5000,false,true");
				break;
			}
		}
		// Runs in every path; it sorts, saves and parses KiekotTemp, so a new or replaced list is
		// persisted here.
		drawUiOmatKiekot();
    }
	void useDiscButtonClick()
	{
		if(peli.state == Peli.State.Peli || peli.state == Peli.State.Kierros)
		{
			// The cast applies to x before the integer division, so a centred item at x 500 gives
			// 2, and 749.9 becomes 749 and then 2. In play states the grid shows only in-bag discs
			// in kiekot order, so this position indexes kiekotBagissa.
			kaytetynKiekonJarjestysnumero = (int)centeronchild.centeredObject.transform.localPosition.x/250;
			// Fades the player menu's alpha to 0 over 0.25 s and deactivates it only when the
			// tween completes, while the disc switch below runs immediately.
			DOTween.To(()=> valikot.pelaajavalikko.alpha, x=> valikot.pelaajavalikko.alpha = x, 0.0f, 0.25f).SetEase(Ease.InCubic).OnComplete(()=>
                {
					NGUITools.SetActive(valikot.pelaajavalikko.gameObject, false);
                });
			UseDisc(kiekotBagissa[kaytetynKiekonJarjestysnumero]);
		}
	}
	public void UsePreviousDisc()
	{
		if(peli.state == Peli.State.Peli || peli.state == Peli.State.Kierros)
		{
			// Reselects whatever disc the stored bag position points at, without searching.
			UseDisc(kiekotBagissa[kaytetynKiekonJarjestysnumero]);
		}
	}

	/// <summary>
	/// Picks a bag disc for a requested speed through a cascade of searches, each restarting i at 0
	/// and stopping at the first match. For nopeus 0 it tries favourites with speed at most 3, then
	/// at most 5, then falls back to position 0. Example for nopeus 7 with bag discs (2,
	/// favourite), (5, favourite), (9, not favourite): the first pass finds nothing in 7 to 12, and
	/// the second finds speed 5 above 3, so i is 1.
	/// </summary>
	public void DiscToThrow(int nopeus)
	{
		i = 0;
		kiekkoLoytyi = false;

		if(nopeus == 0)
		{
			i = 0;
			foreach(kiekotArray kiekko in kiekot)
			{
				if(kiekko.bag)
				{
					if(kiekko.nopeus <= 3 && kiekko.favourite == true)
					{
						kiekkoLoytyi = true;
						break;
					}
					else
					{
						// i advances only for in-bag discs, so it stays a position in
						// kiekotBagissa rather than an index into kiekot.
						i++;
					}
				}
			}
			if(kiekkoLoytyi)
			{
				Debug.Log("puttikiekko löytyi. kiekko on numero:" + i);
			}
			else
			{
				i = 0;
				foreach(kiekotArray kiekko in kiekot)
				{
					if(kiekko.bag)
					{
						if(kiekko.nopeus <= 5 && kiekko.favourite == true)
						{
							kiekkoLoytyi = true;
							break;
						}
						else
						{
							i++;
						}
					}
				}
				if(kiekkoLoytyi)
				{
					Debug.Log("puttikiekko löytyi toisella kerralla. kiekko on numero:" + i);
				}
				else
				{
					i = 0;
					Debug.Log("puttikiekko ei löytynyt. kiekko on numero:" + 0);
				}
			}
		}
		else
		{
			foreach(kiekotArray kiekko in kiekot)
			{
				if(kiekko.bag)
				{
					// The first pass for a non-zero request needs a favourite whose speed lies
					// from nopeus to nopeus+5 inclusive; nopeus 7 accepts 7 to 12.
					if(kiekko.nopeus >= nopeus && kiekko.nopeus <= nopeus+5 && kiekko.favourite == true)
					{
						kiekkoLoytyi = true;
						break;
					}
					else
					{
						i++;
					}
				}
			}
			if(kiekkoLoytyi)
			{
				Debug.Log("kiekko löytyi. kiekko on numero:" + i);
			}
			else
			{
				i = 0;
				foreach(kiekotArray kiekko in kiekot)
				{
					if(kiekko.bag)
					{
						if(kiekko.nopeus > 3 && kiekko.favourite == true)
						{
							kiekkoLoytyi = true;
							break;
						}
						else
						{
							i++;
						}
					}
				}
				if(kiekkoLoytyi)
				{
					Debug.Log("kiekko löytyi toisella kerralla. kiekko on numero:" + i);
				}
				else
				{
					i = 0;
					foreach(kiekotArray kiekko in kiekot)
					{
						if(kiekko.bag)
						{
							if(kiekko.favourite == true)
							{
								kiekkoLoytyi = true;
								break;
							}
							else
							{
								i++;
							}
						}
					}
					if(kiekkoLoytyi)
					{
						Debug.Log("kiekko löytyi kolmannella kerralla. kiekko on numero:" + i);
					}
					else
					{
						// From here the passes ignore favourites: speed at least nopeus, then
						// above 6, above 3 and above 1, and finally position 0.
						i = 0;
						foreach(kiekotArray kiekko in kiekot)
						{
							if(kiekko.bag)
							{
								if(kiekko.nopeus >= nopeus)
								{
									kiekkoLoytyi = true;
									break;
								}
								else
								{
									i++;
								}
							}
						}
						if(kiekkoLoytyi)
						{
							Debug.Log("kiekko löytyi neljännellä kerralla. kiekko on numero:" + i);
						}
						else
						{
							i = 0;
							foreach(kiekotArray kiekko in kiekot)
							{
								if(kiekko.bag)
								{
									if(kiekko.nopeus > 6)
									{
										kiekkoLoytyi = true;
										break;
									}
									else
									{
										i++;
									}
								}
							}
							if(kiekkoLoytyi)
							{
								Debug.Log("kiekko löytyi viidennellä kerralla. kiekko on numero:" + i);
							}
							else
							{
								i = 0;
								foreach(kiekotArray kiekko in kiekot)
								{
									if(kiekko.bag)
									{
										if(kiekko.nopeus > 3)
										{
											kiekkoLoytyi = true;
											break;
										}
										else
										{
											i++;
										}
									}
								}
								if(kiekkoLoytyi)
								{
									Debug.Log("kiekko löytyi kuudennella kerralla. kiekko on numero:" + i);
								}
								else
								{
									i = 0;
									foreach(kiekotArray kiekko in kiekot)
									{
										if(kiekko.bag)
										{
											if(kiekko.nopeus > 1)
											{
												kiekkoLoytyi = true;
												break;
											}
											else
											{
												i++;
											}
										}
									}
									if(kiekkoLoytyi)
									{
										Debug.Log("kiekko löytyi seitsemännellä kerralla. kiekko on numero:" + i);
									}
									else
									{
										i = 0;
										Debug.Log("kiekko ei löytynyt. kiekko on numero:" + 0);
									}
								}
							}
						}
					}
				}
			}
		}
		// Stored before the call so UsePreviousDisc and Wear address the same bag position later.
		kaytetynKiekonJarjestysnumero = i;
		UseDisc(kiekotBagissa[kaytetynKiekonJarjestysnumero]);
	}
	/// <summary>
	/// Runs the same cascade of searches as DiscToThrow, step for step, and ends in the same
	/// UseDisc call.
	/// </summary>
	public void DiscInBagToThrow(int nopeus)
	{
		i = 0;
		kiekkoLoytyi = false;

		if(nopeus == 0)
		{
			i = 0;
			foreach(kiekotArray kiekko in kiekot)
			{
				if(kiekko.bag)
				{
					if(kiekko.nopeus <= 3 && kiekko.favourite == true)
					{
						kiekkoLoytyi = true;
						break;
					}
					else
					{
						i++;
					}
				}
			}
			if(kiekkoLoytyi)
			{
				Debug.Log("puttikiekko löytyi. kiekko on numero:" + i);
			}
			else
			{
				i = 0;
				foreach(kiekotArray kiekko in kiekot)
				{
					if(kiekko.bag)
					{
						if(kiekko.nopeus <= 5 && kiekko.favourite == true)
						{
							kiekkoLoytyi = true;
							break;
						}
						else
						{
							i++;
						}
					}
				}
				if(kiekkoLoytyi)
				{
					Debug.Log("puttikiekko löytyi toisella kerralla. kiekko on numero:" + i);
				}
				else
				{
					i = 0;
					Debug.Log("puttikiekko ei löytynyt. kiekko on numero:" + 0);
				}
			}
		}
		else
		{
			foreach(kiekotArray kiekko in kiekot)
			{
				if(kiekko.bag)
				{
					if(kiekko.nopeus >= nopeus && kiekko.nopeus <= nopeus+5 && kiekko.favourite == true)
					{
						kiekkoLoytyi = true;
						break;
					}
					else
					{
						i++;
					}
				}
			}
			if(kiekkoLoytyi)
			{
				Debug.Log("kiekko löytyi. kiekko on numero:" + i);
			}
			else
			{
				i = 0;
				foreach(kiekotArray kiekko in kiekot)
				{
					if(kiekko.bag)
					{
						if(kiekko.nopeus > 3 && kiekko.favourite == true)
						{
							kiekkoLoytyi = true;
							break;
						}
						else
						{
							i++;
						}
					}
				}
				if(kiekkoLoytyi)
				{
					Debug.Log("kiekko löytyi toisella kerralla. kiekko on numero:" + i);
				}
				else
				{
					i = 0;
					foreach(kiekotArray kiekko in kiekot)
					{
						if(kiekko.bag)
						{
							if(kiekko.favourite == true)
							{
								kiekkoLoytyi = true;
								break;
							}
							else
							{
								i++;
							}
						}
					}
					if(kiekkoLoytyi)
					{
						Debug.Log("kiekko löytyi kolmannella kerralla. kiekko on numero:" + i);
					}
					else
					{
						i = 0;
						foreach(kiekotArray kiekko in kiekot)
						{
							if(kiekko.bag)
							{
								if(kiekko.nopeus >= nopeus)
								{
									kiekkoLoytyi = true;
									break;
								}
								else
								{
									i++;
								}
							}
						}
						if(kiekkoLoytyi)
						{
							Debug.Log("kiekko löytyi neljännellä kerralla. kiekko on numero:" + i);
						}
						else
						{
							i = 0;
							foreach(kiekotArray kiekko in kiekot)
							{
								if(kiekko.bag)
								{
									if(kiekko.nopeus > 6)
									{
										kiekkoLoytyi = true;
										break;
									}
									else
									{
										i++;
									}
								}
							}
							if(kiekkoLoytyi)
							{
								Debug.Log("kiekko löytyi viidennellä kerralla. kiekko on numero:" + i);
							}
							else
							{
								i = 0;
								foreach(kiekotArray kiekko in kiekot)
								{
									if(kiekko.bag)
									{
										if(kiekko.nopeus > 3)
										{
											kiekkoLoytyi = true;
											break;
										}
										else
										{
											i++;
										}
									}
								}
								if(kiekkoLoytyi)
								{
									Debug.Log("kiekko löytyi kuudennella kerralla. kiekko on numero:" + i);
								}
								else
								{
									i = 0;
									foreach(kiekotArray kiekko in kiekot)
									{
										if(kiekko.bag)
										{
											if(kiekko.nopeus > 1)
											{
												kiekkoLoytyi = true;
												break;
											}
											else
											{
												i++;
											}
										}
									}
									if(kiekkoLoytyi)
									{
										Debug.Log("kiekko löytyi seitsemännellä kerralla. kiekko on numero:" + i);
									}
									else
									{
										i = 0;
										Debug.Log("kiekko ei löytynyt. kiekko on numero:" + 0);
									}
								}
							}
						}
					}
				}
			}
		}
		kaytetynKiekonJarjestysnumero = i;
		UseDisc(kiekotBagissa[kaytetynKiekonJarjestysnumero]);
	}
	/// <summary>
	/// numero indexes kiekot. The 2D preview and the 3D disc are both loaded from Resources by the
	/// prefab name, under the "_valinta" folder and the disc folder respectively.
	/// </summary>
	void UseDisc(int numero)
	{
		kiekonNimi.text = kiekot[numero].muovi + "\n" + kiekot[numero].nimi;
		NGUITools.DestroyChildren(kiekkovalinta.transform);

		GameObject kiekkoValintaPrefab = (GameObject)Resources.Load("Prefabs/kiekot/_valinta/" + kiekot[numero].prefab);
		GameObject kiekkoValinta = NGUITools.AddChild(kiekkovalinta, kiekkoValintaPrefab);
		kiekkoValinta.transform.localScale = new Vector3(0.55f,0.55f,0.55f);
		kiekkoValinta.name = kiekot[numero].nimi;

		if(kiekkoValinta.transform.Find("kuva"))
		{kiekkoValinta.transform.Find("kuva").GetComponent<UISprite>().color = HexToColor(kiekot[numero].vari);}
		if(kiekkoValinta.transform.Find("stamp"))
		{kiekkoValinta.transform.Find("stamp").GetComponent<UISprite>().color = HexToColor(kiekot[numero].stamp);}
		if(kiekkoValinta.transform.Find("logo"))
		{kiekkoValinta.transform.Find("logo").GetComponent<UISprite>().color = HexToColor(kiekot[numero].stamp);}

		// The previous disc's visuals are removed, but the collider, roller collider and trail
		// children are kept on the Kiekko object.
		foreach (Transform child in Kiekko.transform)
		 {
			 if(child.name != "colliders" && child.name != "rollerColliders" && child.name != "trail")
			 {
				 Destroy(child.gameObject);
			 }
		}

		GameObject go = (GameObject)Resources.Load("Prefabs/kiekot/" + kiekot[numero].prefab);
		GameObject kiekko = (GameObject)Instantiate(go);
		kiekko.name = kiekot[numero].nimi;
		
		kiekkoPrefabTransform = kiekko.transform;
		// The new disc is parented under kiekkoTransform, and its local position, rotation and
		// scale are reset so it sits exactly on the holder.
		kiekkoPrefabTransform.parent = kiekkoTransform;
		kiekkoPrefabTransform.localPosition = new Vector3(0, 0, 0);
		kiekkoPrefabTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		kiekkoPrefabTransform.localScale = new Vector3(1, 1, 1);

		kiekonVari = HexToColor(kiekot[numero].vari);
		// Colours go to the shader through the _echoRGBA vector with alpha forced to 1, on the
		// mesh and on its stamp child.
		kiekkoPrefabTransform.FindChild("mesh").renderer.material.SetVector("_echoRGBA",new Vector4(kiekonVari.r, kiekonVari.g, kiekonVari.b, 1));
		kiekonStampVari = HexToColor(kiekot[numero].stamp);
		kiekkoPrefabTransform.FindChild("mesh/stamp").renderer.material.SetVector("_echoRGBA",new Vector4(kiekonStampVari.r, kiekonStampVari.g, kiekonStampVari.b, 1));

		kiekkoTransform.localPosition = new Vector3(0, 0, 0);
		kiekkoTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		kiekkoTransform.localScale = new Vector3(1, 1, 1);
		// jos kiekko on kulunut
		if(kiekot[numero].wear/kiekot[numero].durability < 1.0f)
		{
			kiekkoPrefabTransform.GetComponent<kiekonTiedot>().discTurnEffect -= (kiekot[numero].wear/kiekot[numero].durability)*0.02f;
			kiekkoPrefabTransform.GetComponent<kiekonTiedot>().discFadeEffect -=  (kiekot[numero].wear/kiekot[numero].durability)*1f;
		}
		else
		{
			kiekkoPrefabTransform.GetComponent<kiekonTiedot>().discTurnEffect -=  0.02f;
			kiekkoPrefabTransform.GetComponent<kiekonTiedot>().discFadeEffect -= 1.0f;
		}
		
		// Started last, after the new prefab and its adjusted values are in place.
		StartCoroutine(Kiekko.uusiKiekko());

	}
	void Update () 
    {
		// Debug builds only; GetKey is true on every frame the key is held, so these run
		// repeatedly while it is held down.
		if(Debug.isDebugBuild && Input.GetKey(KeyCode.Alpha0))
		{
			ES2.Delete("kiekot?encrypt=true&password=kiekot");
			
		}
		if(Debug.isDebugBuild && Input.GetKey(KeyCode.Alpha1))
		{
			// Adds one wear per held frame to the current bag disc and saves it immediately.
			kiekot[kiekotBagissa[kaytetynKiekonJarjestysnumero]].wear += 1f;
			UpdateDiscs();
		}
	}
	/// <summary>
	/// Changes only the in-memory value of the current bag disc; UpdateWear must run for it to be
	/// saved and shown.
	/// </summary>
	public void Wear(int wear)
	{
		kiekot[kiekotBagissa[kaytetynKiekonJarjestysnumero]].wear += wear;
	}
	/// <summary>
	/// The order matters: UpdateDiscs rewrites KiekotTemp from kiekot first, because
	/// drawUiOmatKiekot clears kiekot and reparses from KiekotTemp, which would otherwise discard
	/// the new wear.
	/// </summary>
	public void UpdateWear()
	{
		UpdateDiscs();
		drawUiOmatKiekot();
	}
	/// <summary>
	/// Saves the current favourite and bag flags without redrawing the grid or rebuilding
	/// kiekotBagissa.
	/// </summary>
	public void FavouriteBagToggle()
	{
		UpdateDiscs();
	}
	void UpdateDiscs()
	{
		KiekotTemp.Clear();
		foreach(kiekotArray kiekko in kiekot)
		{
			// Speed is padded to two digits so the string sort orders by speed: "04" sorts before
			// "12", whereas unpadded "4" would sort after "12".
			KiekotTemp.Add(kiekko.nopeus.ToString("00") + "," 
				           + kiekko.tyyppi + "," 
				           + kiekko.muovi + "," 
				           + kiekko.nimi + "," 
				           + kiekko.prefab + "," 
				           + kiekko.paino + "," 
				           + kiekko.jarjestys + "," 
				           + kiekko.vari + "," 
				           + kiekko.stamp + "," 
				           + kiekko.wear + "," 
				           + kiekko.durability + "," 
				           + kiekko.favourite + "," 
				           + kiekko.bag);
		}
		// Sorting the full strings puts discs in speed order, and equal speeds are then ordered by
		// the fields that follow.
		KiekotTemp.Sort(nopeudenMukaan);

		ES2.Save(KiekotTemp, "kiekot?encrypt=true&password=kiekot");
		pelaajanKiekot = ES2.LoadList<string>("kiekot?encrypt=true&password=kiekot");
	}

	public void BuyDisc(string nopeus, string tyyppi, string muovi, string nimi, string prefab, string paino, string vari, string stamp, string wear, string durability, string favourite, string bag)
	{
		// lisää ostettu kiekko
		KiekotTemp = pelaajanKiekot;
		// jarjestys is the list count before the add, so with 3 owned discs the new one gets 3,
		// which equals kiekot.Count-1 after the redraw and marks it as the last bought.
		KiekotTemp.Add(nopeus + "," + tyyppi + "," + muovi + "," + nimi + "," + prefab + "," + paino + "," + KiekotTemp.Count + "," + vari + "," + stamp + "," + wear + "," + durability + "," + favourite + "," + bag);
		drawUiOmatKiekot() ;
		// The null check skips the call when no handler is subscribed.
		if (OnDiscBought != null) 
		{
			OnDiscBought(viimeksiOstetunKiekonJarjestysNumero);
		}
	}
	public void drawUiOmatKiekot()
	{
		// Sorting and saving happen before parsing, so kiekot indexes and numero values always
		// follow the sorted order of the saved strings.
		kiekot.Clear();
		KiekotTemp.Sort(nopeudenMukaan);
		ES2.Save(KiekotTemp, "kiekot?encrypt=true&password=kiekot");
		pelaajanKiekot = ES2.LoadList<string>("kiekot?encrypt=true&password=kiekot");
		kiekotBagissa.Clear();
		foreach(string kiekot in pelaajanKiekot)
		{
			string[] temp = kiekot.Split(',');
			// Each string holds one disc's 13 fields, so this loop normally runs once; a
			// non-numeric speed, weight or order field, or a non-boolean flag, makes Parse throw.
			for(int i = 0; i < temp.Length; i += 13)
			{
				this.kiekot.Add(new kiekotArray());
				this.kiekot[j].numero = j;
				this.kiekot[j].nopeus = Int32.Parse(temp[i]);
				this.kiekot[j].tyyppi = temp[i+1];
				this.kiekot[j].muovi = temp[i+2];
				this.kiekot[j].nimi = temp[i+3];
				this.kiekot[j].prefab = temp[i+4];
				this.kiekot[j].paino = Int32.Parse(temp[i+5]);
				this.kiekot[j].jarjestys = Int32.Parse(temp[i+6]);
				this.kiekot[j].vari = temp[i+7];
				this.kiekot[j].stamp = temp[i+8];
				this.kiekot[j].wear = float.Parse(temp[i+9]);
				this.kiekot[j].durability = float.Parse(temp[i+10]);
				this.kiekot[j].favourite = bool.Parse(temp[i+11]);
				this.kiekot[j].bag = bool.Parse(temp[i+12]);
			}
			// j counts strings, so the disc parsed from string n gets numero n.
			j++;
		}

		// Reset here so the next call starts parsing from row 0 again.
		j = 0;
		NGUITools.DestroyChildren(kiekotUiGrid.transform);
		foreach(kiekotArray kiekko in kiekot)
		{
			if(kiekko.bag)
			{
				// Filled for every disc with bag set, whatever the game state.
				kiekotBagissa.Add(kiekko.numero);
			}
			// printataan omat kiekot
			if(peli.state == Peli.State.Alkuvalikko || peli.state == Peli.State.Valikko || peli.state == Peli.State.Tulos)
			{
				// In the Alkuvalikko, Valikko and Tulos states every owned disc gets a grid item.
				GameObject guiKiekkoPrefab1 = (GameObject)Resources.Load("Prefabs/kiekot/_ui/" + kiekko.prefab);
				GameObject kiekkoUi1 = NGUITools.AddChild(kiekotUiGrid.gameObject, guiKiekkoPrefab1);
				kiekkoUi1.name = kiekko.prefab;
				kiekkoUi1.transform.FindChild("paino").GetComponent<UILabel>().text = kiekko.paino + " g";
				// Example: a newly bought disc with jarjestys 3 among 4 discs that sorts to numero
				// 1 sets the value to 2.
				if(kiekko.jarjestys == kiekot.Count-1)
				{
					viimeksiOstetunKiekonJarjestysNumero = kiekko.numero+1;
				}
				if(kiekkoUi1.transform.Find("kiekko/kuva"))
				{kiekkoUi1.transform.Find("kiekko/kuva").GetComponent<UISprite>().color = HexToColor(kiekko.vari);}
				if(kiekkoUi1.transform.Find("kiekko/stamp"))
				{kiekkoUi1.transform.Find("kiekko/stamp").GetComponent<UISprite>().color = HexToColor(kiekko.stamp);}
				if(kiekkoUi1.transform.Find("kiekko/logo"))
				{kiekkoUi1.transform.Find("kiekko/logo").GetComponent<UISprite>().color = HexToColor(kiekko.stamp);}
				// The slider shows the wear ratio, for example 250/1000 as 0.25.
				if(kiekkoUi1.transform.Find("wear"))
				{kiekkoUi1.transform.Find("wear").GetComponent<UISlider>().value = kiekko.wear/kiekko.durability;}
				if(kiekkoUi1.transform.Find("favourite"))
				{
					// Each toggle gets a back-reference and the disc's numero so it can address
					// this disc in kiekot.
					kiekkoUi1.transform.Find("favourite").GetComponent<UIToggleFavourite>().kiekot = this;
					kiekkoUi1.transform.Find("favourite").GetComponent<UIToggleFavourite>().numero = kiekko.numero;
					if(kiekko.favourite)
					{
						kiekkoUi1.transform.Find("favourite").GetComponent<UIToggleFavourite>().value = true;
					}
					else
					{
						kiekkoUi1.transform.Find("favourite").GetComponent<UIToggleFavourite>().value = false;
					}
				}
				if(kiekkoUi1.transform.Find("bag"))
				{
					kiekkoUi1.transform.Find("bag").GetComponent<UIToggleBag>().kiekot = this;
					kiekkoUi1.transform.Find("bag").GetComponent<UIToggleBag>().numero = kiekko.numero;
					if(kiekko.bag)
					{
						kiekkoUi1.transform.Find("bag").GetComponent<UIToggleBag>().value = true;
					}
					else
					{
						kiekkoUi1.transform.Find("bag").GetComponent<UIToggleBag>().value = false;
					}
				}
			}
			else if(peli.state == Peli.State.Peli || peli.state == Peli.State.Kierros)
			{
				// In the Peli and Kierros states only in-bag discs are drawn, which keeps grid
				// positions aligned with kiekotBagissa for useDiscButtonClick.
				if(kiekko.bag)
				{
					GameObject guiKiekkoPrefab1 = (GameObject)Resources.Load("Prefabs/kiekot/_ui/" + kiekko.prefab);
					GameObject kiekkoUi1 = NGUITools.AddChild(kiekotUiGrid.gameObject, guiKiekkoPrefab1);
					kiekkoUi1.name = kiekko.prefab;
					kiekkoUi1.transform.FindChild("paino").GetComponent<UILabel>().text = kiekko.paino + " g";
					if(kiekko.jarjestys == kiekot.Count-1)
					{
						viimeksiOstetunKiekonJarjestysNumero = kiekko.numero+1;
					}
					if(kiekkoUi1.transform.Find("kiekko/kuva"))
					{kiekkoUi1.transform.Find("kiekko/kuva").GetComponent<UISprite>().color = HexToColor(kiekko.vari);}
					if(kiekkoUi1.transform.Find("kiekko/stamp"))
					{kiekkoUi1.transform.Find("kiekko/stamp").GetComponent<UISprite>().color = HexToColor(kiekko.stamp);}
					if(kiekkoUi1.transform.Find("kiekko/logo"))
					{kiekkoUi1.transform.Find("kiekko/logo").GetComponent<UISprite>().color = HexToColor(kiekko.stamp);}
					if(kiekkoUi1.transform.Find("wear"))
					{kiekkoUi1.transform.Find("wear").GetComponent<UISlider>().value = kiekko.wear/kiekko.durability;}
					if(kiekkoUi1.transform.Find("favourite"))
					{
						kiekkoUi1.transform.Find("favourite").GetComponent<UIToggleFavourite>().kiekot = this;
						kiekkoUi1.transform.Find("favourite").GetComponent<UIToggleFavourite>().numero = kiekko.numero;
						if(kiekko.favourite)
						{
							kiekkoUi1.transform.Find("favourite").GetComponent<UIToggleFavourite>().value = true;
						}
						else
						{
							kiekkoUi1.transform.Find("favourite").GetComponent<UIToggleFavourite>().value = false;
						}
					}
					if(kiekkoUi1.transform.Find("bag"))
					{
						kiekkoUi1.transform.Find("bag").GetComponent<UIToggleBag>().kiekot = this;
						kiekkoUi1.transform.Find("bag").GetComponent<UIToggleBag>().numero = kiekko.numero;
						if(kiekko.bag)
						{
							kiekkoUi1.transform.Find("bag").GetComponent<UIToggleBag>().value = true;
						}
						else
						{
							kiekkoUi1.transform.Find("bag").GetComponent<UIToggleBag>().value = false;
						}
					}
				}
				
			}
		}
		// printataan "osta kiekkoja"
		GameObject guiKiekkoPrefab2 = (GameObject)Resources.Load("Prefabs/kiekot/_ui/kauppa" );
		// The shop item is always appended after the owned discs, so it is the last grid child
		// after Reposition.
		GameObject kiekkoUi2 = (GameObject)Instantiate(guiKiekkoPrefab2);
		kiekkoUi2.name = "kauppa";
		kiekkoUi2.transform.parent = kiekotUiGrid.transform;
		kiekkoUi2.transform.localScale = new Vector3(1, 1, 1);

		kiekotUiGrid.Reposition();
	}

	/// <summary>
	/// Swaps each slot i with a random slot from i to n-1, shuffling the given list in place; the
	/// return value is that same list.
	/// </summary>
	public static List<Valmistajat> shuffle(List<Valmistajat> aList)
	{
		System.Random _random = new System.Random();
		
		Valmistajat myGO;
		
		int n = aList.Count;
		for (int i = 0; i < n; i++)
		{
			// NextDouble is below 1, so r stays between i and n-1; with n 5 and i 2 it is 2, 3 or
			// 4.
			int r = i + (int)(_random.NextDouble() * (n - i));
			myGO = aList[r];
			aList[r] = aList[i];
			aList[i] = myGO;
		}
		
		return aList;
	}
	/// <summary>
	/// Culture-sensitive string comparison of whole disc strings, which orders them by their
	/// zero-padded speed prefix first.
	/// </summary>
	private static int nopeudenMukaan(string o1, string o2)
	{
		return o1.CompareTo(o2);
	}  
	/// <summary>
	/// Reads the first six characters as red, green and blue hex byte pairs; "ff8000" gives 1,
	/// 128/255 and 0 with alpha 1, and a string shorter than six characters makes Substring throw.
	/// </summary>
	Color HexToColor (string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		
		float _r = r/255f;
		float _g = g/255f;
		float _b = b/255f;
		
		return new Color(_r, _g, _b, 1.0f);
	}
    
}
