/*
 * Keeps each hero's fight cards in its own list and runs bulk operations over both lists. These
 * operations hide attack markers, reset attack and move flags, toggle raycast targets, and briefly
 * move taunt cubes. Added cards are re-parented under this transform, and removed cards are
 * destroyed after one second. Start subscribes OnNewRound to the game controller's round event, so
 * that controller's instance must exist by then. isDetectTaunt is a one-shot flag: Update clears
 * it and starts a single taunt-detection coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _10_FightCardController : MonoBehaviour
{
    public static _10_FightCardController instance;
    //对战场地控制器
    public Transform boardController;
    //移动的卡
    public GameObject moveCard;
    //移动区域
    public GameObject moveArea;

    public bool isDetectTaunt;


    //战斗卡集合
    public List<GameObject> fightCardHero1List=new List<GameObject>();
    public List<GameObject> fightCardHero2List=new List<GameObject>();
    public void Awake()
    {
        instance = this;
        // transform.Find searches only direct children, by the name BoardController.
        boardController=transform.Find("BoardController").transform;
    }

    void Start()
    {
        _04_GameController.instance.OnNewRound += OnNewRound;
    }
    
    void Update()
    {
        if (isDetectTaunt)
        {
            // The flag is cleared before the coroutine starts, so each time the flag is set, only
            // one pass runs.
            isDetectTaunt = false;
            StartCoroutine(DetectTauntFightCard());
        
        }
        
    }
    
    //添加战斗卡到集合
    public void AddFightCardHero1(GameObject card)
    {
        card.transform.SetParent(transform);
        fightCardHero1List.Add(card);
    }
    //添加战斗卡到集合
    public void AddFightCardHero2(GameObject card)
    {
        card.transform.SetParent(transform);
        fightCardHero2List.Add(card);
    }
    
    //移除战斗卡从集合
    public void RemoveFightCardHero1(GameObject card)
    {
        fightCardHero1List.Remove(card);
        // The card leaves the list at once, so loops over the list skip it, but the object itself
        // stays for one more second.
        Destroy(card,1);
    }
    //移除战斗卡从集合
    public void RemoveFightCardHero2(GameObject card)
    {
        fightCardHero2List.Remove(card);
        Destroy(card,1);
    }

    //关闭战斗卡攻击标志
    public void CloseFightCardAttackImage()
    {
        // For every card in both lists, this hides the attacker marker and both attack images and
        // clears isShowAttackArea. It then hides the preview card.
        for(int i=0;i<fightCardHero1List.Count;i++)
        {
            fightCardHero1List[i].GetComponent<_08_Card>().attackerImage.SetActive(false);
            //关闭显示攻击区域
            fightCardHero1List[i].GetComponent<_08_Card>().isShowAttackArea = false;
            fightCardHero1List[i].GetComponent<_08_Card>().attackImageHero1.SetActive(false);
            fightCardHero1List[i].GetComponent<_08_Card>().attackImageHero2.SetActive(false);
        }
        for(int i=0;i<fightCardHero2List.Count;i++)
        {
            fightCardHero2List[i].GetComponent<_08_Card>().attackerImage.SetActive(false);
            //关闭显示攻击区域
            fightCardHero2List[i].GetComponent<_08_Card>().isShowAttackArea = false;
            fightCardHero2List[i].GetComponent<_08_Card>().attackImageHero1.SetActive(false);
            fightCardHero2List[i].GetComponent<_08_Card>().attackImageHero2.SetActive(false);
        }
        _09_ShowCard.instance.CloseShowCard();
    }
    
    //关闭战斗卡攻击标志
    public void CloseFightCardAttackImage(GameObject card)
    {
        // The overload skips the given card and closes the fight-cube attack images instead of the
        // preview.
        for(int i=0;i<fightCardHero1List.Count;i++)
        {
            if (card != fightCardHero1List[i].gameObject)
            {
                fightCardHero1List[i].GetComponent<_08_Card>().attackerImage.SetActive(false);
                //关闭显示攻击区域
                fightCardHero1List[i].GetComponent<_08_Card>().isShowAttackArea = false;
                fightCardHero1List[i].GetComponent<_08_Card>().attackImageHero1.SetActive(false);
                fightCardHero1List[i].GetComponent<_08_Card>().attackImageHero2.SetActive(false);
            }
        }
        for(int i=0;i<fightCardHero2List.Count;i++)
        {
            if (card != fightCardHero2List[i].gameObject)
            {
                
                fightCardHero2List[i].GetComponent<_08_Card>().attackerImage.SetActive(false);
                //关闭显示攻击区域
                fightCardHero2List[i].GetComponent<_08_Card>().isShowAttackArea = false;
                fightCardHero2List[i].GetComponent<_08_Card>().attackImageHero1.SetActive(false);
                fightCardHero2List[i].GetComponent<_08_Card>().attackImageHero2.SetActive(false);
            }
        }
        _15_FightCubeController.instance.CloseFightCubeAttackImage();
    }


    //更新战斗卡攻击状态
    public void UpdateFightCardState(string heroName)
    {
        // The named hero's opponent gets reset. For example, "hero1" sets isAttack and isMove to
        // false on every card in fightCardHero2List, and "hero2" does the same for
        // fightCardHero1List. Any other string changes nothing.
        if (heroName == "hero1")
        {
            for (int i = 0; i < fightCardHero2List.Count; i++)
            {
                fightCardHero2List[i].GetComponent<_08_Card>().isAttack = false;
                fightCardHero2List[i].GetComponent<_08_Card>().isMove = false;
            }
            
        } else if (heroName == "hero2")
        {
            for (int i = 0; i < fightCardHero1List.Count; i++)
            {
                fightCardHero1List[i].GetComponent<_08_Card>().isAttack = false;
                fightCardHero1List[i].GetComponent<_08_Card>().isMove = false;
            }
            
        }
        
    }
    
    //设置Raycast的开关
    public void SetAllBoardImageRaycastTarget(bool isOpen)
    {
        for (int i = 0; i < fightCardHero1List.Count;i++)
        {
            // Only cards with isBoard set are changed.
            if (fightCardHero1List[i].GetComponent<_08_Card>().isBoard)
            {
                fightCardHero1List[i].GetComponent<_08_Card>().SetBoardImageRaycastTarget(isOpen);
            }
        }
        for (int i = 0; i < fightCardHero2List.Count;i++)
        {
            if (fightCardHero2List[i].GetComponent<_08_Card>().isBoard)
            {
                fightCardHero2List[i].GetComponent<_08_Card>().SetBoardImageRaycastTarget(isOpen);
            }
        }
      
    }
    
    //检测所有带嘲讽的战斗卡
    public IEnumerator DetectTauntFightCard()
    {
        // Each living taunt card's cube moves to the generator's fromCard position for 0.1 s and
        // then returns to its saved position. Cards are handled one after another, so three taunt
        // cards take about 0.3 s. Hero1's cards go first.
        for(int i=0;i<fightCardHero1List.Count;i++)
        {
            GameObject card = fightCardHero1List[i];
            if (card.GetComponent<_08_Card>().isTaunt&&!card.GetComponent<_08_Card>().isDead)
            {
                Vector3 toPosition = card.GetComponent<_08_Card>().tauntCardCube.transform.position;
                card.GetComponent<_08_Card>().tauntCardCube.transform.position = _05_CardGenerator.instance.fromCard.position;
                // The loop reads Count again after each wait, so cards added or removed in the
                // meantime change what is visited.
                yield return new WaitForSeconds(0.1f);
                card.GetComponent<_08_Card>().tauntCardCube.transform.position = toPosition;
         
            }
        }
        for(int i=0;i<fightCardHero2List.Count;i++)
        {
            GameObject card = fightCardHero2List[i];
            if (card.GetComponent<_08_Card>().isTaunt&&!card.GetComponent<_08_Card>().isDead)
            {
                Vector3 toPosition =  card.GetComponent<_08_Card>().tauntCardCube.transform.position;
                card.GetComponent<_08_Card>().tauntCardCube.transform.position = _05_CardGenerator.instance.fromCard.position;
                yield return new WaitForSeconds(0.1f);
                card.GetComponent<_08_Card>().tauntCardCube.transform.position = toPosition;
            }
        }
       
    }
    
    
    //是否存在战斗卡
    public bool IsExistFightCard(GameObject excludeCard)
    {
        // Returns true at the first card, other than excludeCard, whose cardIndex is not 0 and
        // whose isBoard is false. Hero1's list is checked first. If every other card is a board
        // card or has index 0, the result is false.
        for (int i = 0; i < fightCardHero1List.Count; i++)
        {
            if (fightCardHero1List[i] != excludeCard)
            {
                _08_Card fightCard1 =fightCardHero1List[i].GetComponent<_08_Card>();
                if (fightCard1.cardIndex != 0&&!fightCard1.isBoard)
                {
                    return true;
                }
                
            }
        }
        for (int i = 0; i < fightCardHero2List.Count; i++)
        {
            if (fightCardHero2List[i] != excludeCard)
            {
                _08_Card fightCard2 =fightCardHero2List[i].GetComponent<_08_Card>();
                if (fightCard2.cardIndex != 0&&!fightCard2.isBoard)
                {
                    return true;
                }
                
            }
        }

        return false;
    }
    
    
    
    
    //监听新一轮初始化执行的操作
    public void OnNewRound(string currentHeroName)
    {
       // This runs through the round event subscription made in Start.
       UpdateFightCardState(currentHeroName); 
    }
    
}
