using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Opening-hand slot that previews its card on hover.
/// </summary>
public class _25_StartingHandsCardSlot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image showCardImage;                   //showCard目的地
    private Image cardImage;                      //抽到的牌

    public void Awake()
    {
        cardImage = transform.Find("CardImage").GetComponent<Image>();
    }

    void Start()
    {

    }

    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)     //開局劇場需求需要開局http://www.codebye.com/unity-ugui-hover-after-callback-function.html
    {
        // Preview appears 100 units above the preview image's anchored position.
        Vector3 toPos = showCardImage.rectTransform.anchoredPosition + new Vector2(0, 100f);           //設定出現位置
        _09_ShowCard.instance.ShowMyCard(GetCardIndex(), toPos);
    }

    public void OnPointerExit(PointerEventData eventData)     
    {
        _09_ShowCard.instance.CloseShowCard();
    }

    /// <summary>
    /// Same parse as _24_StartingHands.GetCardIndex but not reduced by one: "01" gives 1, "10"
    /// gives 10, "20" gives 20.
    /// </summary>
    public int GetCardIndex()           //取得cardsprite的index值
    {
        //cardName = "S010-01"
        string s = cardImage.sprite.name.Substring(2, 2);        //s = "01" or "10"

        if (s.Substring(0, 1) == "0")               //s = "01", 則index取為1,
        {
            return (int.Parse(s.Substring(1, 1)));   //index取為1
        }
        else if (s.Substring(0, 1) == "1" || s.Substring(0, 1) == "2")     //s = "10" or "20"
        {
            return (int.Parse(s.Substring(0, 2)));                   //index取為10 or 20
        }
        else
        {
            return -1;  //e.g. -1 是沒有
        }
    }
}
