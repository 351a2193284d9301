/*
 * Owns both decks and builds card objects from the shared prefab. Awake copies the two name arrays
 * into removable lists. RandomGenerateCard takes a random name out of the chosen deck, so a drawn
 * entry cannot come up again, while GenerateCard builds a named card without touching the decks.
 * Sprites are looked up by two digits inside the card name.
 */
using UnityEngine;
using System.Collections.Generic;

public class _05_CardGenerator : MonoBehaviour
{
    #region Public Field

    public static _05_CardGenerator instance;

    public GameObject cardPrefab;
    public Transform fromCard;
    public Transform toCard;

    public string[] hero1CardNames;
    public string[] hero2CardNames;

    public Sprite[] cardSprites;
    public Sprite[] chessCardSprites;
    public Sprite cardBackSprite;

    public List<string> myCardList = new List<string>();
    public List<string> enemyCardList = new List<string>();

    #endregion

    #region Build In CallBack

    public void Awake()
    {
        instance = this;

        SetCardList();
    }

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {

        }
    }

    #endregion

    #region HelperMethod

    /// <summary>
    /// 設定雙方牌組
    /// </summary>
    public void SetCardList()
    {
        // Loops over hero1CardNames' length for both decks, so hero2CardNames needs at least that
        // many entries, and any extra ones are not added.
        for (int i = 0; i < hero1CardNames.Length; i++)
        {
            myCardList.Add(hero1CardNames[i]);
            enemyCardList.Add(hero2CardNames[i]);
        }
    }

    /// <summary>
    /// 獲取卡牌的圖檔
    /// </summary>
    /// <param name="cardName"></param>
    /// <returns></returns>
    public Sprite GetCardSprite(string cardName)
    {
        // Reads the characters at positions 2 and 3, so names need at least four characters. A
        // leading '0' uses the second digit alone, while '1' or '2' uses both. The one-based
        // number then becomes an array index: "xx07" gives 6 and "xx15" gives 14.
        string backTwoIndex = cardName.Substring(2, 2);

        int idx = -1;

        if (backTwoIndex.Substring(0, 1) == "0")
        {
            idx = int.Parse(backTwoIndex.Substring(1, 1));
        }
        else if (backTwoIndex.Substring(0, 1) == "1" || backTwoIndex.Substring(0, 1) == "2")
        {
            idx = int.Parse(backTwoIndex.Substring(0, 2));
        }

        idx = idx - 1;

        return cardSprites[idx];
    }

    /// <summary>
    /// 獲取棋子卡牌的圖檔
    /// </summary>
    /// <param name="cardName"></param>
    /// <returns></returns>
    public Sprite GetChessCardSprite(string cardName)
    {
        // Same two-digit lookup as GetCardSprite, but into chessCardSprites.
        string backTwoIndex = cardName.Substring(2, 2);

        int idx = -1;

        if (backTwoIndex.Substring(0, 1) == "0")
        {
            idx = int.Parse(backTwoIndex.Substring(1, 1));
        }
        else if (backTwoIndex.Substring(0, 1) == "1" || backTwoIndex.Substring(0, 1) == "2")
        {
            idx = int.Parse(backTwoIndex.Substring(0, 2));
        }

        idx = idx - 1;

        return chessCardSprites[idx];
    }

    /// <summary>
    /// 隨機將卡牌放到手上
    /// </summary>
    /// <param name="heroName"></param>
    /// <param name="isShow"></param>
    /// <returns></returns>
    public GameObject RandomGenerateCard(string heroName, bool isShow)
    {
        string cardName;
        int index;

        if (heroName == "hero1")
        {
            if (myCardList.Count > 0)
            {
                index = Random.Range(0, myCardList.Count);
                cardName = myCardList[index];
                myCardList.RemoveAt(index);
            }
            else
            {
                // An empty deck gives null instead of a card; both hand AddCard methods return
                // early on null.
                return null;
            }
        }
        else
        {
            if (enemyCardList.Count > 0)
            {
                index = Random.Range(0, enemyCardList.Count);
                cardName = enemyCardList[index];
                enemyCardList.RemoveAt(index);
            }
            else
            {
                return null;
            }
        }

        // Spawned at fromCard's local pose and parented with worldPositionStays false, so that
        // pose is taken relative to this generator.
        GameObject card = Instantiate(cardPrefab, fromCard.localPosition, fromCard.localRotation) as GameObject;

        card.transform.SetParent(transform, false);

        // Stores the sprite's name rather than the deck entry, so cardName follows the asset
        // naming.
        card.GetComponent<_08_Card>().cardName = GetCardSprite(cardName).name;

        if(heroName == "hero1")
        {
            card.tag = "MyCardHero1";
        }
        else if(heroName == "hero2")
        {
            card.tag = "MyCardHero2";
        }

        // isShow picks the face-up chess art or the shared card back.
        if (isShow)
        {
            card.GetComponent<UnityEngine.UI.Image>().sprite = GetChessCardSprite(cardName);
        }
        else
        {
            card.GetComponent<UnityEngine.UI.Image>().sprite = cardBackSprite;
        }

        return card;
    }

    /// <summary>
    /// 產生卡片
    /// </summary>
    /// <param name="cardName"></param>
    /// <param name="heroName"></param>
    /// <param name="isShow"></param>
    /// <returns></returns>
    public GameObject GenerateCard(string cardName, string heroName, bool isShow)
    {

        GameObject card = Instantiate(cardPrefab, fromCard.localPosition, fromCard.localRotation) as GameObject;

        card.transform.SetParent(transform, false);

        // Unlike RandomGenerateCard, the given name is stored directly and no deck entry is
        // removed.
        card.GetComponent<_08_Card>().cardName = cardName;

        if (heroName == "hero1")
        {
            card.tag = "MyCardHero1";
        }
        else if (heroName == "hero2")
        {
            card.tag = "MyCardHero2";
        }

        if (isShow)
        {
            card.GetComponent<UnityEngine.UI.Image>().sprite = GetChessCardSprite(cardName);
        }
        else
        {
            card.GetComponent<UnityEngine.UI.Image>().sprite = cardBackSprite;
        }

        return card;
    }

    #endregion
}
