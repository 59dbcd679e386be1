/*
 * Runs one upgradeable item on the upgrade screen. Start reads the item's current upgrade level
 * from CreamData for the product kind in _type9 and shows the matching sprites. It then uses
 * LoadInfo to fetch the next rank's price, gem price, unlock level and recommend flag from the
 * UpgradeIceCream SQLite table. It tints the price tag by the open level and by whether coins plus
 * converted gems cover the cost. ClickButton opens either the shared locked-info popup or the
 * SetInforProduct9 popup, which OnShowPopupUpgrade fills with current and next values through
 * ShowInfo. ShowConvertPopup's confirm callback calls infoProduct.Upgrade, so OnShowPopupUpgrade
 * must have run first, and updateGrade reruns Start to refresh everything.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.IO;
using System;


public class DragProductUpgrade9 : MonoBehaviour
	{
		/// <summary>
		/// Used only by ShowConvertPopup, which fills it, shows it and sets its confirm callback.
		/// </summary>
		public UIPopupNotEnough uiPopupNotEnough;
		/// <summary>
		/// Rebuilt by every ConnectDB call, so it always reflects the current platform before a
		/// connection is made.
		/// </summary>
		private string path = string.Empty;

		/// <summary>
		/// Start indexes the array for the current _type9 with i from 0 to 2, so that array needs
		/// at least three elements; arrays for other product kinds are never touched.
		/// </summary>
		[SerializeField] private GameObject[] WafflePan;
		[SerializeField] private GameObject[] WaffleDish;
		[SerializeField] private GameObject[] Waffle;
		[SerializeField] private GameObject[] CreamWaffle;
		[SerializeField] private GameObject[] Sauce;
		[SerializeField] private GameObject[] Cherry;
		[SerializeField] private GameObject[] CookieDough;
		[SerializeField] private GameObject[] CookiePan;
		[SerializeField] private GameObject[] CookieDish;
		[SerializeField] private GameObject[] CreamCookie;
		[SerializeField] private GameObject[] Chocolate;
		[SerializeField] private GameObject[] Sprinkes;
		[SerializeField] private GameObject[] BeerMachine;
		[SerializeField] private GameObject[] Beer;
		/// <summary>
		/// Inspector value until LoadInfo overwrites it with column 3 of the next rank's row; once
		/// the item is at level 3, LoadInfo is skipped and the last value stays.
		/// </summary>
		public  int    levelUnlock;
		public  bool   unlock;
		/// <summary>
		/// LoadInfo sets this from column 4, but Start assigns the localized text right after
		/// LoadInfo, so the localized name is what ClickButton and the popup show.
		/// </summary>
		private string _nameItem;
		public GameObject popupInfo;
	    public int       idProduct;
		/// <summary>
		/// Connection, command and reader are replaced on every LoadInfo or ShowInfo call, and
		/// those methods close the reader and then the connection before returning.
		/// </summary>
		public SqliteConnection _conn;
		public SqliteCommand    _cmd;
		public SqliteDataReader _reader;
		/// <summary>
		/// Its parent's Image is the price tag background that SetStatusActive, SetStatusDeacive
		/// and SetStatusRecoment swap.
		/// </summary>
		public  Text     txtPrice;
		/// <summary>
		/// For the pan and beer machine kinds, txt1 and txt2 get the level numbers and txt3 and
		/// txt4 get column 2 of those ranks; the other kinds use only txt1 and txt2 for column 2
		/// values.
		/// </summary>
		public  Text     txt1;
		public  Text     txt2;
		public  Text     txt3;
		public  Text     txt4;
		public  GameObject objPrice;
    	public GameObject recoment;
		/// <summary>
		/// Assigned only in OnShowPopupUpgrade; ShowConvertPopup's confirm callback depends on that
		/// assignment.
		/// </summary>
		private SetInforProduct9 infoProduct;
		public  Product_Type9    _type9;
		public Image coinIcon;
		public GameObject iconBest;
		public AnimationButton animate;

		/// <summary>
		/// Set to true only inside the convert confirm callback; nothing in this class sets it
		/// back.
		/// </summary>
		public bool isBuyConvert;
		/// <summary>
		/// Column 7 of the next rank's row; the value 1 turns on the recoment object and the
		/// recommend tag styling in Start and updateState.
		/// </summary>
		public int indexRecoment;
		
		/// <summary>
		/// Chooses the data folder on desktop and the persistent folder on Android, and copies the
		/// packaged database there if no file exists yet. A path saved in PlayerPrefs under the
		/// shown key wins over the default when its file exists. Any exception is caught and
		/// logged, not rethrown.
		/// </summary>
		public  void ConnectDB()
		{
			try
			{
				if (Application.platform != RuntimePlatform.Android)
				{
					path = Application.dataPath + "/" + GameConstan.dataName;
				}
				else
				{
					path = Application.persistentDataPath + "/" + GameConstan.dataName;

				}
				if (!File.Exists(path))
				{
					// The jar:file URL with "!/assets/" reads from inside the Android package's
					// assets, which File APIs cannot open directly, so WWW is used to fetch the
					// bytes.
					WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
					// Spins until the load finishes so load.bytes is complete before it is written
					// to disk.
					while (!load.isDone)
					{
					}
					File.WriteAllBytes(path, load.bytes);
				}
				if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
				{
					_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
				}
				else
				{
					_conn = new SqliteConnection("URI=file:" + path);
				}

				_conn.Open();
			}
			catch (Exception rt)
			{
				Debug.Log(rt.ToString());
			}

		}
		/// <summary>
		/// Set from columns 5 and 6 by LoadInfo; they are 0 on first Start and otherwise keep the
		/// last loaded values when no next rank is queried.
		/// </summary>
		private int price;
		private int priceGem;
		/// <summary>
		/// Pans and dishes are counts: with a value of 2, slots 0 and 1 show and slot 2 hides, then
		/// rank 3 is loaded. The other kinds are tiers: only slot level-1 shows, so SauceUp 2 shows
		/// Sauce[1] with sprite "sauce2". Level 0 shows none and loads rank 1. Level 3 or above
		/// hides the price and shows iconBest.
		/// </summary>
		private void Start()
		{
			switch (_type9)
			{
				case Product_Type9.WafflePan:
					// Kept in the GameSetting static so OnShowPopupUpgrade later reads the same
					// count.
					GameSetting.Round_Pan_Num = CreamData.GetValues("PanWaffle");
					for (int i = 0; i < 3; i++)
					{
						if (i < GameSetting.Round_Pan_Num)
						{
							WafflePan[i].SetActive(true);
							WafflePan[i].GetComponent<Image>().sprite = LoadImage("pan-waffle");
						}
						else
						{
							WafflePan[i].SetActive(false);
						}

					}
					if (GameSetting.Round_Pan_Num < 3)
					{
						// Queries the next rank, which is the count plus one, so the price shown
						// is for the next purchase.
						LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
					}
					else
					{
						// At the cap no row is queried; iconBest being active is what ClickButton
						// later checks to ignore clicks.
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					// Runs after LoadInfo so the localized name replaces the database name from
					// column 4.
					_nameItem = LocalizationText.GetText("item107");

					break;

				case Product_Type9.CookiePan:
					GameSetting.Square_Pan_Num = CreamData.GetValues("PanCookie");
					for (int i = 0; i < 3; i++)
					{
						if (i < GameSetting.Square_Pan_Num)
						{
							CookiePan[i].SetActive(true);
							CookiePan[i].GetComponent<Image>().sprite = LoadImage("pan-cookie");
						}
						else
						{
							CookiePan[i].SetActive(false);
						}

					}
					if (GameSetting.Square_Pan_Num < 3)
					{
						LoadInfo(idProduct, GameSetting.Square_Pan_Num + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item108");
					break;

				case Product_Type9.WaffleDish:
					GameSetting.Dish_Bugger_Num = CreamData.GetValues("DishWaffle");
					for (int i = 0; i < 3; i++)
					{
						if (i < GameSetting.Dish_Bugger_Num)
						{
							WaffleDish[i].SetActive(true);
							WaffleDish[i].GetComponent<Image>().sprite = LoadImage("dish-waffle");
						}
						else
						{
							WaffleDish[i].SetActive(false);
						}

					}
					if (GameSetting.Dish_Bugger_Num < 3)
					{
						LoadInfo(idProduct, GameSetting.Dish_Bugger_Num + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item105");
					break;

				case Product_Type9.CookieDish:
					GameSetting.Dish_Hotdog_Num = CreamData.GetValues("DishCookie");
					for (int i = 0; i < 3; i++)
					{
						if (i < GameSetting.Dish_Hotdog_Num)
						{
							CookieDish[i].SetActive(true);
							CookieDish[i].GetComponent<Image>().sprite = LoadImage("dish-cookie");
						}
						else
						{
							CookieDish[i].SetActive(false);
						}

					}
					if (GameSetting.Dish_Hotdog_Num < 3)
					{
						LoadInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item106");
					break;
				
				case Product_Type9.Waffle:
					CreamData.WaffleUp = CreamData.GetValues("WaffleUp");
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.WaffleUp - 1)
						{
							Waffle[i].SetActive(true);
							// The sprite key is the base name with the tier number appended,
							// looked up through LoadImage; a missing key gives a null sprite.
							Waffle[i].GetComponent<Image>().sprite = LoadImage("waffle-bowl" + CreamData.WaffleUp);
						}
						else
						{
							Waffle[i].SetActive(false);
						}
					}
					if (CreamData.WaffleUp < 3)
					{
						LoadInfo(idProduct, CreamData.WaffleUp + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item111");

					break;
				
				case Product_Type9.CreamWaffle:
					CreamData.CreamWaffleUp = CreamData.GetValues("CreamWaffleUp");
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.CreamWaffleUp - 1)
						{
							CreamWaffle[i].SetActive(true);
							CreamWaffle[i].GetComponent<Image>().sprite = LoadImage("cream" + CreamData.CreamWaffleUp);
						}
						else
						{
							CreamWaffle[i].SetActive(false);
						}
					}
					if (CreamData.CreamWaffleUp < 3)
					{
						LoadInfo(idProduct, CreamData.CreamWaffleUp + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					
					_nameItem = LocalizationText.GetText("item112");
					break;
				
				
				case Product_Type9.CookieDough:
					CreamData.CookieUp = CreamData.GetValues("CookieUp");
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.CookieUp - 1)
						{
							CookieDough[i].SetActive(true);
							CookieDough[i].GetComponent<Image>().sprite = LoadImage("btnCookie" + CreamData.CookieUp);
						}
						else
						{
							CookieDough[i].SetActive(false);
						}
					}
					if (CreamData.CookieUp < 3)
					{
						LoadInfo(idProduct, CreamData.CookieUp + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item109");
					break;
				
				
				case Product_Type9.Sauce:
					CreamData.SauceUp = CreamData.GetValues("SauceUp");
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.SauceUp - 1)
						{
							Sauce[i].SetActive(true);
							Sauce[i].GetComponent<Image>().sprite = LoadImage("sauce" + CreamData.SauceUp);
						}
						else
						{
							Sauce[i].SetActive(false);
						}
					}
					if (CreamData.SauceUp < 3)
					{
						LoadInfo(idProduct, CreamData.SauceUp + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item116");
					break;
				
				case Product_Type9.Cherry:
					CreamData.CherryUp = CreamData.GetValues("CherryUp");
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.CherryUp - 1)
						{
							Cherry[i].SetActive(true);
							Cherry[i].GetComponent<Image>().sprite = LoadImage("cherry" + CreamData.CherryUp);
						}
						else
						{
							Cherry[i].SetActive(false);
						}
					}
					if (CreamData.CherryUp < 3)
					{
						LoadInfo(idProduct, CreamData.CherryUp + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item117");
					break;
				
				case Product_Type9.Beer:
					CreamData.BeerUp = CreamData.GetValues("BeerUp");
					
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.BeerUp - 1)
						{
							Beer[i].SetActive(true);
							Beer[i].GetComponent<Image>().sprite = LoadImage("beer" + CreamData.BeerUp);
						}
						else
						{
							Beer[i].SetActive(false);
						}
					}
					if (CreamData.BeerUp < 3)
					{
						LoadInfo(idProduct, CreamData.BeerUp + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					
					
					
					_nameItem = LocalizationText.GetText("item119");
					break;
				
				case Product_Type9.BeerMachine:
					CreamData.BeerMachineUp = CreamData.GetValues("BeerMachineUp");
					for (int i = 0; i < 3; i++)
					{
						if (i  == CreamData.BeerMachineUp - 1)
						{
							
							BeerMachine[i].SetActive(true);
							BeerMachine[i].GetComponent<Image>().sprite = LoadImage("beer-machine" + CreamData.BeerMachineUp);
						}
						else
						{
							BeerMachine[i].SetActive(false);
						}
					}
					if (CreamData.BeerMachineUp < 3)
					{
						LoadInfo(idProduct, CreamData.BeerMachineUp + 1 );
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item118");
					break;

				case Product_Type9.CreamCookie:
					CreamData.CreamCookieUp = CreamData.GetValues("CreamCookieUp");
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.CreamCookieUp - 1)
						{
							CreamCookie[i].SetActive(true);
							CreamCookie[i].GetComponent<Image>().sprite = LoadImage("cream-cookie" + CreamData.CreamCookieUp);
						}
						else
						{
							CreamCookie[i].SetActive(false);
						}
					}
					if (CreamData.CreamCookieUp < 3)
					{
						LoadInfo(idProduct, CreamData.CreamCookieUp + 1 );
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item113");
					break;

				case Product_Type9.Chocolate:
					CreamData.ChocolateUp = CreamData.GetValues("ChocolateUp");
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.ChocolateUp - 1)
						{
							Chocolate[i].SetActive(true);
							Chocolate[i].GetComponent<Image>().sprite = LoadImage("chocolate" + CreamData.ChocolateUp);
						}
						else
						{
							Chocolate[i].SetActive(false);
						}
					}
					if (CreamData.ChocolateUp < 3)
					{
						LoadInfo(idProduct, CreamData.ChocolateUp + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item115");
					break;
				
				
				case Product_Type9.Sprinkes:
					CreamData.SprinkesUp = CreamData.GetValues("SprinkesUp");
					for (int i = 0; i < 3; i++)
					{
						if (i == CreamData.SprinkesUp - 1)
						{
							Sprinkes[i].SetActive(true);
							Sprinkes[i].GetComponent<Image>().sprite = LoadImage("sprinkes" + CreamData.SprinkesUp);
						}
						else
						{
							Sprinkes[i].SetActive(false);
						}
					}
					
					if (CreamData.SprinkesUp < 3)
					{
						LoadInfo(idProduct, CreamData.SprinkesUp + 1);
					}
					else
					{
						objPrice.SetActive(false);
						iconBest.SetActive(true);
					}
					_nameItem = LocalizationText.GetText("item114");
					break;
					
			}
			
			// Checks in three steps: the level gate, then the gem price alone, then coins plus
			// leftover gems converted at exchangeRate. For example, with 300 coins, 10 gems,
			// priceGem 2 and a rate of 10, gemToCoin is 80; a price of 400 fails because 380 <
			// 400, so the tag greys out.
			if(GameConstan.GetLevelOpen()>=levelUnlock)
			{
				unlock = true;
				// Active styling is applied first so the affordability checks below can override
				// it with SetStatusDeacive.
				SetStatusActive();
				int cCoin = GameConstan.GetCoin();

				if (GameConstan.GetGem() < priceGem)
				{
					SetStatusDeacive();
				}
				else
				{
					// Values the gems left after paying priceGem in coins.
					var gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
					var gemQuantity = (price - cCoin) / GameConstan.exchangeRate;

					if (cCoin + gemToCoin < price)
					{
						SetStatusDeacive();
					}

				}
			}
			else 
			{
				SetStatusDeacive();
				unlock = false;
				// A locked item also loses its button animation; updateState disables it the same
				// way, and nothing here turns it back on.
				animate.enabled = false;
			} 
			// Applied last, so a recommended item gets the recommend tag even when the checks
			// above chose the disabled look.
			if(indexRecoment==1)
			{
			recoment.SetActive(true);
			SetStatusRecoment();
			}
			else
			{
			recoment.SetActive(false);
			}

		}

		/// <summary>
		/// Binds id and rank as parameters and reads every matching row, so if several match, the
		/// last one wins. If none match, the fields and txtPrice keep their earlier values. Takes
		/// price from column 5, the unlock level from 3, the name from 4, the gem price from 6 and
		/// the recommend flag from 7.
		/// </summary>
		protected void LoadInfo(int id, int index)
		{
			ConnectDB();
			string Query = "select * from UpgradeIceCream where IdProduct=@id and Rank=@rank";
			_cmd     = new SqliteCommand(Query, _conn);
			_cmd.Parameters.AddWithValue("@id", id);
			_cmd.Parameters.AddWithValue("@rank", index);
			_reader  = _cmd.ExecuteReader();
			while (_reader.Read())
			{
				txtPrice.text = _reader.GetInt32(5).ToString();
				price         = _reader.GetInt32(5);
				levelUnlock   = _reader.GetInt32(3);
				_nameItem     = _reader.GetString(4);
				priceGem      = _reader.GetInt32(6);
				indexRecoment = _reader.GetInt32(7);
			}

			_reader.Close();
			_conn.Close();
		}

		/// <summary>
		/// Clicks do nothing while UpgradeManage.isEffectUpgrade is set. A locked item opens the
		/// shared info popup titled with _nameItem. A maxed item, marked by iconBest, does nothing.
		/// Otherwise the upgrade popup opens with a click sound.
		/// </summary>
		public void ClickButton()
		{
			if (UpgradeManage.isEffectUpgrade)
			{
				return;
			}
			if (!unlock)
			{
				UpgradeManage.intance.PopupInfo.SetActive(true);
				UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
			}
			else
			{
				if (iconBest.active)
				{
					return;
				}
				else
				{
					OnShowPopupUpgrade();
					SoundManager.instance.SoundButtonClick();
				}
			}
		}

		/// <summary>
		/// Hands this component, price, gem price, id and name to the SetInforProduct9 popup, then
		/// fills the texts for the current and next rank. setNew is parsed from the next rank's
		/// column 2 text. The two dish branches leave setNew as the popup already held it.
		/// </summary>
		private void OnShowPopupUpgrade()
		{
			
			infoProduct               = popupInfo.GetComponent<SetInforProduct9>();
			infoProduct.dragProduct   = this;
			infoProduct._price        = price;
			infoProduct._priceGem     = priceGem;
			infoProduct.idProductItem = idProduct;
			infoProduct.nameItem.text = _nameItem;
			switch (_type9)
			{
				case Product_Type9.WafflePan:
					infoProduct._typeName = _type9;
					txt1.text             = GameSetting.Round_Pan_Num.ToString();
					txt2.text             = (GameSetting.Round_Pan_Num + 1).ToString();
					ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
					ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
					// int.Parse expects ShowInfo to have written a number; if no row matched, txt4
					// keeps whatever text it had before.
					infoProduct.setNew = int.Parse(txt4.text);
					break;

				case Product_Type9.CookiePan:
					infoProduct._typeName = _type9;
					txt1.text             = GameSetting.Square_Pan_Num.ToString();
					txt2.text             = (GameSetting.Square_Pan_Num + 1).ToString();
					ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt3);
					ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
					infoProduct.setNew = int.Parse(txt4.text);
					break;

				case Product_Type9.WaffleDish:
					infoProduct._typeName = _type9;
					// Dishes show column 2 of the current and next rank directly in txt1 and txt2,
					// with no level numbers.
					ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, txt1);
					ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
					break;

				case Product_Type9.CookieDish:
					infoProduct._typeName = _type9;
					ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
					ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
					break;
				
				case Product_Type9.Waffle:
					infoProduct._typeName = _type9;
					// Level 0 skips the query and shows "0" as the current value; the next value
					// still comes from rank 1.
					if (CreamData.WaffleUp > 0)
					{
						ShowInfo(idProduct, CreamData.WaffleUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.WaffleUp + 1, txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
				
				
				case Product_Type9.CookieDough:
					infoProduct._typeName = _type9;
					if (CreamData.CookieUp > 0)
					{
						ShowInfo(idProduct, CreamData.CookieUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.CookieUp + 1, txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
				
				
				case Product_Type9.Sauce:
					infoProduct._typeName = _type9;
					if (CreamData.SauceUp > 0)
					{
						ShowInfo(idProduct, CreamData.SauceUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.SauceUp + 1 , txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
				
				case Product_Type9.Cherry:
					infoProduct._typeName = _type9;
					if (CreamData.CherryUp > 0)
					{
						ShowInfo(idProduct, CreamData.CherryUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.CherryUp + 1 , txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
				
				case Product_Type9.Beer:
					infoProduct._typeName = _type9;
					if (CreamData.BeerUp > 0)
					{
						ShowInfo(idProduct, CreamData.BeerUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.BeerUp + 1 , txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
				
				case Product_Type9.BeerMachine:
					infoProduct._typeName = _type9;
					// Like the pans, setNew here is the next row's value from txt4, the new drink
					// time.
					txt1.text             = CreamData.BeerMachineUp.ToString();
					txt2.text             = (CreamData.BeerMachineUp + 1).ToString();
					ShowInfo(idProduct, CreamData.BeerMachineUp, txt3);
					ShowInfo(idProduct, CreamData.BeerMachineUp + 1, txt4);
					infoProduct.setNew = int.Parse(txt4.text);
					break;

				case Product_Type9.CreamCookie:
					infoProduct._typeName = _type9;
					if (CreamData.CreamCookieUp > 0)
					{
						ShowInfo(idProduct, CreamData.CreamCookieUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.CreamCookieUp + 1, txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
				
				case Product_Type9.Chocolate:
					infoProduct._typeName = _type9;
					if (CreamData.ChocolateUp > 0)
					{
						ShowInfo(idProduct, CreamData.ChocolateUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.ChocolateUp + 1 , txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
				
				
				case Product_Type9.Sprinkes:
					infoProduct._typeName = _type9;
					if (CreamData.SprinkesUp > 0)
					{
						ShowInfo(idProduct, CreamData.SprinkesUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.SprinkesUp + 1 , txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
				
				
				case Product_Type9.CreamWaffle:
					infoProduct._typeName = _type9;
					if (CreamData.CreamWaffleUp > 0)
					{
						ShowInfo(idProduct, CreamData.CreamWaffleUp, txt1);
					}
					else
					{
						txt1.text = "0";
					}
					ShowInfo(idProduct, CreamData.CreamWaffleUp + 1, txt2);
					infoProduct.setNew = int.Parse(txt2.text);
					break;
					
			}

			infoProduct._typeName = _type9;

			// Activated only after every field is set, so the popup opens with complete data.
			popupInfo.SetActive(true);
		}

		/// <summary>
		/// Reruns all of Start: re-reads levels from CreamData, redraws the sprites, reloads the
		/// next rank and restyles the price tag.
		/// </summary>
		public void updateGrade()
		{
			Start();
		}

		/// <summary>
		/// Repeats only the lock, affordability and recommend styling from the end of Start. It
		/// uses price, priceGem, levelUnlock and indexRecoment from the last LoadInfo without
		/// querying the database.
		/// </summary>
		public void updateState()
		{
			if (GameConstan.GetLevelOpen() >= levelUnlock)
			{
				unlock = true;
				SetStatusActive();
				int cCoin = GameConstan.GetCoin();

				if (GameConstan.GetGem() < priceGem)
				{
					SetStatusDeacive();
				}
				else
				{
					var gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
					var gemQuantity = (price - cCoin) / GameConstan.exchangeRate;

					if (cCoin + gemToCoin < price)
					{
						SetStatusDeacive();
					}

				}
			}
			else
			{
				SetStatusDeacive();
				animate.enabled = false;
				unlock          = false;
			}
			if (indexRecoment == 1)
			{
				recoment.SetActive(true);
				SetStatusRecoment();
			}
			else
			{
				recoment.SetActive(false);
			}
		}

		private string GetNameItem()
		{
			return string.Empty;
		}

		/// <summary>
		/// Runs the same rank query as LoadInfo but writes only column 2 into txt. The last
		/// matching row wins, and txt is left unchanged when no row matches.
		/// </summary>
		protected void ShowInfo(int id, int index, Text txt)
		{
			ConnectDB();
			string Query = "select * from UpgradeIceCream where IdProduct=@id and Rank=@rank";
			_cmd     = new SqliteCommand(Query, _conn);
			_cmd.Parameters.AddWithValue("@id", id);
			_cmd.Parameters.AddWithValue("@rank", index);
			_reader  = _cmd.ExecuteReader();
			while (_reader.Read())
			{
				txt.text = _reader.GetInt32(2).ToString();
			}

			_reader.Close();
			_conn.Close();
		}
		/// <summary>
		/// TryGetValue leaves spr null for an unknown key; an exception from the lookup is caught,
		/// and null is returned as well.
		/// </summary>
		public Sprite LoadImage(string name)
		{
			Sprite spr = null;
			try
			{
				GameSetting.listCream.TryGetValue(name,out spr);
			}
			catch(Exception rt)
			{

			}
			return spr;
		}

		/// <summary>
		/// The three styling methods each set the tag sprite, coin icon and text color from
		/// UIUpgrade.instance, so whichever runs last decides the look.
		/// </summary>
		protected void SetStatusActive()
		{
			txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
			coinIcon.sprite= UIUpgrade.instance.coinActive;
			txtPrice.color                                         = Color.white;
		}
		protected void SetStatusDeacive()
		{
			txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable; 
			coinIcon.sprite= UIUpgrade.instance.coinDeactive;
			txtPrice.color                                         = Color.gray;
		}
		/// <summary>
		/// Uses the active coin icon and white text, so a recommended item looks buyable even after
		/// SetStatusDeacive ran.
		/// </summary>
		public void SetStatusRecoment()
		{
			txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment; 
			coinIcon.sprite= UIUpgrade.instance.coinActive;
			txtPrice.color                                         = Color.white;
		}

		/// <summary>
		/// Both branches show the popup with the coin price and the gem total, gemQuantity plus
		/// priceGem; only the confirm callback differs. gemQuantity truncates, so with price 400,
		/// 300 coins and a rate of 10 it is 10. If coins plus converted gems fall short, confirming
		/// closes this popup and opens the gem popup; otherwise it buys the upgrade.
		/// </summary>
		public void ShowConvertPopup()
		{
			var gCoin = GameConstan.GetCoin();
			var gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
			var gemQuantity = (price - gCoin) / GameConstan.exchangeRate;

			if (gCoin + gemToCoin < price)
			{
				uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
				uiPopupNotEnough.gameObject.SetActive(true);

				uiPopupNotEnough.onSetEvent(() =>
				{
					uiPopupNotEnough.gameObject.SetActive(false);
					GameSetting.gemPopupShow();
				});
			}
			else
			{
				uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
				uiPopupNotEnough.gameObject.SetActive(true);
				uiPopupNotEnough.onSetEvent(() =>
				{
					// Runs when the player confirms, not now; gCoin and gemQuantity are the values
					// captured when the popup opened.
					isBuyConvert = true;
					GameConstan.BuyUpgrade(gCoin, gemQuantity + priceGem, true);
					// Relies on infoProduct having been set by OnShowPopupUpgrade before this
					// popup was shown.
					infoProduct.Upgrade();
					uiPopupNotEnough.gameObject.SetActive(false);
				});
			}
				

		}
    }
