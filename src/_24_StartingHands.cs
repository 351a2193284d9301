/*
 * Opening-hand screen where each side draws four random cards, may tick slots to swap, and then
 * confirms. Start fills the slots from myCardList (hero1) and enemyCardList (hero2), removing each
 * drawn name. The confirm button runs a coroutine that hides ticked cards, returns their names to
 * the deck and redraws them one by one. It then records the final hands in hero1CardList and
 * hero2CardList, plays the box's "Close" animation and starts the game controller's GenerateCard.
 * Card names are parsed by fixed character positions for crystal cost and sprite index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class _24_StartingHands : MonoBehaviour
{
    public static _24_StartingHands instance;      //在開局換牌功能, 單例化用
    public Text titleText;
    public Text subtitleText;
    public Text player1Text;
    public Text player2Text;
    public Button confirmButton;

    private Animator anim;

    public GameObject[] hero1CardSlots = new GameObject[4];   //主角牌背箱Toggle, 不會增減
    public GameObject[] hero2CardSlots = new GameObject[4];   //反派牌背箱Toggle, 不會增減
    public Text[] hero1CardCrystalText = new Text[4];
    public Text[] hero2CardCrystalText = new Text[4];

    public List<string> hero1CardList = new List<string>();   //主角抽到哪四張牌之名字清單
    public List<string> hero2CardList = new List<string>();   //反派抽到哪四張牌之名字清單

    public void Awake()                             //單例化
    {
        // Other scripts reach this screen through the static instance, which the most recently
        // awakened copy overwrites.
        instance = this;
        anim = GetComponent<Animator>();            //抓換牌人員外牌盒DrawCardBox
    }

    void Start()
    {
        SetInitialStartingHands();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Each deck list must hold at least four names; Random.Range with integer bounds excludes the
    /// upper bound, so rn is a valid index while the list is non-empty.
    /// </summary>
    public void SetInitialStartingHands()           //抽4張起手牌
    {
        for (int i = 0; i < 4; i++)
        {
            int rn = Random.Range(0, _05_CardGenerator.instance.myCardList.Count);
            hero1CardSlots[i].transform.Find("CardImage").GetComponent<Image>().sprite = _05_CardGenerator.instance.GetChessCardSprite(_05_CardGenerator.instance.myCardList[rn]);
            hero1CardCrystalText[i].text = GetCardCrystal(_05_CardGenerator.instance.myCardList[rn]).ToString();
            // Removing by value deletes the first equal name, which with duplicates may sit before
            // index rn; the deck still shrinks by exactly one.
            _05_CardGenerator.instance.myCardList.Remove(_05_CardGenerator.instance.myCardList[rn]);
        }

        for (int i = 0; i < 4; i++)
        {
            int rn = Random.Range(0, _05_CardGenerator.instance.enemyCardList.Count);
            hero2CardSlots[i].transform.Find("CardImage").GetComponent<Image>().sprite = _05_CardGenerator.instance.GetChessCardSprite(_05_CardGenerator.instance.enemyCardList[rn]);
            hero2CardCrystalText[i].text = GetCardCrystal(_05_CardGenerator.instance.enemyCardList[rn]).ToString();
            _05_CardGenerator.instance.enemyCardList.Remove(_05_CardGenerator.instance.enemyCardList[rn]);
        }
    }

    public IEnumerator ReplaceStartingHands()       //點確認後, 依ToggleGroup之Toggle勾選進行換牌
    {
        titleText.text = "Starting Game";
        subtitleText.text = string.Empty;
        player1Text.text = string.Empty;
        player2Text.text = string.Empty;
        confirmButton.gameObject.SetActive(false);      //看抽張過程, 不會蓋到

        //1.1 第一階段抽牌過程, 檢查那些牌要換, 全部關閉
        for (int i = 0; i < 4; i++) 
        {
            if (hero1CardSlots[i].GetComponent<Toggle>().isOn == true)
            {
                // A hidden CardImage is the only marker phase two reads to know which slots to
                // redraw; the toggle is cleared so it does not stay ticked.
                hero1CardSlots[i].transform.Find("CardImage").gameObject.SetActive(false);
                hero1CardCrystalText[i].text = string.Empty;
                hero1CardSlots[i].GetComponent<Toggle>().isOn = false;
            }

            if (hero2CardSlots[i].GetComponent<Toggle>().isOn == true)
            {
                hero2CardSlots[i].transform.Find("CardImage").gameObject.SetActive(false);
                hero2CardCrystalText[i].text = string.Empty;
                hero2CardSlots[i].GetComponent<Toggle>().isOn = false;
            }
        }

        yield return new WaitForSeconds(1.0f);

        //1.2 第二階段抽牌過程, 被換的牌放回牌庫, 再抽新卡
        for (int i = 0; i < 4; i++)
        {
            if (hero1CardSlots[i].transform.Find("CardImage").gameObject.activeSelf == false)
            {
                // The old card's name is rebuilt from its sprite name through GetCardIndex into
                // cardSprites and added back before drawing, so the returned card can come
                // straight back.
                _05_CardGenerator.instance.myCardList.Add(_05_CardGenerator.instance.cardSprites[GetCardIndex(hero1CardSlots[i].transform.Find("CardImage").GetComponent<Image>().sprite.name)].name);
                
                int rn = Random.Range(0, _05_CardGenerator.instance.myCardList.Count);
                hero1CardSlots[i].transform.Find("CardImage").GetComponent<Image>().sprite = _05_CardGenerator.instance.GetChessCardSprite(_05_CardGenerator.instance.myCardList[rn]);
                hero1CardSlots[i].transform.Find("CardImage").gameObject.SetActive(true);
                hero1CardCrystalText[i].text = GetCardCrystal(_05_CardGenerator.instance.myCardList[rn]).ToString();
                _05_CardGenerator.instance.myCardList.Remove(_05_CardGenerator.instance.myCardList[rn]);
                _16_GameSoundController.instance.PlaySound("replaceCard_Sound");
                // Each swap waits 0.6 s so draws appear one at a time; with two ticked slots, the
                // coroutine spends 1.0 + 1.2 s before recording the hands.
                yield return new WaitForSeconds(0.6f);
            }
        }

        for (int i = 0; i < 4; i++)
        {
            if (hero2CardSlots[i].transform.Find("CardImage").gameObject.activeSelf == false)
            {
                _05_CardGenerator.instance.enemyCardList.Add(_05_CardGenerator.instance.cardSprites[GetCardIndex(hero2CardSlots[i].transform.Find("CardImage").GetComponent<Image>().sprite.name)].name);

                int rn = Random.Range(0, _05_CardGenerator.instance.enemyCardList.Count);
                hero2CardSlots[i].transform.Find("CardImage").GetComponent<Image>().sprite = _05_CardGenerator.instance.GetChessCardSprite(_05_CardGenerator.instance.enemyCardList[rn]);
                hero2CardSlots[i].transform.Find("CardImage").gameObject.SetActive(true);
                hero2CardCrystalText[i].text = GetCardCrystal(_05_CardGenerator.instance.enemyCardList[rn]).ToString();
                _05_CardGenerator.instance.enemyCardList.Remove(_05_CardGenerator.instance.enemyCardList[rn]);
                _16_GameSoundController.instance.PlaySound("replaceCard_Sound");
                yield return new WaitForSeconds(0.6f);
            }
        }

        // The hands are read back from the slot sprites, so both lists get exactly four names in
        // slot order, whether or not a slot was swapped.
        for (int i = 0; i < 4; i++)
        {
            hero1CardList.Add(_05_CardGenerator.instance.cardSprites[GetCardIndex(hero1CardSlots[i].transform.Find("CardImage").GetComponent<Image>().sprite.name)].name);
            hero2CardList.Add(_05_CardGenerator.instance.cardSprites[GetCardIndex(hero2CardSlots[i].transform.Find("CardImage").GetComponent<Image>().sprite.name)].name);
        }

        //1.3. 收回卡片盒動畫

        yield return new WaitForSeconds(2.5f);
        // After the 2.5 s pause the box closes, and 1.5 s later it is moved to the deck origin
        // before the deal starts.
        anim.SetTrigger("Close");
        //1.4. 起手牌發牌
        yield return new WaitForSeconds(1.5f);
        transform.position = _05_CardGenerator.instance.fromCard.position;
        StartCoroutine(_04_GameController.instance.GenerateCard());
    }

    /// <summary>
    /// Bound to the confirm button; the coroutine hides that button before its first yield, so a
    /// second click cannot start another run.
    /// </summary>
    public void OnClickConfirmButton()
    {
        StartCoroutine(ReplaceStartingHands());
    }

    public int GetCardCrystal(string cardName) //給SetInitialStartingHands(), 解析卡片sprite名字已給出crystal內容
    {
        //cardName = "S010-01"
        string s = cardName.Substring(5, 2);    //s = "01" or "10"

        // Reads the two characters at positions 5–6: "S010-01" gives "01", returned as 1; a "-10"
        // suffix gives 10; a first digit other than 0 or 1 gives -1, and names shorter than seven
        // characters throw.
        if (s.Substring(0, 1) == "0")    //s = "01", 則index取為1,
        {
            return int.Parse(s.Substring(1, 1));   //index取為1
        }
        else if (s.Substring(0, 1) == "1")   //s = "10"
        {
            return int.Parse(s.Substring(0, 2));       //index取為10
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Reads characters 2..3 as a one-based number and returns it zero-based: "A002-..." gives "02",
    /// so 1; "10" gives 9; "20" gives 19; other leading digits give -1.
    /// </summary>
    public int GetCardIndex(string cardName)        //給OnClickConfirmButton(), 解析卡手牌數字部分, 給出index回cardSprite[]找回Spell卡片
    {
        //cardName = "S010-01"
        string s = cardName.Substring(2, 2);        //s = "01" or "10"

        // A name whose digits read "00", such as "B000-02", also lands here and returns -1.
        if (s.Substring(0, 1) == "0")               //s = "01", 則index取為0,
        {
            return (int.Parse(s.Substring(1, 1)) - 1);   //index取為0
        }
        else if (s.Substring(0, 1) == "1" || s.Substring(0, 1) == "2")     //s = "10" or "20"
        {
            return (int.Parse(s.Substring(0, 2)) - 1);                   //index取為9 or 19
        }
        else
        {
            return -1;  //e.g. -1 是沒有, 就會更換失敗
        }
    }
}
