/*
 * Singleton tooltip that shows a titled help note at a given anchored position for the keys
 * "heroCrystal" or "heroDeckCount", and hides it by scaling to zero and moving it to the deck
 * origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class _28_GameNote : MonoBehaviour
{
    public static _28_GameNote instance;

    private Image image;
    public Text titleText;
    public Text contentText;

    public void Awake()
    {
        instance = this;
        image = GetComponent<Image>();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void ShowGameNote(string note, Vector2 toPosition)
    {
        // An unknown key keeps the previous title and content but still moves and shows the panel.
        switch (note)
        {
            case "heroCrystal":
                titleText.text = "水晶";
                contentText.text = "當你的回合開始時，你會獲得一顆新的水晶，空的水晶也會恢復。";
                break;


            case "heroDeckCount":
                titleText.text = "牌庫";
                contentText.text = "每回合可以選擇一張手牌，和牌庫裡的牌交換一次。";
                break;
        }

        //傳訊息用
        image.rectTransform.anchoredPosition = toPosition;
        image.rectTransform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void CloseGameNote()
    {
        image.rectTransform.anchoredPosition = _05_CardGenerator.instance.fromCard.position;
        image.rectTransform.localScale = new Vector3(0f, 0f, 0f);
    }
}
