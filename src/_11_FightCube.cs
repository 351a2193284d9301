/*
 * Drives one square of a 63-square board. Its tag records its state: empty as "FightCube", holding
 * a hero's card as "FightCardHero1"/"FightCardHero2", or claimed as that hero's area as
 * "FightBlue"/"FightRed". Its Image colour shows that state and live hints. Each frame Update
 * works out, from the four neighbours in detectCubes, which side may place a card here and whether
 * a board may go here, then paints highlights while a card is dragged or boards are being placed.
 * Trigger callbacks react to overlapping dragged cards, placed cards, their area and attack-range
 * colliders and "MoveCube" markers, and they write both this square's tag and the card's
 * isCanSummon/isBreakSummon flags. Cards land here by drag-drop (OnDrop) or by click
 * (OnPointerClick starting SummonFightCard); both fresh-summon paths end in DetectSummonBoard,
 * which may put the game into board mode that later clicks serve through SummonBoard.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _11_FightCube : MonoBehaviour, IDropHandler, IPointerClickHandler
{
    /// <summary>
    /// Position of this square in _15_FightCubeController.instance.fightCubes, 0 to 62.
    /// SetDetectCubes treats it as seven runs of nine, so +1/-1 stays inside a run and +9/-9
    /// reaches the neighbouring run.
    /// </summary>
    public int index;
    // 检测到的格子
    public GameObject[] detectCubes = new GameObject[4];
    /// <summary>
    /// Whether hero1 may place a card here. UpdateIsCanSummon rewrites it every frame from this
    /// square's tag or its neighbours, and the trigger callbacks, the click handler and the
    /// highlight methods read it.
    /// </summary>
    public bool isCanSummonHero1;
    /// <summary>
    /// Hero2 counterpart of isCanSummonHero1, computed by the same rules with the red/hero2 tags.
    /// </summary>
    public bool isCanSummonHero2;
    /// <summary>
    /// Raised by UpdateIsCanSummon when a neighbouring square's card or board has isSummonBoarding
    /// set. Nothing in this class sets it back to false.
    /// </summary>
    public bool isCanSummonBoard;
    /// <summary>
    /// True while a collider tagged "MoveCube" overlaps this square; OnTriggerStay2D sets it and
    /// OnTriggerExit2D clears it. A card in a normal move may only land where this is true.
    /// </summary>
    public bool isCanMove;

    private Image fightCubeImage;
    /// <summary>
    /// Colour roles: green and gray tell a dragged card hovering over an empty square whether it
    /// can land. Yellow marks squares open to the current placement, and blue and red mark squares
    /// owned by hero1 and hero2.
    /// </summary>
    public Color colorGreen;
    public Color colorGray;
    public Color colorYellow;
    public Color colorBlue;
    public Color colorRed;
    /// <summary>
    /// Shown while this square lies in the displayed attack range of a hero1 card (collider
    /// "AttackAreaHero1") and holds no card or board. attackImageHero2 is the hero2 counterpart.
    /// </summary>
    private GameObject attackImageHero1;
    private GameObject attackImageHero2;
    /// <summary>
    /// Hint shown by ShowIsCanSummonBoard on squares a board may be placed on; UpdateFightCube
    /// hides it again.
    /// </summary>
    private GameObject touchImage;

    /// <summary>
    /// Board piece that SummonBoard created on this square. While it is set, an owned square still
    /// counts as placeable for its owner, and the attack-range markers are not shown here.
    /// </summary>
    public GameObject fightCube_Board;
    /// <summary>
    /// Card placed on this square by OnDrop or SummonFightCard. Neighbouring squares read its
    /// isSummonBoarding in UpdateIsCanSummon.
    /// </summary>
    public GameObject fightCube_Card;

    public void Awake()
    {
        // The three children must exist under these exact names. Otherwise transform.Find returns
        // null and reading .gameObject throws.
        fightCubeImage = GetComponent<Image>();
        attackImageHero1 = transform.Find("AttackImageHero1").gameObject;
        attackImageHero2 = transform.Find("AttackImageHero2").gameObject;
        touchImage = transform.Find("TouchImage").gameObject;
    }

    private void Start()
    {
        // Runs in Start, so the lookup into _15_FightCubeController.instance.fightCubes happens
        // after every Awake in the scene has run.
        SetDetectCubes();
    }

    private void Update()
    {
        // The flags are recomputed before the highlight calls so the colours use this frame's
        // neighbour state. Both highlight methods only ever paint yellow; returning a square to
        // white or its owner colour is done by UpdateFightCube and OnTriggerExit2D.
        UpdateIsCanSummon();

        if (_04_GameController.instance.isSummonFightCard_Boarding)
        {
            ShowIsCanSummonBoard();
        }

        if (_04_GameController.instance.isDragging)
        {
            ShowIsCanSummonFightCard();
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        // The dropped object is whatever the pointer was dragging. Only objects tagged
        // "MyCardHero1" or "MyCardHero2" are handled, and for those an _08_Card component is
        // assumed.
        GameObject summonCard = eventData.pointerDrag;

        // 召唤英雄1的随从卡牌
        if (summonCard.tag == "MyCardHero1")
        {
            // isCanSummon was set by OnTriggerStay2D while the card hovered, so a drop on a square
            // the card never qualified for does nothing.
            if (summonCard.GetComponent<_08_Card>().isCanSummon)
            {
                int needCrystal = summonCard.GetComponent<_08_Card>().crystal;
                // Crystal is paid before choosing between the summon and move cases. When
                // ConsumeCrystal reports failure, nothing else in this method happens.
                bool isSummon = _01_Hero1Crystal.instance.ConsumeCrystal(needCrystal);

                // Fresh summon from hand: the card leaves the hand list, joins hero1's fight cards
                // and is linked to this square both ways (fightCard_FightCube and fightCube_Card).
                // It then fires its battlecry and may enter board mode.
                if (isSummon && !_04_GameController.instance.isMoving)
                {
                    // Unless isMoveCrystal is set, the cost is zeroed once paid, so later moves
                    // through the isMoving branch consume nothing. Example: a card costing 3
                    // without isMoveCrystal moves for 0; with isMoveCrystal every move consumes 3.
                    if (!summonCard.GetComponent<_08_Card>().isMoveCrystal)
                    {
                        summonCard.GetComponent<_08_Card>().crystal = 0;
                        summonCard.GetComponent<_08_Card>().initialCrystal = 0;
                    }

                    _04_GameController.instance.isSumming = false;
                    summonCard.GetComponent<_08_Card>().isSummon = true;
                    summonCard.transform.position = transform.position;
                    summonCard.GetComponent<_08_Card>().fightCard_FightCube = this.gameObject;
                    // The tag change turns a hand card into a board card. From now on
                    // OnTriggerStay2D claims the squares it overlaps as "FightCardHero1".
                    summonCard.tag = "FightCardHero1";
                    _06_MyCard.instance.RemoveCard(summonCard);
                    _10_FightCardController.instance.AddFightCardHero1(summonCard);

                    fightCube_Card = summonCard.gameObject;

                    summonCard.GetComponent<_08_Card>().BattlecryCardAbility();

                    summonCard.GetComponent<_08_Card>().PlaySummonCardAnimation();

                    _16_GameSoundController.instance.ClosePlaySoundLoop();
                    _16_GameSoundController.instance.PlaySound("summonCard_Sound");

                    // Hosted on this square, so the 0.1 s wait inside DetectSummonBoard continues
                    // after the drop handler has returned.
                    StartCoroutine(DetectSummonBoard(summonCard));
                }
                else if (isSummon && _04_GameController.instance.isMoving)
                {
                    // Unity's Vector3 == tolerates tiny differences, so a drop onto the square the
                    // card started from counts as cancelling the move.
                    if (summonCard.GetComponent<_08_Card>().currentPosition == transform.position)
                    {
                        summonCard.GetComponent<_08_Card>().isFightCardMoveing = false;

                        summonCard.GetComponent<_08_Card>().SetMoveCard(false);

                        // 回收消耗
                        _01_Hero1Crystal.instance.RecoverCrystal(needCrystal);

                        _04_GameController.instance.isMoving = false;
                        _04_GameController.instance.isFlyMoving = false;
                        summonCard.GetComponent<_08_Card>().isSummon = true;
                        summonCard.transform.position = transform.position;
                        summonCard.tag = "FightCardHero1";

                        fightCube_Card = summonCard.gameObject;

                        // CardCubeSummonBoard is called on both move outcomes, after this square
                        // records the card again.
                        summonCard.GetComponent<_08_Card>().CardCubeSummonBoard();

                        // 关闭自身和其他卡牌的移动征兆效果对象
                        _16_GameSoundController.instance.ClosePlaySoundLoop();
                    }
                    else
                    {
                        summonCard.GetComponent<_08_Card>().isFightCardMoveing = false;

                        summonCard.GetComponent<_08_Card>().SetMoveCard(false);

                        _04_GameController.instance.isMoving = false;
                        _04_GameController.instance.isFlyMoving = false;
                        // isMove and the new fightCard_FightCube are set only on a real
                        // relocation, not when the card returns to its own square.
                        summonCard.GetComponent<_08_Card>().isMove = true;
                        summonCard.GetComponent<_08_Card>().isSummon = true;
                        summonCard.transform.position = transform.position;
                        summonCard.GetComponent<_08_Card>().fightCard_FightCube = this.gameObject;
                        summonCard.tag = "FightCardHero1";

                        fightCube_Card = summonCard.gameObject;

                        summonCard.GetComponent<_08_Card>().CardCubeSummonBoard();

                        // A moved taunt card raises
                        // _10_FightCardController.instance.isDetectTaunt. A convert card without
                        // taunt instead restarts UpdateConvertFightCardState as a coroutine on
                        // this square.
                        if (summonCard.GetComponent<_08_Card>().isTaunt)
                        {
                            _10_FightCardController.instance.isDetectTaunt = true;
                        }

                        if (summonCard.GetComponent<_08_Card>().isConvert && !summonCard.GetComponent<_08_Card>().isTaunt)
                        {
                            StartCoroutine(summonCard.GetComponent<_08_Card>().UpdateConvertFightCardState());
                        }

                        // 关闭自身和其他卡牌的移动征兆效果对象
                        _16_GameSoundController.instance.ClosePlaySoundLoop();
                        _16_GameSoundController.instance.PlaySound("moveCard_Sound");
                    }
                }
            }
        }
        // 召唤英雄2的随从卡牌
        else if (summonCard.tag == "MyCardHero2")
        {
            // Hero2 branch: the same three cases as hero1, but paying from _02_Hero2Crystal,
            // removing from _07_EnemyCard, registering with AddFightCardHero2 and tagging
            // "FightCardHero2".
            if (summonCard.GetComponent<_08_Card>().isCanSummon)
            {
                int needCrystal = summonCard.GetComponent<_08_Card>().crystal;
                bool isSummon = _02_Hero2Crystal.instance.ConsumeCrystal(needCrystal);

                if (isSummon && !_04_GameController.instance.isMoving)
                {
                    if (!summonCard.GetComponent<_08_Card>().isMoveCrystal)
                    {
                        summonCard.GetComponent<_08_Card>().crystal = 0;
                        summonCard.GetComponent<_08_Card>().initialCrystal = 0;
                    }

                    _04_GameController.instance.isSumming = false;
                    summonCard.GetComponent<_08_Card>().isSummon = true;
                    summonCard.transform.position = transform.position;
                    summonCard.GetComponent<_08_Card>().fightCard_FightCube = this.gameObject;
                    summonCard.tag = "FightCardHero2";
                    _07_EnemyCard.instance.RemoveCard(summonCard);
                    _10_FightCardController.instance.AddFightCardHero2(summonCard);

                    fightCube_Card = summonCard.gameObject;

                    summonCard.GetComponent<_08_Card>().BattlecryCardAbility();

                    summonCard.GetComponent<_08_Card>().PlaySummonCardAnimation();

                    _16_GameSoundController.instance.ClosePlaySoundLoop();
                    _16_GameSoundController.instance.PlaySound("summonCard_Sound");

                    StartCoroutine(DetectSummonBoard(summonCard));
                }
                else if (isSummon && _04_GameController.instance.isMoving)
                {
                    if (summonCard.GetComponent<_08_Card>().currentPosition == transform.position)
                    {
                        summonCard.GetComponent<_08_Card>().isFightCardMoveing = false;

                        summonCard.GetComponent<_08_Card>().SetMoveCard(false);

                        // 回收消耗
                        _02_Hero2Crystal.instance.RecoverCrystal(needCrystal);

                        _04_GameController.instance.isMoving = false;
                        _04_GameController.instance.isFlyMoving = false;
                        summonCard.GetComponent<_08_Card>().isSummon = true;
                        summonCard.transform.position = transform.position;
                        summonCard.tag = "FightCardHero2";

                        fightCube_Card = summonCard.gameObject;

                        summonCard.GetComponent<_08_Card>().CardCubeSummonBoard();

                        // 关闭自身和其他卡牌的移动征兆效果对象
                        _16_GameSoundController.instance.ClosePlaySoundLoop();
                    }
                    else
                    {
                        summonCard.GetComponent<_08_Card>().isFightCardMoveing = false;

                        summonCard.GetComponent<_08_Card>().SetMoveCard(false);

                        _04_GameController.instance.isMoving = false;
                        _04_GameController.instance.isFlyMoving = false;
                        summonCard.GetComponent<_08_Card>().isMove = true;
                        summonCard.GetComponent<_08_Card>().isSummon = true;
                        summonCard.transform.position = transform.position;
                        summonCard.GetComponent<_08_Card>().fightCard_FightCube = this.gameObject;
                        summonCard.tag = "FightCardHero2";

                        fightCube_Card = summonCard.gameObject;

                        summonCard.GetComponent<_08_Card>().CardCubeSummonBoard();

                        if (summonCard.GetComponent<_08_Card>().isTaunt)
                        {
                            _10_FightCardController.instance.isDetectTaunt = true;
                        }

                        if (summonCard.GetComponent<_08_Card>().isConvert && !summonCard.GetComponent<_08_Card>().isTaunt)
                        {
                            StartCoroutine(summonCard.GetComponent<_08_Card>().UpdateConvertFightCardState());
                        }

                        // 关闭自身和其他卡牌的移动征兆效果对象
                        _16_GameSoundController.instance.ClosePlaySoundLoop();
                        _16_GameSoundController.instance.PlaySound("moveCard_Sound");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unity calls this on every physics step for each collider still overlapping, so every rule
    /// below is re-applied continuously rather than once per entry.
    /// </summary>
    public void OnTriggerStay2D(Collider2D col)
    {
        // First block: hero1's dragged card, seen either as the card collider ("MyCardHero1") or
        // its area collider ("FightBlue"), whose owning _08_Card sits two levels up at
        // parent.parent. Dead cards and calls made while nothing is dragged are ignored.
        if ((col.tag == "MyCardHero1" && _04_GameController.instance.isDragging && !col.GetComponent<_08_Card>().isDead)
            || (col.tag == "FightBlue" && _04_GameController.instance.isDragging && !col.transform.parent.parent.GetComponent<_08_Card>().isDead))
        {
            // The green/gray hover tint applies only to empty squares. It reads isCanSummon as
            // left by earlier calls, because the assignments further down take effect on the next
            // call.
            if (tag == "FightCube")
            {
                // 上色
                bool isDraggedCardCanSummon = false;
                if (col.tag == "MyCardHero1")
                {
                    isDraggedCardCanSummon = col.GetComponent<_08_Card>().isCanSummon;
                }
                else if (col.tag == "FightBlue")
                {
                    isDraggedCardCanSummon = col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon;
                }

                if (isDraggedCardCanSummon)
                {
                    fightCubeImage.color = colorGreen;
                }
                else
                {
                    fightCubeImage.color = colorGray;
                }
            }

            // 上色
            if (isCanSummonHero1)
            {
                // 选中的卡牌为随从卡牌
                if (col.tag == "MyCardHero1" && !col.GetComponent<_08_Card>().isBreakSummon)
                {
                    // 如果为移动卡牌，则需要检测目标棋格是否可以移动
                    if (col.GetComponent<_08_Card>().isFightCardMoveing)
                    {
                        // A card in move mode qualifies only on a square under a "MoveCube"; a
                        // card being summoned qualifies on any hero1-eligible square. Once
                        // isBreakSummon is set, neither qualifies until OnTriggerExit2D clears it.
                        if (isCanMove)
                        {
                            col.GetComponent<_08_Card>().isCanSummon = true;
                        }
                        else
                        {
                            col.GetComponent<_08_Card>().isCanSummon = false;
                        }
                    }
                    // 如果为召唤卡牌，则不需要检测以前的棋格是否可以移动
                    else
                    {
                        col.GetComponent<_08_Card>().isCanSummon = true;
                    }
                }
                // 选中的卡牌为随从卡牌的征兆效果对象
                else if (col.tag == "FightBlue" && !col.transform.parent.parent.GetComponent<_08_Card>().isBreakSummon)
                {
                    // For the area collider, only the owning card's isBreakSummon can block;
                    // isCanMove is not consulted.
                    col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon = true;
                }
                // 选中的卡牌为随从卡牌的战斗格阻挡效果对象
                else if (col.tag == "FightCardHero1" && col.GetComponent<_08_Card>().isBoard && !col.GetComponent<_08_Card>().isBreakSummon)
                {
                    col.GetComponent<_08_Card>().isCanSummon = true;
                }
            }


            // 上色
            if ((tag == "FightCardHero2" && col.tag == "FightBlue" && col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon)
                || (tag == "FightRed" && col.tag == "FightBlue" && col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon))
            {
                // Overlapping a hero2-owned square (card or red area) vetoes the drag:
                // isBreakSummon latches and isCanSummon drops. Example: a hero1 card straddling a
                // blue square and a red square first gets isCanSummon true from the blue one. The
                // red one then latches isBreakSummon, after which the blue square's branch is
                // skipped.
                col.transform.parent.parent.GetComponent<_08_Card>().isBreakSummon = true;
                col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon = false;
            }
            if ((tag == "FightCardHero2" && col.tag == "MyCardHero1" && col.GetComponent<_08_Card>().isCanSummon)
                || (tag == "FightRed" && col.tag == "MyCardHero1" && col.GetComponent<_08_Card>().isCanSummon))
            {
                // Same veto for the card collider itself. The condition requires isCanSummon true,
                // so it fires once and then stays latched.
                col.GetComponent<_08_Card>().isBreakSummon = true;
                col.GetComponent<_08_Card>().isCanSummon = false;
            }
        }
        else if ((col.tag == "MyCardHero2" && _04_GameController.instance.isDragging && !col.GetComponent<_08_Card>().isDead)
            || (col.tag == "FightRed" && _04_GameController.instance.isDragging && !col.transform.parent.parent.GetComponent<_08_Card>().isDead))
        {
            // Mirror block for hero2's dragged card ("MyCardHero2") or its area ("FightRed");
            // hero1's squares ("FightCardHero1", "FightBlue") act as the veto.
            if (tag == "FightCube")
            {
                // 上色
                bool isDraggedCardCanSummon = false;
                if (col.tag == "MyCardHero2")
                {
                    // Reads the flag before this call changes it, as in the hero1 block.
                    isDraggedCardCanSummon = col.GetComponent<_08_Card>().isCanSummon;
                }
                else if (col.tag == "FightRed")
                {
                    isDraggedCardCanSummon = col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon;
                }

                if (isDraggedCardCanSummon)
                {
                    fightCubeImage.color = colorGreen;
                }
                else
                {
                    fightCubeImage.color = colorGray;
                }
            }

            // 上色
            if (isCanSummonHero2)
            {
                // 选中的卡牌为随从卡牌
                if (col.tag == "MyCardHero2" && !col.GetComponent<_08_Card>().isBreakSummon)
                {
                    // 如果为移动卡牌，则需要检测目标棋格是否可以移动
                    if (col.GetComponent<_08_Card>().isFightCardMoveing)
                    {
                        // Same move/summon split as for hero1: a moving hero2 card needs a
                        // "MoveCube" overlap here.
                        if (isCanMove)
                        {
                            col.GetComponent<_08_Card>().isCanSummon = true;
                        }
                        else
                        {
                            col.GetComponent<_08_Card>().isCanSummon = false;
                        }
                    }
                    // 如果为召唤卡牌，则不需要检测以前的棋格是否可以移动
                    else
                    {
                        col.GetComponent<_08_Card>().isCanSummon = true;
                    }
                }
                // 选中的卡牌为随从卡牌的征兆效果对象
                else if (col.tag == "FightRed" && !col.transform.parent.parent.GetComponent<_08_Card>().isBreakSummon)
                {
                    col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon = true;
                }
                // 选中的卡牌为随从卡牌的战斗格阻挡效果对象
                else if (col.tag == "FightCardHero2" && col.GetComponent<_08_Card>().isBoard && !col.GetComponent<_08_Card>().isBreakSummon)
                {
                    col.GetComponent<_08_Card>().isCanSummon = true;
                }
            }

            // 上色
            if ((tag == "FightCardHero1" && col.tag == "FightRed" && col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon)
                || (tag == "FightBlue" && col.tag == "FightRed" && col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon))
            {
                // Touching any hero1-owned square latches isBreakSummon on the owning hero2 card
                // and drops isCanSummon.
                col.transform.parent.parent.GetComponent<_08_Card>().isBreakSummon = true;
                col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon = false;
            }
            if ((tag == "FightCardHero1" && col.tag == "MyCardHero2" && col.GetComponent<_08_Card>().isCanSummon)
                || (tag == "FightBlue" && col.tag == "MyCardHero2" && col.GetComponent<_08_Card>().isCanSummon))
            {
                col.GetComponent<_08_Card>().isBreakSummon = true;
                col.GetComponent<_08_Card>().isCanSummon = false;
            }
        }

        // 如果该棋格碰到我方正在召唤的随从卡牌，则设置该棋格状态
        if (col.tag == "FightCardHero1" && col.GetComponent<_08_Card>().isSummon)
        {
            // 如果是占领效果卡牌，解除该卡牌的占领效果
            if (tag == "FightCube" && !col.GetComponent<_08_Card>().isBoard)
            {
                // A placed hero1 card overlapping an empty square: if it is a finished convert
                // card and not a board, its convert state is switched off before the square is
                // claimed.
                if (col.GetComponent<_08_Card>().isConvert && col.GetComponent<_08_Card>().isConvertEnd)
                {
                    col.GetComponent<_08_Card>().SetConvertFightCard(false);
                }
            }

            // Re-applied on every physics step while the placed card overlaps, so the square is
            // claimed again after any reset to "FightCube".
            tag = "FightCardHero1";
            UpdateFightCube();
        }

        // 如果该棋格碰到我方征兆卡牌，则设置该棋格状态
        if (col.tag == "FightBlue" && col.transform.parent.parent.GetComponent<_08_Card>().isSummon)
        {
            // A placed card's blue area hands this square to SummonArea on the area collider's
            // _14_CardCube. It does so only when the square does not already hold a hero1 card and
            // has no board; a square tagged for hero2 is not excluded by this test.
            if (tag != "FightCardHero1")
            {
                if (fightCube_Board == null)
                {
                    col.GetComponent<_14_CardCube>().SummonArea(this.gameObject);
                }
            }
        }

        // 如果该棋格碰到敌方正在召唤的随从卡牌，则设置该棋格状态
        if (col.tag == "FightCardHero2" && col.GetComponent<_08_Card>().isSummon)
        {
            // 如果是占领效果卡牌，解除该卡牌的占领效果
            if (tag == "FightCube" && !col.GetComponent<_08_Card>().isBoard)
            {
                // Same convert release for a placed hero2 card on an empty square.
                if (col.GetComponent<_08_Card>().isConvert && col.GetComponent<_08_Card>().isConvertEnd)
                {
                    col.GetComponent<_08_Card>().SetConvertFightCard(false);
                }
            }

            // The hero2 card claims the square on every step it overlaps.
            tag = "FightCardHero2";
            UpdateFightCube();
        }

        // 如果该棋格碰到敌方征兆卡牌，则设置该棋格状态
        if (col.tag == "FightRed" && col.transform.parent.parent.GetComponent<_08_Card>().isSummon)
        {
            // Red area counterpart: skipped only for squares already holding a hero2 card or
            // carrying a board.
            if (tag != "FightCardHero2")
            {
                if (fightCube_Board == null)
                {
                    col.GetComponent<_14_CardCube>().SummonArea(this.gameObject);
                }
            }
        }

        // 修正错误
        if (col.tag == "MyCardHero1" && col.GetComponent<_08_Card>().isCloseArea)
        {
            // A card collider flagged isCloseArea resets the square it overlaps to empty and
            // white, then clears the flag. Only the first square to handle the flag is reset.
            tag = "FightCube";
            UpdateFightCube();
            col.GetComponent<_08_Card>().isCloseArea = false;
        }
        // The same reset for area colliders, whose flag lives on _14_CardCube rather than on
        // _08_Card.
        if (col.tag == "FightBlue" && col.GetComponent<_14_CardCube>().isCloseArea)
        {
            tag = "FightCube";
            UpdateFightCube();
            col.GetComponent<_14_CardCube>().isCloseArea = false;
        }
        if (col.tag == "MyCardHero2" && col.GetComponent<_08_Card>().isCloseArea)
        {
            tag = "FightCube";
            UpdateFightCube();
            col.GetComponent<_08_Card>().isCloseArea = false;
        }
        if (col.tag == "FightRed" && col.GetComponent<_14_CardCube>().isCloseArea)
        {
            tag = "FightCube";
            UpdateFightCube();
            col.GetComponent<_14_CardCube>().isCloseArea = false;
        }

        // 如果检测到该棋格在敌方卡牌攻击范围内，则设置为显示卡牌攻击范围
        if (col.tag == "AttackAreaHero1" && col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea)
        {
            // The attack-range marker appears only on squares that are not hero1's own card square
            // and carry neither a board nor a card. Hiding, below, ignores those conditions.
            if (tag != "FightCardHero1" && fightCube_Board == null && fightCube_Card == null)
            {
                attackImageHero1.SetActive(true);
            }
        }
        if (col.tag == "AttackAreaHero2" && col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea)
        {
            // Hero2 counterpart; it shows the marker on squares free of a hero2 card, a board and
            // a card.
            if (tag != "FightCardHero2" && fightCube_Board == null && fightCube_Card == null)
            {
                attackImageHero2.SetActive(true);
            }
        }

        // 如果检测到该棋格不在敌方卡牌攻击范围内，则不显示卡牌攻击范围
        if (col.tag == "AttackAreaHero1" && !col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea)
        {
            // Hiding depends only on the owning card's isShowAttackArea. The marker clears on the
            // first step after that card stops showing its range while its area collider still
            // overlaps.
            attackImageHero1.SetActive(false);
        }
        if (col.tag == "AttackAreaHero2" && !col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea)
        {
            attackImageHero2.SetActive(false);
        }

        // 如果该格子可以移动试能
        if (col.tag == "MoveCube")
        {
            // With several "MoveCube" colliders on one square, the first exit clears isCanMove
            // even if another still overlaps, until the next stay call sets it again.
            isCanMove = true;
        }
    }

    public void OnTriggerExit2D(Collider2D col)
    {
        // 恢复初始化颜色
        if ((col.tag == "MyCardHero1" && _04_GameController.instance.isDragging) ||
            (col.tag == "FightBlue" && _04_GameController.instance.isDragging))
        {
            // Leaving any square releases the dragged card's isBreakSummon latch. This is done
            // only for the card collider, not for the "FightBlue" area.
            if (col.tag == "MyCardHero1" && col.GetComponent<_08_Card>().isBreakSummon)
            {
                col.GetComponent<_08_Card>().isBreakSummon = false;
            }

            // Owned squares keep their blue or red tint; only squares with other tags, normally
            // empty ones, go back to white.
            if (tag == "FightCardHero1" || tag == "FightBlue" || tag == "FightCardHero2" || tag == "FightRed")
            {
            }
            else
            {
                fightCubeImage.color = Color.white;
            }

            if (isCanSummonHero1)
            {
                if (col.tag == "MyCardHero1")
                {
                    // Cleared only when leaving a hero1-eligible square, so a later drop elsewhere
                    // must qualify again through OnTriggerStay2D. Leaving an ineligible square
                    // leaves the flag as it was.
                    col.GetComponent<_08_Card>().isCanSummon = false;
                }
                else if (col.tag == "FightBlue")
                {
                    col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon = false;
                }
            }
        }
        // Mirror of the exit handling for hero2's dragged card or its red area.
        if ((col.tag == "MyCardHero2" && _04_GameController.instance.isDragging) ||
            (col.tag == "FightRed" && _04_GameController.instance.isDragging))
        {
            if (col.tag == "MyCardHero2" && col.GetComponent<_08_Card>().isBreakSummon)
            {
                col.GetComponent<_08_Card>().isBreakSummon = false;
            }

            if (tag == "FightCardHero2" || tag == "FightRed" || tag == "FightCardHero1" || tag == "FightBlue")
            {
            }
            else
            {
                fightCubeImage.color = Color.white;
            }

            if (isCanSummonHero2)
            {
                if (col.tag == "MyCardHero2")
                {
                    // Same clearing for hero2, limited to squares eligible for hero2.
                    col.GetComponent<_08_Card>().isCanSummon = false;
                }
                else if (col.tag == "FightRed")
                {
                    col.transform.parent.parent.GetComponent<_08_Card>().isCanSummon = false;
                }
            }
        }

        // 如果该格子破坏移动试能
        if (col.tag == "MoveCube")
        {
            // Counterpart of the stay rule for "MoveCube".
            isCanMove = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // 更新正在攻击 UI
        if (_04_GameController.instance.showAttackAreaFightCard != null && !_04_GameController.instance.isSumming)
        {
            // A click on any square while a card's attack range is displayed, and no click-summon
            // is pending, dismisses it. The attack images and attacker marker are hidden, the
            // attacker fields in _04_GameController are cleared and board images stop taking
            // raycasts.
            _10_FightCardController.instance.CloseFightCardAttackImage();
            _04_GameController.instance.showAttackAreaFightCard.GetComponent<_08_Card>().attackerImage.SetActive(false);
            _04_GameController.instance.showAttackAreaFightCard = null;
            _04_GameController.instance.isAttacker = false;
            _04_GameController.instance.attacker = null;

            _10_FightCardController.instance.SetAllBoardImageRaycastTarget(false);
        }

        // 召唤征兆
        if (_04_GameController.instance.isSummonFightCard_Boarding && isCanSummonBoard && !_04_GameController.instance.isSumming)
        {
            // Board placement by click needs board mode and isCanSummonBoard on an empty square
            // that is eligible for the hero named by currentHeroName. The board is charged to
            // summonFightCard, the card that entered board mode.
            if (_04_GameController.instance.currentHeroName == "hero1")
            {
                if (tag == "FightCube" && isCanSummonHero1)
                {
                    SummonBoard(_04_GameController.instance.summonFightCard);
                }
            }
            else if (_04_GameController.instance.currentHeroName == "hero2")
            {
                if (tag == "FightCube" && isCanSummonHero2)
                {
                    SummonBoard(_04_GameController.instance.summonFightCard);
                }
            }
        }

        // 召唤卡牌
        if (_04_GameController.instance.isSumming && _04_GameController.instance.summingCard.GetComponent<_08_Card>().summonerImage.activeSelf)
        {
            // Click-summon dereferences summingCard whenever isSumming is true, and the card's own
            // tag, not currentHeroName, picks which side's eligibility applies. The card's
            // summonerImage must be active.
            if (_04_GameController.instance.summingCard.tag == "MyCardHero1" && isCanSummonHero1)
            {
                StartCoroutine(SummonFightCard(_04_GameController.instance.summingCard));
            }
            else if (_04_GameController.instance.summingCard.tag == "MyCardHero2" && isCanSummonHero2)
            {
                StartCoroutine(SummonFightCard(_04_GameController.instance.summingCard));
            }
            else
            {
                // A square eligible for neither side sends the card back to hand state.
                SummonFailFightCard(_04_GameController.instance.summingCard);
            }
        }
    }

    /// <summary> 更新棋格状态 </summary>
    public void UpdateFightCube()
    {
        // Maps tag to colour: empty is white, a hero1 card or area is blue, a hero2 card or area
        // is red. Any other tag keeps the current colour.
        if (tag == "FightCube")
        {
            fightCubeImage.color = Color.white;
        }
        else if (tag == "FightCardHero1")
        {
            fightCubeImage.color = colorBlue;
        }
        else if (tag == "FightBlue")
        {
            fightCubeImage.color = colorBlue;
        }
        else if (tag == "FightCardHero2")
        {
            fightCubeImage.color = colorRed;
        }
        else if (tag == "FightRed")
        {
            fightCubeImage.color = colorRed;
        }

        // touchImage is hidden on every call, which ends the board-placement hint on each
        // refreshed square.
        touchImage.SetActive(false);
    }

    /// <summary> 更新能否召唤的状态结果标记 </summary>
    public void UpdateIsCanSummon()
    {
        // A square holding a card is placeable only for its owner, and only if a board sits on it.
        // A blue or red area square is always placeable for its owner. A square with any other tag
        // keeps its previous flags.
        if (tag == "FightCardHero1")
        {
            if (fightCube_Board != null)
            {
                isCanSummonHero1 = true;
                isCanSummonHero2 = false;
            }
            else
            {
                isCanSummonHero1 = false;
                isCanSummonHero2 = false;
            }
        }
        else if (tag == "FightCardHero2")
        {
            if (fightCube_Board != null)
            {
                isCanSummonHero1 = false;
                isCanSummonHero2 = true;
            }
            else
            {
                isCanSummonHero1 = false;
                isCanSummonHero2 = false;
            }
        }
        else if (tag == "FightBlue")
        {
            isCanSummonHero1 = true;
            isCanSummonHero2 = false;
        }
        else if (tag == "FightRed")
        {
            isCanSummonHero1 = false;
            isCanSummonHero2 = true;
        }
        else if (tag == "FightCube")
        {
            // 没有检测到敌我卡牌的情况下
            for (int i = 0; i < detectCubes.Length; i++)
            {
                // For an empty square, eligibility comes from the four neighbours. A hero1-owned
                // neighbour (card or blue area) makes it eligible for hero1, a hero2-owned one for
                // hero2, and both can be true at once. This pass also raises isCanSummonBoard when
                // such a neighbour's card or board has isSummonBoarding; its hero flags are then
                // replaced by the two passes below.
                if (detectCubes[i] != null)
                {
                    // 如果检测到征兆效果对象或者卡牌
                    if (detectCubes[i].tag == "FightCardHero1" || detectCubes[i].tag == "FightBlue")
                    {
                        isCanSummonHero1 = true;
                        // Testing a GameObject as a bool is Unity's null check, so a destroyed
                        // card or board counts as absent.
                        if (detectCubes[i].GetComponent<_11_FightCube>().fightCube_Card)
                        {
                            if (detectCubes[i].GetComponent<_11_FightCube>().fightCube_Card.GetComponent<_08_Card>().isSummonBoarding)
                            {
                                isCanSummonBoard = true;
                            }
                        }
                        if (detectCubes[i].GetComponent<_11_FightCube>().fightCube_Board)
                        {
                            if (detectCubes[i].GetComponent<_11_FightCube>().fightCube_Board.GetComponent<_08_Card>().isSummonBoarding)
                            {
                                isCanSummonBoard = true;
                            }
                        }
                    }
                    // 如果检测到征兆效果对象或者卡牌
                    if (detectCubes[i].tag == "FightCardHero2" || detectCubes[i].tag == "FightRed")
                    {
                        isCanSummonHero2 = true;
                        if (detectCubes[i].GetComponent<_11_FightCube>().fightCube_Card)
                        {
                            if (detectCubes[i].GetComponent<_11_FightCube>().fightCube_Card.GetComponent<_08_Card>().isSummonBoarding)
                            {
                                isCanSummonBoard = true;
                            }
                        }
                        if (detectCubes[i].GetComponent<_11_FightCube>().fightCube_Board)
                        {
                            if (detectCubes[i].GetComponent<_11_FightCube>().fightCube_Board.GetComponent<_08_Card>().isSummonBoarding)
                            {
                                isCanSummonBoard = true;
                            }
                        }
                    }
                }
            }

            // 更新伏笔标记结果
            bool isCanSummonHero1Temp = false;
            // Rebuilt from false each frame, so the flag drops when the last hero1-owned neighbour
            // disappears. Example: neighbours tagged FightBlue, FightCube, null and FightCardHero2
            // give hero1 true and hero2 true.
            for (int i = 0; i < detectCubes.Length; i++)
            {
                if (detectCubes[i] != null)
                {
                    // 如果检测到征兆效果对象或者卡牌
                    if (detectCubes[i].tag == "FightCardHero1" || detectCubes[i].tag == "FightBlue")
                    {
                        isCanSummonHero1Temp = true;
                    }
                }
            }
            isCanSummonHero1 = isCanSummonHero1Temp;

            // 更新伏笔标记结果
            bool isCanSummonHero2Temp = false;
            // Same rebuild for hero2, counting only "FightCardHero2" and "FightRed" neighbours.
            for (int i = 0; i < detectCubes.Length; i++)
            {
                if (detectCubes[i] != null)
                {
                    // 如果检测到征兆效果对象或者卡牌
                    if (detectCubes[i].tag == "FightCardHero2" || detectCubes[i].tag == "FightRed")
                    {
                        isCanSummonHero2Temp = true;
                    }
                }
            }
            isCanSummonHero2 = isCanSummonHero2Temp;
        }
    }

    /// <summary> 关闭攻击范围 UI </summary>
    public void CloseAttackImage()
    {
        // Hides both attack-range markers at once, whichever card's range showed them.
        attackImageHero1.SetActive(false);
        attackImageHero2.SetActive(false);
    }

    /// <summary> 召唤征兆 </summary>
    public void SummonBoard(GameObject card)
    {
        // Builds a board piece from the shared card prefab on this square for the hero named by
        // currentHeroName and charges one unit of card's boardResource. Example: with a resource
        // of 2, the first click places a board and leaves 1 with board mode still on; the second
        // leaves 0 and ends board mode.
        GameObject boardObject = Instantiate(_05_CardGenerator.instance.cardPrefab,
            transform.localPosition,
            transform.localRotation) as GameObject;

        // SetParent with worldPositionStays false keeps the prefab's local layout under
        // boardController. The world position is forced to this square's position a few steps
        // later.
        boardObject.transform.SetParent(_10_FightCardController.instance.boardController, false);

        boardObject.GetComponent<_08_Card>().cardName = "A001-00-00-00-01";

        _08_Card cardInfo = boardObject.GetComponent<_08_Card>();

        // The board uses sprite slot 1 of chessCardSprites at a 35 by 35 display size, and the
        // BoxCollider2D on the same object is sized 1 by 1.
        cardInfo.GetComponent<Image>().sprite = cardInfo.chessCardSprites[1];
        cardInfo.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(35, 35);
        cardInfo.GetComponent<Image>().GetComponent<BoxCollider2D>().size = new Vector2(1f, 1f);

        // 显示战斗格 UI 和关闭其他所有 UI
        cardInfo.transform.Find("FightCard").gameObject.SetActive(true);

        // 初始化部分卡牌属性
        boardObject.GetComponent<_08_Card>().isSummon = true;
        // Because isSummonBoarding is set on the board, neighbouring empty squares pick up
        // isCanSummonBoard through UpdateIsCanSummon. Each placed board can therefore open further
        // board squares beside it.
        boardObject.GetComponent<_08_Card>().isSummonBoarding = true;
        boardObject.transform.position = transform.position;
        boardObject.GetComponent<_08_Card>().BoardCloseShowAttackAndHealthText();

        // Tag and registration follow currentHeroName. For any other value the board keeps the
        // prefab's tag and is registered with neither side.
        if (_04_GameController.instance.currentHeroName == "hero1")
        {
            boardObject.tag = "FightCardHero1";
            _10_FightCardController.instance.AddFightCardHero1(boardObject);
        }
        else if (_04_GameController.instance.currentHeroName == "hero2")
        {
            boardObject.tag = "FightCardHero2";
            _10_FightCardController.instance.AddFightCardHero2(boardObject);
        }

        boardObject.GetComponent<_08_Card>().OptimizationArea();

        // Second SetParent to the same parent, now with the default worldPositionStays, after
        // OptimizationArea has run.
        boardObject.transform.SetParent(_10_FightCardController.instance.boardController);

        // The two-way link makes this owned square placeable again for its owner in
        // UpdateIsCanSummon and keeps attack-range markers off it.
        fightCube_Board = boardObject;
        boardObject.GetComponent<_08_Card>().fightCard_FightCube = this.gameObject;

        card.GetComponent<_08_Card>().boardResource--;

        _16_GameSoundController.instance.PlaySound("summonBoard_Sound");

        // Reaching 0 ends board mode for everyone. The effect on summonFightCard is hidden, board
        // flags are closed through _15_FightCubeController, the controller fields are cleared and
        // every square is refreshed.
        if (card.GetComponent<_08_Card>().boardResource == 0)
        {
            _04_GameController.instance.summonFightCard.GetComponent<_08_Card>().summonBoardEffect.SetActive(false);
            // 关闭召唤征兆状态结果使用的相关检测
            _15_FightCubeController.instance.CloseIsCanSummonBoard();
            _04_GameController.instance.isSummonFightCard_Boarding = false;
            _04_GameController.instance.summonFightCard = null;
            _15_FightCubeController.instance.UpdateAllFightCubes();

        }

    }

    /// <summary> 显示能否召唤征兆状态 </summary>
    public void ShowIsCanSummonBoard()
    {
        // Paints yellow and shows touchImage on empty squares that are board-eligible and eligible
        // for the side named by currentHeroName. Nothing is cleared here.
        if (tag == "FightCube")
        {
            if (_04_GameController.instance.currentHeroName == "hero1")
            {
                if (isCanSummonBoard && isCanSummonHero1)
                {
                    fightCubeImage.color = colorYellow;
                }

                if (isCanSummonBoard && isCanSummonHero1)
                {
                    touchImage.SetActive(true);
                }
            }

            if (_04_GameController.instance.currentHeroName == "hero2")
            {
                if (isCanSummonBoard && isCanSummonHero2)
                {
                    fightCubeImage.color = colorYellow;
                }

                if (isCanSummonBoard && isCanSummonHero2)
                {
                    touchImage.SetActive(true);
                }
            }
        }
    }

    /// <summary> 显示能否召唤卡牌状态 </summary>
    public void ShowIsCanSummonFightCard()
    {
        // Yellow rules by mode: placing from hand (not isMoving) and a flying move (isFlyMoving)
        // need only side eligibility. A normal move also needs isCanMove. Example: during a normal
        // move, an empty square beside a blue square with no "MoveCube" overlap stays unpainted.
        if (tag == "FightCube")
        {
            // 当前正在打出的卡牌为英雄1的卡牌
            if (_04_GameController.instance.currentHeroName == "hero1")
            {
                // 如果当前没有进行移动
                if (!_04_GameController.instance.isMoving)
                {
                    if (isCanSummonHero1)
                    {
                        fightCubeImage.color = colorYellow;
                    }
                }
                // 如果当前正在进行移动
                else if (_04_GameController.instance.isFlyMoving)
                {
                    if (isCanSummonHero1)
                    {
                        fightCubeImage.color = colorYellow;
                    }
                }
                else
                {
                    if (isCanSummonHero1 && isCanMove)
                    {
                        fightCubeImage.color = colorYellow;
                    }
                }
            }

            // 当前正在打出的卡牌为英雄2的卡牌
            if (_04_GameController.instance.currentHeroName == "hero2")
            {
                // 如果当前没有进行移动
                if (!_04_GameController.instance.isMoving)
                {
                    // Hero2 uses the same three-way split as hero1.
                    if (isCanSummonHero2)
                    {
                        fightCubeImage.color = colorYellow;
                    }
                }
                // 如果当前正在进行移动
                else if (_04_GameController.instance.isFlyMoving)
                {
                    if (isCanSummonHero2)
                    {
                        fightCubeImage.color = colorYellow;
                    }
                }
                else
                {
                    if (isCanSummonHero2 && isCanMove)
                    {
                        fightCubeImage.color = colorYellow;
                    }
                }
            }
        }
    }

    /// <summary> 检测能否召唤征兆 </summary>
    public IEnumerator DetectSummonBoard(GameObject card)
    {
        // Board mode can start only for cards with boardResource above 0; for others the coroutine
        // ends at once with nothing changed.
        if (card.GetComponent<_08_Card>().boardResource > 0)
        {
            card.GetComponent<_08_Card>().isSummonBoarding = true;

            // isSummonBoarding reaches the squares only through UpdateIsCanSummon in each square's
            // Update. The 0.1 s pause lets frames run before the controller is asked whether any
            // square qualifies.
            yield return new WaitForSeconds(0.1f);

            if (_15_FightCubeController.instance.isAnyFightCubeCanSummonBoard())
            {
                // Board mode: this card becomes summonFightCard with its summonBoardEffect
                // visible. Later clicks on qualifying squares go through OnPointerClick to
                // SummonBoard.
                _04_GameController.instance.isSummonFightCard_Boarding = true;
                _04_GameController.instance.summonFightCard = card.gameObject;

                card.GetComponent<_08_Card>().summonBoardEffect.SetActive(true);
            }
            else
            {
                // With nowhere to put a board, the card's whole board resource is discarded and
                // board mode is switched off.
                card.GetComponent<_08_Card>().boardResource = 0;
                card.GetComponent<_08_Card>().isSummonBoarding = false;
                _04_GameController.instance.isSummonFightCard_Boarding = false;
                _04_GameController.instance.summonFightCard = null;
                _15_FightCubeController.instance.UpdateAllFightCubes();
            }
        }
    }

    /// <summary> 召唤卡牌 </summary>
    public IEnumerator SummonFightCard(GameObject card)
    {
        // Click-driven counterpart of OnDrop's fresh summon. Drag state and the card's summoner
        // and attacker images are cleared first, then crystal is paid. A failed payment, or a move
        // in progress, sends the card through SummonFailFightCard.
        _09_ShowCard.instance.CloseShowCard();

        if (card.tag == "MyCardHero1")
        {
            _16_GameSoundController.instance.ClosePlaySoundLoop();

            _04_GameController.instance.isDragging = false;
            card.GetComponent<_08_Card>().summonerImage.SetActive(false);
            card.GetComponent<_08_Card>().attackerImage.SetActive(false);
            int needCrystal = card.GetComponent<_08_Card>().crystal;
            bool isSummon = _01_Hero1Crystal.instance.ConsumeCrystal(needCrystal);

            if (isSummon && !_04_GameController.instance.isMoving)
            {
                if (!card.GetComponent<_08_Card>().isMoveCrystal)
                {
                    card.GetComponent<_08_Card>().crystal = 0;
                    card.GetComponent<_08_Card>().initialCrystal = 0;
                }

                // Squares are refreshed before the card flies over. Then a 0.1 s pause precedes
                // the 0.5 s DOMove tween to this square's world position.
                _15_FightCubeController.instance.UpdateAllFightCubes();

                yield return new WaitForSeconds(0.1f);

                // 移动卡牌进行召唤
                card.GetComponent<Image>().rectTransform.DOMove(transform.position, 0.5f);

                // 等待移动动画播放完成
                yield return new WaitForSeconds(0.7f);
                // The 0.7 s wait outlasts the 0.5 s tween by 0.2 s, so the card has arrived before
                // it is re-tagged and registered. summingCard and isSumming stay set while the
                // card is in flight and are cleared only now.
                _04_GameController.instance.summingCard = null;
                _04_GameController.instance.isSumming = false;
                card.GetComponent<_08_Card>().isSummon = true;
                card.GetComponent<_08_Card>().fightCard_FightCube = this.gameObject;
                card.tag = "FightCardHero1";
                _06_MyCard.instance.RemoveCard(card);
                _10_FightCardController.instance.AddFightCardHero1(card);

                // From here on the steps match OnDrop's fresh summon: link, battlecry, animation,
                // sound and the board-mode check.
                fightCube_Card = card.gameObject;

                // 卡牌战斗召唤效果
                card.GetComponent<_08_Card>().BattlecryCardAbility();

                card.GetComponent<_08_Card>().PlaySummonCardAnimation();

                _16_GameSoundController.instance.PlaySound("summonCard_Sound");

                StartCoroutine(DetectSummonBoard(card));
            }
            else
            {
                SummonFailFightCard(card);
            }
        }
        else if (card.tag == "MyCardHero2")
        {
            // Hero2 branch with the same timing, paying from _02_Hero2Crystal and moving the card
            // from _07_EnemyCard to the hero2 fight cards.
            _16_GameSoundController.instance.ClosePlaySoundLoop();

            _04_GameController.instance.isDragging = false;
            card.GetComponent<_08_Card>().summonerImage.SetActive(false);
            card.GetComponent<_08_Card>().attackerImage.SetActive(false);
            int needCrystal = card.GetComponent<_08_Card>().crystal;
            bool isSummon = _02_Hero2Crystal.instance.ConsumeCrystal(needCrystal);

            if (isSummon && !_04_GameController.instance.isMoving)
            {
                if (!card.GetComponent<_08_Card>().isMoveCrystal)
                {
                    card.GetComponent<_08_Card>().crystal = 0;
                    card.GetComponent<_08_Card>().initialCrystal = 0;
                }

                _15_FightCubeController.instance.UpdateAllFightCubes();

                yield return new WaitForSeconds(0.1f);

                // 移动卡牌进行召唤
                card.GetComponent<Image>().rectTransform.DOMove(transform.position, 0.5f);

                // 等待移动动画播放完成
                yield return new WaitForSeconds(0.7f);
                _04_GameController.instance.summingCard = null;
                _04_GameController.instance.isSumming = false;
                card.GetComponent<_08_Card>().isSummon = true;
                card.GetComponent<_08_Card>().fightCard_FightCube = this.gameObject;
                card.tag = "FightCardHero2";
                _07_EnemyCard.instance.RemoveCard(card);
                _10_FightCardController.instance.AddFightCardHero2(card);

                fightCube_Card = card.gameObject;

                // 卡牌战斗召唤效果
                card.GetComponent<_08_Card>().BattlecryCardAbility();

                card.GetComponent<_08_Card>().PlaySummonCardAnimation();

                _16_GameSoundController.instance.PlaySound("summonCard_Sound");

                StartCoroutine(DetectSummonBoard(card));
            }
            else
            {
                SummonFailFightCard(card);
            }
        }
    }

    /// <summary> 显示卡牌召唤失败情况 </summary>
    public void SummonFailFightCard(GameObject card)
    {
        // Returns a card that could not be placed to its hand state. The click and drag flags in
        // _04_GameController are cleared, the chess-piece sprite chosen by cardIndex is restored
        // at 35 by 35 for both image and collider, and the fightCard view is hidden. Squares are
        // refreshed through UpdateAllFightCubes before and after these steps.
        _09_ShowCard.instance.CloseShowCard();
        card.GetComponent<_08_Card>().summonerImage.SetActive(false);
        card.GetComponent<_08_Card>().attackerImage.SetActive(false);
        _15_FightCubeController.instance.UpdateAllFightCubes();
        _04_GameController.instance.summingCard = null;
        _04_GameController.instance.isSumming = false;
        _04_GameController.instance.isDragging = false;
        _15_FightCubeController.instance.UpdateAllFightCubes();

        // 修复卡牌资源的尺寸效果
        card.GetComponent<Image>().sprite = card.GetComponent<_08_Card>().chessCardSprites[card.GetComponent<_08_Card>().cardIndex];
        card.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(35, 35);
        card.GetComponent<BoxCollider2D>().size = new Vector2(35, 35);

        // 变换显示对象
        card.GetComponent<_08_Card>().fightCard.SetActive(false);

        // 自身加入我方显示队列
        if (card.tag == "MyCardHero1")
        {
            _06_MyCard.instance.UpdateShowCard();
        }
        else if (card.tag == "MyCardHero2")
        {
            _07_EnemyCard.instance.UpdateShowCard();
        }

        _15_FightCubeController.instance.UpdateAllFightCubes();

        _16_GameSoundController.instance.ClosePlaySoundLoop();
    }

    /// <summary> 设置检测棋格信息 </summary>
    public void SetDetectCubes()
    {
        // -1 marks a neighbour that does not exist; such slots of detectCubes are left untouched.
        int lastFightCubeIndex = -1;
        int nextFightCubeIndex = -1;

        int bottomFightCubeIndex = -1;
        int topFightCubeIndex = -1;

        // 62 is the last index, so squares 54 to 62 have no +9 neighbour and squares 0 to 8 have
        // no -9 neighbour.
        if (index + 9 <= 62)
        {
            nextFightCubeIndex = index + 9;
        }
        if (index - 9 >= 0)
        {
            lastFightCubeIndex = index - 9;
        }
        // The listed indices end each run of nine and have no +1 neighbour; the list below holds
        // the run starts, which have no -1 neighbour. Example: index 17 gets 26, 8, none and 16;
        // index 0 gets 9, none, 1 and none.
        if (index != 8 && index != 17 && index != 26 && index != 35 && index != 44 && index != 53 && index != 62)
        {
            topFightCubeIndex = index + 1;
        }
        if (index != 0 && index != 9 && index != 18 && index != 27 && index != 36 && index != 45 && index != 54)
        {
            bottomFightCubeIndex = index - 1;
        }

        // Neighbours are fetched from the controller's fightCubes by index, so that array must
        // cover indices 0 to 62 in board order. Slots left null are skipped by UpdateIsCanSummon.
        if (nextFightCubeIndex != -1)
        {
            detectCubes[0] = _15_FightCubeController.instance.fightCubes[nextFightCubeIndex];
        }
        if (lastFightCubeIndex != -1)
        {
            detectCubes[1] = _15_FightCubeController.instance.fightCubes[lastFightCubeIndex];
        }
        if (topFightCubeIndex != -1)
        {
            detectCubes[2] = _15_FightCubeController.instance.fightCubes[topFightCubeIndex];
        }
        if (bottomFightCubeIndex != -1)
        {
            detectCubes[3] = _15_FightCubeController.instance.fightCubes[bottomFightCubeIndex];
        }
    }
}
