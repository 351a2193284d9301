/*
 * Spell card in a hero's hand that the current hero can drag; an "aimSpell" turns into a red 50×50
 * crosshair while dragged and reverts to its 35×35 picture when released. Start fills the card's
 * values from its name, then keeps the original sprite for that revert. CastSpellCard, given a
 * fight card, runs the effect chosen by cardIndex. The attack effect spawns a visual on the
 * target, applies damage after a delay and lets the target settle its damage; it then marks this
 * card cast and destroys it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class _26_SpellCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public int cardIndex;
    public int crystal;
    public string spellType;
    public string cardName;
    public Sprite[] spellCardSprites;
    public GameObject[] attackEffects;
    public int attackEffectIndex;

    private Image cardImage;
    public Sprite spellSprite;         //魔法卡圖
    public Sprite aimSprite;           //準心卡圖
    private Outline outline;
    public bool isCast = false;      //用來確認是否使用過了

    public void Awake()
    {
        cardImage = GetComponent<Image>();                          //抓自已圖檔
        outline = GetComponent<Outline>();
    }

	void Start () 
    {
        SetInitialValue();
        spellSprite = cardImage.sprite;                             //抓魔法卡圖後, 才改變圖檔
    }

    void Update()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Dragging is refused during fight-card boarding, attacker selection and card generation;
        // the tag must match the hero whose turn it is, and a cast card never moves.
        if (_04_GameController.instance.isSummonFightCard_Boarding == false && _04_GameController.instance.isAttacker == false && _04_GameController.instance.gameState != GameState.CardGenerating)

        {
            if ((tag == "MySpellCardHero1" && _04_GameController.instance.currentHeroName == "hero1") ||
                (tag == "MySpellCardHero2" && _04_GameController.instance.currentHeroName == "hero2"))
            {
                if (isCast == false)
                {
                    _04_GameController.instance.isDragging = true;
                    // With raycasts off, the dragged image no longer sits under the pointer for
                    // the event system, so whatever is beneath it can receive the drop.
                    cardImage.raycastTarget = false;
                    if (spellType == "directSpell")
                    {
                        DragDirectSpellCard();
                    }
                    else if (spellType == "aimSpell")
                    {
                        DragAimSpellCard();
                    }
                    _16_GameSoundController.instance.PlaySoundLoop("holdCard_Sound");
                }
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_04_GameController.instance.isSummonFightCard_Boarding == false && _04_GameController.instance.isAttacker == false && _04_GameController.instance.gameState != GameState.CardGenerating)
        {
            if ((tag == "MySpellCardHero1" && _04_GameController.instance.currentHeroName == "hero1" )||
                (tag == "MySpellCardHero2" && _04_GameController.instance.currentHeroName == "hero2" ))
            {
                if (isCast == false)
                {
                    transform.position = eventData.position;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Unlike the begin and drag handlers, this only checks tag and turn, so the drag flag and
        // raycast target are restored even if a mode started mid-drag.
        if ((tag == "MySpellCardHero1" && _04_GameController.instance.currentHeroName == "hero1" )||
            (tag == "MySpellCardHero2" && _04_GameController.instance.currentHeroName == "hero2"))
        {
            _04_GameController.instance.isDragging = false;
            cardImage.raycastTarget = true;
            EndDragSpellCard();  

            if (tag == "MySpellCardHero1")
            {
                _06_MyCard.instance.UpdateShowCard(); 
            }
            else if (tag == "MySpellCardHero2")
            {
                _07_EnemyCard.instance.UpdateShowCard();
            }

            _16_GameSoundController.instance.ClosePlaySoundLoop();
        }
    }

    public void DragDirectSpellCard()
    {
        
    }

    public void DragAimSpellCard()
    {
        cardImage.sprite = aimSprite;
        cardImage.color = Color.red;
        outline.effectDistance = new Vector3(1f, -1f);
        cardImage.rectTransform.sizeDelta = new Vector2(50, 50);
        GetComponent<BoxCollider2D>().size = new Vector2(50f, 50f);
    }

    public void EndDragSpellCard()
    {
        if (isCast == false)
        {
            cardImage.sprite = spellSprite;
            cardImage.color = Color.white;
            outline.effectDistance = new Vector3(2f, -2f);
            cardImage.rectTransform.sizeDelta = new Vector2(35f, 35f);
            GetComponent<BoxCollider2D>().size = new Vector2(35f, 35f);
        }
    }

    public void CastSpellCard(GameObject fightCard)
    {
        // Only cardIndex 0 has an effect, dealing 3 damage; any other index does nothing.
        switch (cardIndex)
        {
            case 0:
                StartCoroutine(AttackSpellCard(fightCard, 3));
                break;
        }
    }

    public IEnumerator AttackSpellCard(GameObject fightCard, int damage)
    {
        transform.position = _05_CardGenerator.instance.fromCard.position;              //先回到牌庫
        _08_Card card = fightCard.GetComponent<_08_Card>();
        // The effect is parented with worldPositionStays false and then snapped to the target's
        // world position so it sits on the card; it is destroyed after 1.3 s.
        GameObject attackEffect = Instantiate(attackEffects[attackEffectIndex], fightCard.transform.localPosition, fightCard.transform.localRotation) as GameObject;
        attackEffect.transform.SetParent(fightCard.transform, false);
        attackEffect.transform.position = fightCard.transform.position;            //再產生攻擊效果
        Destroy(attackEffect, 1.3f);

        yield return new WaitForSeconds(0.7f);

        card.hurtText.text = "-" + damage.ToString();
        card.hurtAnim.DORestart(false);
        // Example: a fight card at 5 health drops to 2; the new numbers are shown now, and
        // TakeDamageEnd runs 1.2 s later, 1.9 s after the cast began.
        card.health -= damage;
        card.SetAttackAndHealthText();                                              //拆單位, 最後再結算

        yield return new WaitForSeconds(1.20f);

        //判斷destroy否, 就CheckHealth移到這, 因為物理攻擊比魔攻合理, 先物攻死了, 魔法就不留4汁

        card.TakeDamageEnd();

        // isCast must be set before EndSpellCard, which destroys this object only when the flag is
        // true.
        isCast = true;
        EndSpellCard();
    }

    public void EndSpellCard()
    {
        if (isCast == true)
        {
            Destroy(gameObject);                                            //使用完就消除回收
        }
    }

    public void SetInitialValue()                                          //設定魔法牌初始值
    {
        // Only "B000-02" is recognised; other names keep their inspector values. Its crystal of 2
        // matches what GetCardCrystal would parse from the "-02" suffix.
        switch (cardName)
        {
            case "B000-02":
                cardIndex = 0;
                crystal = 2;
                spellType = "aimSpell";
                attackEffectIndex = 0;
                break;
        }
    }
}
