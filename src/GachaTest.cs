/*
 * Runs weighted prize draws for a collection gacha (1) and a dress-up gacha (2). Start requests
 * the prize table from the server and reads price rows from the static roulette_list, which the
 * response replaces. Update keeps rescanning prices until LoadGachaPriceFlag is set, and that flag
 * gates OpenCollectionRouletteWindow. TouchStart calls CreateTarget to group one gacha's rows into
 * categoryList, draws prizeNo and pieceListNo from it, sets up the prize display and restarts the
 * animator. When the animation ends, or TouchSkipObject runs, GetItem grants and reports the
 * prize, and hiding the animator object keeps it from being granted twice.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;
using System;

/// <summary>
/// ガチャ
/// </summary>
public class GachaTest : MonoBehaviour
{
    /// <summary>
    /// Fallback gacha 1 price until a price row (piece_id 0) is read; the gacha 1 price row in
    /// roulette_list also uses this value as its weight.
    /// </summary>
    const int DefaultRoulettePrice = 300;
    /// <summary>
    /// Fallback dress-up price; roulette_list has no gacha 2 price row, so this stays in force
    /// until the server list supplies one.
    /// </summary>
    const int DefaultDressRoulettePrice = 15;

    /// <summary>
    /// Its GameObject being active marks a drawn prize not yet granted: Update and TouchSkipObject
    /// grant only while it is active and deactivate it right after.
    /// </summary>
    [SerializeField]
    private Animator gachaAnimator;                    //ガチャ用アニメーター
    [SerializeField]
    private UISprite gachaItemSprite;                //ガチャの出たアイテム表示スプライト
    [SerializeField]
    private UILabel gachaItemNum;                    //あたったアイテムの数

    public float randomPercentage;                   //あたりの確率
    /// <summary>
    /// Index into categoryList of the drawn category, set by TouchStart and read by Update, GetItem
    /// and TouchSkipObject.
    /// </summary>
    public int prizeNo;                                //あたり番号
    /// <summary>
    /// Index of the drawn piece in the drawn category's parallel lists (p_weight, category, itemId,
    /// itemNum).
    /// </summary>
    public int pieceListNo;

    public UILabel priceLabel;
    public UILabel priceLabelDress;
    public BuyDiamondButton collectionRouletteButton;
    public BuyDiamondButton dressUpButton;
    public UILabel coinNum;
    public HamsterAnimation hamsterAnimation;

    /// <summary>
    /// Gacha number passed to CreateTarget; GetItem uses 1 or 2 to choose which price and pay item
    /// to report.
    /// </summary>
    public int gachaId;
    /// <summary>
    /// Shown once the animation passes 55% of its length; touching it grants the prize early.
    /// </summary>
    public GameObject skipObject;

    public UISprite ballSprite;


    /// <summary>
    /// ルーレットリスト
    /// </summary>
    public static List<RouletteList> roulette_list = new List<RouletteList>
    {
        new RouletteList{gacca_id = 1, weight = DefaultRoulettePrice, piece_weight = -1, name = "ガチャ価格", e_cat = 1, e_id = -1,e_vol = -1,

        },
        new RouletteList { id = 1, gacca_id = 1, weight = 5, piece_id = 1, piece_weight = 30, name = "コレクション", e_cat = 73,e_id = 5
        },
        new RouletteList { id = 2, gacca_id = 1, weight = 5, piece_id = 1, piece_weight = 25, name = "コレクション", e_cat = 73,e_id = 6
        },

        new RouletteList { id = 3, gacca_id = 1, weight = 5, piece_id = 1, piece_weight = 15, name = "コレクション", e_cat = 73,e_id = 7
        },

        new RouletteList { id = 4, gacca_id = 1, weight = 5, piece_id = 1, piece_weight = 10, name = "コレクション", e_cat = 73,e_id = 8

        },
        
        new RouletteList { id = 5, gacca_id = 1, weight = 45, piece_id = 2, piece_weight = -1, name = "コイン", e_cat = 1,e_id = -1, e_vol = 150
        },
        new RouletteList { id = 6, gacca_id = 1, weight = 5, piece_id = 3, piece_weight = 15, name = "コレクション", e_cat = 73,e_id = 15
        },
       
        new RouletteList { id = 7, gacca_id = 1, weight = 5, piece_id = 3, piece_weight = 10, name = "コレクション", e_cat = 73,e_id = 16
        },
        
        new RouletteList { id = 8, gacca_id = 1, weight = 5, piece_id = 3, piece_weight = 10, name = "コレクション", e_cat = 73,e_id = 17
        },
        
        new RouletteList { id = 9, gacca_id = 1, weight = 5, piece_id = 3, piece_weight = 10, name = "コレクション", e_cat = 73,e_id = 18
        },
        
        new RouletteList { id = 10, gacca_id = 1, weight = 5, piece_id = 3, piece_weight = 35, name = "コレクション", e_cat = 73,e_id = 14
        },
        
        new RouletteList { id = 11, gacca_id = 1, weight = 15, piece_id = 4, piece_weight = -1, name = "コイン", e_cat = 1,e_id = -1, e_vol = 300
        },
        new RouletteList { id = 12, gacca_id = 1, weight = 1, piece_id = 5, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 19
        },
        new RouletteList { id = 13, gacca_id = 1, weight = 20, piece_id = 6, piece_weight = -1, name = "ハート", e_cat = 5,e_id = -1, e_vol = 3
        },
        
        new RouletteList { id = 14, gacca_id = 1, weight = 1, piece_id = 7, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 20
        },
        new RouletteList { id = 15, gacca_id = 1, weight = 8, piece_id = 8, piece_weight = -1, name = "チーズ", e_cat = 21,e_id = -1, e_vol = 1
        },
        new RouletteList { id = 16, gacca_id = 1, weight = 5, piece_id = -1, piece_weight = -1, name = "チーズ", e_cat = 21,e_id = -1, e_vol = 1
        },
        
        new RouletteList { id = 17, gacca_id = 1, weight = 5, piece_id = -3, piece_weight = -1, name = "チーズ", e_cat = 21,e_id = -1, e_vol = 1
        },
        
        new RouletteList { id = 18, gacca_id = 1, weight = 1, piece_id = -5, piece_weight = -1, name = "チーズ", e_cat = 21,e_id = -1, e_vol = 2
        },
        
        new RouletteList { id = 19, gacca_id = 1, weight = 1, piece_id = -7, piece_weight = -1, name = "チーズ", e_cat = 21,e_id = -1, e_vol = 2
        },
        
        new RouletteList { id = 20, gacca_id = 1, weight = 5, piece_id = 1, piece_weight = 10, name = "コレクション", e_cat = 73,e_id = 21
        },
        
        new RouletteList { id = 21, gacca_id = 1, weight = 5, piece_id = 1, piece_weight = 10, name = "コレクション", e_cat = 73,e_id = 22
        },
        
        new RouletteList { id = 22, gacca_id = 1, weight = 5, piece_id = 3, piece_weight = 10, name = "コレクション", e_cat = 73,e_id = 23
        },
        
        new RouletteList { id = 23, gacca_id = 1, weight = 5, piece_id = 3, piece_weight = 10, name = "コレクション", e_cat = 73,e_id = 24
        },
        
        
        new RouletteList { id = 24, gacca_id = 1, weight = 1, piece_id = 5, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 25
        },
        new RouletteList { id = 25, gacca_id = 1, weight = 1, piece_id = 5, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 26
        },
        new RouletteList { id = 26, gacca_id = 1, weight = 1, piece_id = 5, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 27
        },
        
        new RouletteList { id = 27, gacca_id = 1, weight = 1, piece_id = 5, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 28
        },
        
        new RouletteList { id = 28, gacca_id = 1, weight = 1, piece_id = 7, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 29
        },
        new RouletteList { id = 29, gacca_id = 1, weight = 1, piece_id = 7, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 30
        },
        new RouletteList { id = 30, gacca_id = 1, weight = 1, piece_id = 7, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 31
        },
        new RouletteList { id = 31, gacca_id = 1, weight = 1, piece_id = 7, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 32
        },
        new RouletteList { id = 32, gacca_id = 1, weight = 1, piece_id = 7, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 31
        },
        new RouletteList { id = 33, gacca_id = 1, weight = 1, piece_id = 7, piece_weight = 20, name = "コレクション", e_cat = 73,e_id = 32
        },
        
        
        new RouletteList { id = 38, gacca_id = 2, weight = 7, piece_id = 1, piece_weight = -1, name = "頭", e_cat = 75,e_vol = 3

        },
        new RouletteList { id = 39,  gacca_id = 2, weight = 7, piece_id = 2, piece_weight = -1, name = "服", e_cat = 75,e_id = 1, e_vol = 5

        },
        new RouletteList { id = 40,  gacca_id = 2, weight = 7, piece_id = 3, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2,e_vol = 7

        },
    };

    /// <summary>
    /// ビルドしたサーバから受け取る用
    /// </summary>
    [System.Serializable]
    public class RouletteList
    {
        /// <summary>
        /// Row id; GetItem reports a category's first row id plus the piece index.
        /// </summary>
        public int id;
        /// <summary>
        /// Gacha the row belongs to; CreateTarget and the price scans keep only rows matching the
        /// requested number.
        /// </summary>
        public int gacca_id;
        /// <summary>
        /// 0 marks a price row, a positive value groups rows into one Category, and a negative
        /// value marks an end-panel row that fills the slot of group -piece_id once no row of that
        /// group survives filtering.
        /// </summary>
        public int piece_id;
        /// <summary>
        /// Weight of the row in its group's second draw; -1 on rows that form a group alone.
        /// </summary>
        public int piece_weight;
        public string name;
        /// <summary>
        /// On price rows this holds the price; for grouped rows only the first row's weight counts.
        /// </summary>
        public int weight;//各アイテムゲットの重みづけ
        /// <summary>
        /// Cast to BuyDiamondWindow.Category for the prize; on a price row, the category of the
        /// item paid with.
        /// </summary>
        public int e_cat;
        /// <summary>
        /// Prize item id; for collections a one-based index into SaveData's collectionNumList, and
        /// for dress-up rows it is compared with DressUp.Type values.
        /// </summary>
        public int e_id;
        /// <summary>
        /// Amount granted, shown as "x" plus the value when above zero.
        /// </summary>
        public int e_vol;
    }
    /// <summary>
    /// ルーレットリスト用クラス
    /// </summary>
    [System.Serializable]
    public class LoadRouletteList
    {
        /// <summary>
        /// Filled from the server's JSON; a non-empty list replaces roulette_list.
        /// </summary>
        public List<RouletteList> gacca_list = new List<RouletteList>();
    }
    //重みづけリストに入るカテゴリ
    [System.Serializable]
    public class Category
    {
        /// <summary>
        /// Id of the first row grouped in, so GetItem reports id plus pieceListNo.
        /// </summary>
        public int id = 1;
        public int r_id = 1;
        /// <summary>
        /// Group key and sort key; end-panel categories store the negated, positive piece_id, so
        /// they sort into the slot of the group they replace.
        /// </summary>
        public int p_id = -1;
        /// <summary>
        /// One piece weight per grouped row in roulette_list order, parallel to category, itemId
        /// and itemNum.
        /// </summary>
        public List<int> p_weight = new List<int>();
        /// <summary>
        /// First-draw weight copied from the first grouped row; TouchStart truncates it to int when
        /// summing.
        /// </summary>
        public float percentage;//確率
        public List<BuyDiamondWindow.Category> category = new List<BuyDiamondWindow.Category>();
        public List<int> itemId = new List<int>();
        public List<int> itemNum = new List<int>();
    }

    /// <summary>
    /// Rebuilt by each CreateTarget call and sorted by p_id.
    /// </summary>
    public List<Category> categoryList = new List<Category>();

    
    /// <summary>
    /// Stays null until a response parses; once set, UpdateGachaPrice stops scanning even if no
    /// gacha 2 price row arrived.
    /// </summary>
    private LoadRouletteList loadRouletteList;

    /// <summary>
    /// Static, so prices read by one instance are seen by all.
    /// </summary>
    public static int RoulettePrice = DefaultRoulettePrice;
    /// <summary>
    /// Category of the paying item; OpenCollectionRouletteWindow charges coins when it equals
    /// Category.Coin and cash otherwise.
    /// </summary>
    public static int PayItem = 1;

    public static int DressRoulettePrice = DefaultDressRoulettePrice;
    public static int DressPayItem = 21;

    public UISprite payItemSprite;
    public UISprite payItemSpriteDress;

    /// <summary>
    /// Set once prices are settled, by a failed load or by UpdateGachaPrice;
    /// OpenCollectionRouletteWindow does nothing until then.
    /// </summary>
    private bool LoadGachaPriceFlag;
    
    /// <summary>
    /// Sends the table request, which completes later, then reads the price rows already in
    /// roulette_list so labels show a price before the response. Labels here get the bare number,
    /// while UpdateGachaPrice later writes them with an "x" prefix. The animator starts hidden, so
    /// no prize is granted before TouchStart.
    /// </summary>
    void Start()
    {
        LoadCollectionRoulette();
        
        for (int i = 0, c = roulette_list.Count; i < c; i++)
        {
            if (roulette_list[i] == null)
                continue;

            // A row with no piece_id set, such as the first default row, counts as a price row:
            // its weight is the price and its e_cat the pay item.
            if (roulette_list[i].piece_id == 0) //ガチャ価格
            {
                if(roulette_list[i].gacca_id == 1)
                {
                    RoulettePrice = roulette_list[i].weight;
                    PayItem = roulette_list[i].e_cat;
                    if (priceLabel != null)
                    {
                        priceLabel.text = RoulettePrice.ToString();
                    }
                }else if (roulette_list[i].gacca_id == 2)
                {
                    DressRoulettePrice = roulette_list[i].weight;
                    DressPayItem = roulette_list[i].e_cat;
                    if (priceLabelDress != null)
                    {
                        priceLabelDress.text = DressRoulettePrice.ToString();
                    }
                }
               
            }
        }

        gachaAnimator.gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs the price scan and the coin label each frame, then watches layer 0 of the animator: a
    /// normalizedTime of 1 or more means the draw animation finished.
    /// </summary>
    void Update()
    {
        UpdateGachaPrice();
        if (coinNum != null)
        {
            coinNum.text = SaveData.instance.data.coinNum.ToString();
        }

        AnimatorStateInfo currentState = gachaAnimator.GetCurrentAnimatorStateInfo(0);
        if (1 <= currentState.normalizedTime)               //ガチャアニメーション終了とともにアイテムゲット
        {
            // Range test over the Category enum order, NormalItem8 through SpecialItem3; GetItem
            // recomputes the same test and proceeds only on a match.
            bool sceneLoadFlag = (categoryList[prizeNo].category[pieceListNo] >= BuyDiamondWindow.Category.NormalItem8
                && categoryList[prizeNo].category[pieceListNo] <= BuyDiamondWindow.Category.SpecialItem3);

            // Deactivating right after granting makes later frames fail the activeSelf check, so
            // each draw is granted once.
            if (gachaAnimator != null && gachaAnimator.gameObject.activeSelf) //アイテムゲット、ガチャ停止処理
            {
                GetItem(sceneLoadFlag);

                gachaAnimator.gameObject.SetActive(false);
            }
        }
        else
        {
            // Hides the skip button before 55% of the animation and shows it from then on.
            if (skipObject != null)
                skipObject.SetActive(currentState.normalizedTime >= 0.55f);
        }

        /// ドレスアップガチャの当たり表示
        if (hamsterAnimation != null && hamsterAnimation.gameObject.activeInHierarchy)
        {
            // For each dress-up type, sets the drawn amount on the slot whose index equals the
            // drawn itemId and 0 on the others; for example, itemId 2 with itemNum 7 puts 7 on
            // type 2 and clears the rest.
            DressUp.Type type = DressUp.Type.Max;
            for (int i = 0; i < (int)DressUp.Type.Max; ++i)
            {
                type = (DressUp.Type)i;
                hamsterAnimation.ChangeDressItemNo(type, (int)type == categoryList[prizeNo].itemId[pieceListNo] ? categoryList[prizeNo].itemNum[pieceListNo] : 0);
            }
        }
    }

    /// <summary>
    /// Receives the gacha number as text and parses it with int.Parse, so a non-numeric argument
    /// throws before any draw. Rebuilds categoryList for that gacha, then draws a category and a
    /// piece within it, each by the same sequential weighted pick.
    /// </summary>
    void TouchStart(string gachaNo)//タッチした時に呼ばれる
    {
        ///アイテムの確率抽出、重み付けで変更

        CreateTarget(int.Parse(gachaNo));

        // Weights are truncated to int before summing, so a fractional weight counts only its
        // whole part.
        int allPercentage = 0;
        for (int i = 0, c = categoryList.Count; i < c; i++)
        {
            if (categoryList[i] == null)
                continue;
            allPercentage += (int)categoryList[i].percentage;
        }
        prizeNo = 0;
        // Each step compares a category's weight with a random int in [0, remaining total) and
        // removes that weight when it is not picked, which gives each category weight/total
        // overall. With weights 5, 45 and 20, the first wins with 5/70; otherwise the total drops
        // to 65 and the second wins with 45/65, which is 45/70 in all. If nothing is picked,
        // prizeNo stays 0.
        for (int i = 0, c = categoryList.Count; i < c; i++)
        {
            if (categoryList[i] == null)
                continue;
            if (categoryList[i].percentage > UnityEngine.Random.Range(0, allPercentage))
            {
                prizeNo = i;
                break;
            }

            allPercentage -= (int)categoryList[i].percentage;
        }

        int pieceAllPercentage = 0;
        // Stops before the piece draw when the table produced no category at prizeNo.
        if (categoryList == null||categoryList.Count <= prizeNo)
            return;

        for (int i = 0, c = categoryList[prizeNo].p_weight.Count; i < c; i++)
        {
            pieceAllPercentage += categoryList[prizeNo].p_weight[i];
        }
        pieceListNo = 0;
        // Same pick over the group's piece weights; a group with one row ends with pieceListNo 0
        // whether or not that row is picked, since 0 is the default.
        for (int i = 0, c = categoryList[prizeNo].p_weight.Count; i < c; i++)
        {
            if (categoryList[prizeNo].p_weight[i] > UnityEngine.Random.Range(0, pieceAllPercentage))
            {
                pieceListNo = i;
                break;
            }

            pieceAllPercentage -= categoryList[prizeNo].p_weight[i];
        }


        /// ドレスアップガチャの出現アニメーション
        if (categoryList[prizeNo].category[pieceListNo] == BuyDiamondWindow.Category.DressUpGacha)
        {
            hamsterAnimation.transform.parent = gachaItemSprite.transform.parent;
            hamsterAnimation.transform.localScale = Vector3.one;
            hamsterAnimation.transform.localPosition = Vector3.zero;
            hamsterAnimation.gameObject.SetActive(true);

            gachaItemSprite.gameObject.SetActive(false);

            if (ballSprite != null)
            {
                ballSprite.spriteName = SetDressUpGachaSprite((DressUp.Type)categoryList[prizeNo].itemId[pieceListNo]);
            }
        }
        else
        {
            gachaItemSprite.gameObject.SetActive(true);

            hamsterAnimation.gameObject.SetActive(false);

            if (ballSprite != null)
            {
                ballSprite.spriteName = "gacha_4";
            }
        }

        ///ガチャのアイテム表示用
        if (gachaItemSprite)
        {
            BuyDiamondWindow.SetSpriteName(gachaItemSprite, categoryList[prizeNo].category[pieceListNo], categoryList[prizeNo].itemId[pieceListNo]);
        }
        ///ガチャのアイテム個数表示用
        if (gachaItemNum)
        {
            gachaItemNum.text = "x" + categoryList[prizeNo].itemNum[pieceListNo];
            // Hidden for zero or negative amounts and for dress-up prizes, whose amount appears on
            // the hamster instead.
            gachaItemNum.gameObject.SetActive(categoryList[prizeNo].itemNum[pieceListNo] > 0 && !(categoryList[prizeNo].category[pieceListNo] == BuyDiamondWindow.Category.DressUpGacha));  ///ドレスアップガチャ終了アニメーションを被らないように
        }

        /// アニメーション再生開始
        if (gachaAnimator)
        {
            gachaAnimator.gameObject.SetActive(true);
            // Replays the current state from its start, so normalizedTime drops below 1 and Update
            // waits for the new run to finish.
            AnimatorStateInfo animatorState = gachaAnimator.GetCurrentAnimatorStateInfo(0);
            gachaAnimator.Play(animatorState.fullPathHash, 0, 0.0f);
        }
    }

    /// <summary>
    /// Maps a dress-up type to its ball sprite name; any other value falls back to the plain ball
    /// sprite also used for non-dress prizes.
    /// </summary>
    string SetDressUpGachaSprite(DressUp.Type type)
    {
        switch (type)
        {
            case DressUp.Type.face:
                return "gacha_4_3";
            case DressUp.Type.head:
                return "gacha_4_2";
            case DressUp.Type.clothes:
                return "gacha_4_1";
            default:
                return "gacha_4";
        }
    }

    #region ガチャロード

    /// <summary>
    /// Sends the device id as a key/value pair; the response arrives later through the success or
    /// failure callback, so Start's price scan runs first on the default table.
    /// </summary>
    void LoadCollectionRoulette()
    {
        List<string> data = new List<string>();
        data.Add("device_id");
        data.Add(Global.deviceId);
        JsonOperation jo = JsonManager.Create("http://api.example:8080/HamsterLife2Web/rest/user/loadGaccaList", LoadCollectionRouletteSuccess, LoadCollectionRouletteFailure, null, data.ToArray());
        jo.Start();
    }
    /// <summary>
    /// A missing body or list is handled as a failure. A non-empty list replaces the static
    /// roulette_list for every instance, while an empty one keeps the defaults but still sets
    /// loadRouletteList, so UpdateGachaPrice settles on its next frame.
    /// </summary>
    void LoadCollectionRouletteSuccess(JsonOperation jo)
    {
        loadRouletteList = jo.GetJson<LoadRouletteList>();
        if (loadRouletteList == null || loadRouletteList.gacca_list == null)
        {
            LoadCollectionRouletteFailure(jo);
            return;
        }

        if (loadRouletteList != null && loadRouletteList.gacca_list.Count > 0)
        {
            if (roulette_list != null || roulette_list.Count > 0)
            {
                roulette_list.Clear();
            }
            roulette_list = loadRouletteList.gacca_list;
        }
    }
    /// <summary>
    /// Settles on the prices already read, which are the defaults unless a price row was found, so
    /// the buy window can open.
    /// </summary>
    void LoadCollectionRouletteFailure(JsonOperation jo)
    {
        LoadGachaPriceFlag = true;
    }

    #endregion

    /// <summary>
    /// Does nothing until prices are settled. Each block fills a BuyDiamondButton item entry with
    /// its price and currency, sets the pay item sprite and opens its buy window, and runs only
    /// when that entry and sprite exist.
    /// </summary>
    void OpenCollectionRouletteWindow()
    {
        if (!LoadGachaPriceFlag)
            return;

        int index;

        index = (int)BuyDiamondButton.ButtonType.Button19;
        if (BuyDiamondButton.itemList[index] != null && payItemSprite != null)
        {
            BuyDiamondButton.itemList[index].itemPrice = RoulettePrice;//額
            // Only Category.Coin maps to coin currency; any other pay item, such as the default
            // dress pay item 21, is charged as cash.
            BuyDiamondButton.itemList[index].currency = (PayItem == (int)BuyDiamondWindow.Category.Coin) ? BuyDiamondButton.CurrencyType.Coin : BuyDiamondButton.CurrencyType.Cash;
            payItemSprite.spriteName = BuyDiamondWindow.SetSpriteName(payItemSprite, (BuyDiamondWindow.Category)PayItem);
            collectionRouletteButton.OpenBuyWindow();
        }

        index = (int)BuyDiamondButton.ButtonType.Button20;
        if (BuyDiamondButton.itemList[index] != null && payItemSpriteDress != null)
        {
            BuyDiamondButton.itemList[index].itemPrice = DressRoulettePrice;
            BuyDiamondButton.itemList[index].currency = (DressPayItem == (int)BuyDiamondWindow.Category.Coin) ? BuyDiamondButton.CurrencyType.Coin : BuyDiamondButton.CurrencyType.Cash;
            payItemSpriteDress.spriteName = BuyDiamondWindow.SetSpriteName(payItemSpriteDress, (BuyDiamondWindow.Category)DressPayItem);
            dressUpButton.OpenBuyWindow();
        }
    }

    /// <summary>
    /// Rescans roulette_list each frame until prices settle, so a server list that arrives after
    /// Start updates both prices and labels.
    /// </summary>
    void UpdateGachaPrice()
    {
        if (!LoadGachaPriceFlag)
        {
            bool normal = false;
            bool dress = false;
            for (int i = 0, c = roulette_list.Count; i < c; i++)
            {
                if (roulette_list[i] == null)
                    continue;

                if (roulette_list[i].piece_id == 0) //ガチャ価格
                {
                    if (roulette_list[i].gacca_id == 1)
                    {
                        RoulettePrice = roulette_list[i].weight;
                        PayItem = roulette_list[i].e_cat;
                        if (priceLabel)
                        {
                            priceLabel.text =  "x" + RoulettePrice.ToString();
                        }
                        normal = true;
                    }
                    else if (roulette_list[i].gacca_id == 2)
                    {
                        DressRoulettePrice = roulette_list[i].weight;
                        DressPayItem = roulette_list[i].e_cat;
                        if (priceLabelDress)
                        {
                            priceLabelDress.text = "x" + DressRoulettePrice.ToString();
                        }
                        dress = true;
                    }

                }
            }

            // Once the server has answered, prices it left out keep their defaults.
            if ((normal && dress) || loadRouletteList != null)
            {
                // With the default table only the gacha 1 price row exists, so scanning continues
                // until the server answers.
                LoadGachaPriceFlag = true;
            }
        }
    }

    /// <summary>
    /// Grants the drawn prize through BuyDiamondWindow.GetItem, keeps its int result to send as
    /// cheese, then reports the draw with its probability in per mille.
    /// </summary>
    void GetItem(bool sceneLoadFlag)
    {
        bool item = (categoryList[prizeNo].category[pieceListNo] >= BuyDiamondWindow.Category.NormalItem8
                && categoryList[prizeNo].category[pieceListNo] <= BuyDiamondWindow.Category.SpecialItem3);
        // Both callers compute sceneLoadFlag from the same entry with the same range test, so this
        // returns only if the tested entry differs from the current one.
        if (sceneLoadFlag != item)
            return;

        int cheese = BuyDiamondWindow.GetItem(categoryList[prizeNo].category[pieceListNo], categoryList[prizeNo].itemId[pieceListNo], categoryList[prizeNo].itemNum[pieceListNo]);

        float allPercentage = 0;
        for (int i = 0, c = categoryList.Count; i < c; i++)
        {
            allPercentage += (int)categoryList[i].percentage;
        }

        float pieceAllPercentage = 0;
        for (int i = 0, c = categoryList[prizeNo].p_weight.Count; i < c; i++)
        {
            pieceAllPercentage += categoryList[prizeNo].p_weight[i];
        }

        // Probability per mille is the category share times the piece share. For example, weight 5
        // of a total of 100 with piece weight 30 of 80 gives 0.05 × 0.375 × 1000 = 18.75, sent as
        // 18. A group whose piece weights sum to 0 or less, such as a single -1 row, uses the
        // category share alone.
        float per = 0;
        if (pieceAllPercentage <= 0)
        {
            per = categoryList[prizeNo].percentage / allPercentage * 1000;
        }
        else
        {
            per = categoryList[prizeNo].percentage / allPercentage * (categoryList[prizeNo].p_weight[pieceListNo] / pieceAllPercentage) * 1000;
        }
        // ガチャ情報をサーバーへ送信
        if (gachaId == 1)
        {
            // Gacha 1 reports its own price and pay item; the reported id is the category's first
            // row id plus pieceListNo.
            BuyDiamondWindow.SendUserItemsData((int)categoryList[prizeNo].category[pieceListNo], 5, categoryList[prizeNo].itemId[pieceListNo], categoryList[prizeNo].itemNum[pieceListNo], cheese, PayItem, (categoryList[prizeNo].id + pieceListNo), (int)per, RoulettePrice);
        }
        else if (gachaId == 2)
        {
            // Same report for gacha 2 with the dress-up price and pay item; any other gachaId
            // sends nothing.
            BuyDiamondWindow.SendUserItemsData((int)categoryList[prizeNo].category[pieceListNo], 0, categoryList[prizeNo].itemId[pieceListNo], categoryList[prizeNo].itemNum[pieceListNo], cheese, DressPayItem, (categoryList[prizeNo].id + pieceListNo), (int)per, DressRoulettePrice);
        }

    }

    /// <summary>
    /// Builds categoryList for one gacha in two passes over roulette_list. The first pass groups
    /// prize rows by piece_id, and the second adds end-panel rows for groups left empty. The result
    /// is then sorted by p_id.
    /// </summary>
    public void CreateTarget(int rouletteNum)
    {
        gachaId = rouletteNum;
        if (roulette_list != null && roulette_list.Count > 0)
        {
            // Cleared only when roulette_list has entries; otherwise the previous categories
            // remain.
            categoryList.Clear();
            Category category = null;
            int pieceIndex = -1;
            // Owned collections are not filtered out when save data or its collection list is
            // absent.
            bool collectionCheckFlag = SaveData.instance != null && SaveData.instance.collectionNumList != null;
            for (int i = 0, c = roulette_list.Count; i < c; i++)
            {
                if (roulette_list[i] == null)
                    continue;

                //ガチャNo
                if (rouletteNum != roulette_list[i].gacca_id)
                    continue;

                //ガチャ価格
                if (roulette_list[i].piece_id == 0)
                    continue;

                //ガチャ終了パネル
                if (roulette_list[i].piece_id < 0)
                    continue;

                //引いたことのあるコレクションを除く
                if (collectionCheckFlag && roulette_list[i].e_cat == (int)BuyDiamondWindow.Category.Collection &&
                    roulette_list[i].e_id - 1 >= 0 && SaveData.instance.collectionNumList.Count > roulette_list[i].e_id - 1 &&
                    SaveData.instance.collectionNumList[roulette_list[i].e_id - 1] > 0)
                    continue;

                /// 既に飼育したことのあるハムスターはガチャから弾く
                if (roulette_list[i].e_cat == (int)BuyDiamondWindow.Category.Cat)
                {
                    // The row is dropped when any saved cat has an item_id equal to the row's
                    // e_id.
                    bool buyFlag = false;
                    for (int j = 0, cj = SaveData.instance.tbl_user_catList.Count; j < cj; j++)
                    {
                        if (SaveData.instance.tbl_user_catList[j] == null)
                            continue;

                        if (SaveData.instance.tbl_user_catList[j].item_id == roulette_list[i].e_id)
                        {
                            buyFlag = true; // 飼育済み
                            break;
                        }
                    }

                    if (buyFlag) // 飼育済みならガチャから外す
                        continue;
                }

                // A new Category is built for every row but is used only when the row starts a new
                // group.
                category = new Category();

                //指定したガチャNoのみ番号順にリストを作成
                pieceIndex = -1;
                // Linear search for a category with the same piece_id, so rows of one group need
                // not be adjacent. Rows 1–4, 20 and 21 of the default table (piece_id 1) merge
                // into one category with percentage 5 and p_weight [30, 25, 15, 10, 10, 10], minus
                // any owned collections.
                for (int j = 0, cj = categoryList.Count; j < cj; j++)
                {
                    if (categoryList[j] == null)
                        continue;

                    if (roulette_list[i].piece_id == categoryList[j].p_id)
                    {
                        pieceIndex = j;
                        break;
                    }
                }

                if (pieceIndex == -1)
                {
                    category.id = roulette_list[i].id;
                    category.r_id = roulette_list[i].gacca_id;
                    category.p_id = roulette_list[i].piece_id;
                    category.p_weight.Add(roulette_list[i].piece_weight);
                    category.category.Add((BuyDiamondWindow.Category)roulette_list[i].e_cat);
                    category.itemId.Add(roulette_list[i].e_id);
                    category.itemNum.Add(roulette_list[i].e_vol);
                    // Only the first row's weight sets the group's draw weight; later rows add
                    // pieces only.
                    category.percentage = roulette_list[i].weight;
                    categoryList.Add(category);
                }
                else
                {
                    categoryList[pieceIndex].p_weight.Add(roulette_list[i].piece_weight);
                    categoryList[pieceIndex].category.Add((BuyDiamondWindow.Category)roulette_list[i].e_cat);
                    categoryList[pieceIndex].itemId.Add(roulette_list[i].e_id);
                    categoryList[pieceIndex].itemNum.Add(roulette_list[i].e_vol);
                }
            }
        }

        // An end-panel row with piece_id -n is added as category p_id n only when no group n
        // survived the first pass. Once every collection in group 1 is owned, row 16 (cheese,
        // weight 5) takes that slot; while any of them remains, row 16 is left out.
        for (int i = 0, c = roulette_list.Count; i < c; i++)
        {
            if (roulette_list[i] == null)
                continue;

            //ガチャNo
            if (rouletteNum != roulette_list[i].gacca_id)
                continue;

            //ガチャ終了パネル
            if (roulette_list[i].piece_id < 0)
            {
                bool removeFlag = false;
                for(int j = 0, cj = categoryList.Count; j < cj; ++j)
                {
                    if (categoryList[j] == null)
                        continue;

                    if (-categoryList[j].p_id == roulette_list[i].piece_id)
                    {
                        removeFlag = true;
                        break;
                    }
                }
                if(!removeFlag)
                {
                    Category category = new Category();
                    category.id = roulette_list[i].id;
                    category.r_id = roulette_list[i].gacca_id;
                    category.p_id = roulette_list[i].piece_id * -1;
                    category.p_weight.Add(roulette_list[i].piece_weight);
                    category.category.Add((BuyDiamondWindow.Category)roulette_list[i].e_cat);
                    category.itemId.Add(roulette_list[i].e_id);
                    category.itemNum.Add(roulette_list[i].e_vol);
                    category.percentage = roulette_list[i].weight;
                    categoryList.Add(category);
                }
            }
        }

        // Ascending p_id places end panels where their groups would stand and sets the order in
        // which TouchStart walks the weights.
        categoryList.Sort((cat1, cat2) =>
        {
            return cat1.p_id - cat2.p_id;
        });
    }

    /// <summary>
    /// Grants the prize before the animation ends; hiding the animator afterwards makes Update's
    /// end-of-animation check skip it.
    /// </summary>
    void TouchSkipObject()
    {
        if (skipObject == null)
            return;
        if (categoryList == null || categoryList.Count <= prizeNo)
            return;

        bool sceneLoadFlag = (categoryList[prizeNo].category[pieceListNo] >= BuyDiamondWindow.Category.NormalItem8
                && categoryList[prizeNo].category[pieceListNo] <= BuyDiamondWindow.Category.SpecialItem3);

        if (gachaAnimator != null && gachaAnimator.gameObject.activeSelf) //アイテムゲット、ガチャ停止処理
        {
            GetItem(sceneLoadFlag);

            gachaAnimator.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves the gacha screen for the Cage scene through SceneManager2.
    /// </summary>
    void TouchCage()
    {
        SceneManager2.instance.Load("Cage");
    }

}
