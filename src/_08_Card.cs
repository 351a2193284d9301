/*
 * Runs one card on a two-sided grid board: it loads the card's stats, abilities and 49-cell attack
 * pattern from its name, handles clicks and drags for summoning, moving, attacking and aiming, and
 * resolves damage, healing, buffs and death. A card carries a MyCardHero1/MyCardHero2 tag while in
 * hand or being moved and a FightCardHero1/FightCardHero2 tag while on the field, and most checks
 * branch on that tag plus the controller's currentHeroName. Shared turn state lives on the
 * _04_GameController singleton (isAttacker, attacker, isSumming, summingCard, isAimming,
 * aimFightCard, showAttackAreaFightCard), so each handler must set and clear those fields in step
 * with the others. Reach between cards is not computed here; 2D trigger callbacks from child cubes
 * tagged AttackAreaHero1/2, TauntCube_Hero1/2, AimCube and AroundCube light per-card markers that
 * later clicks read. Start must run first: it calls SetInitialValue and subscribes OnNewRound,
 * which Death removes again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// One component per card, whether it is in hand, on the field, or a fixed board piece (isBoard).
/// Player input enters through the interface methods listed here, and reach between cards is
/// reported through the 2D trigger callbacks further down.
/// </summary>
public class _08_Card : MonoBehaviour ,IPointerEnterHandler,IPointerExitHandler,IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, IDropHandler
{
    /// <summary>
    /// Set from cardName in SetInitialValue. It picks the chess sprite and the attack pattern, and
    /// 0 marks the card whose Death calls GameOver; aim target rule 2, aim buff 3 highlighting and
    /// battlecry 3 all skip the cardIndex 0 card.
    /// </summary>
    public int cardIndex;
    /// <summary>
    /// Per-card cost value. Battlecry 3 adds 5 to opposing field cards' crystal, and
    /// RestoreFightCardState sets it back to initialCrystal in a later round.
    /// </summary>
    public int crystal;
    public int boardResource;

    /// <summary>
    /// Current health. It has no floor, and TakeDamageEnd starts Death once it is 0 or less.
    /// </summary>
    public int health;
    public int attack;

    /// <summary>
    /// Healing cap (aim 2 never raises health above it) and the threshold for red health text.
    /// After setup only destroy upgrade 1 raises it.
    /// </summary>
    private int maxHealth;
    /// <summary>
    /// Attack value that RestoreFightCardState falls back to. Lasting gains (convert 1, destroy
    /// upgrade 1) move it together with attack; aim buff 3 does not, so that +2 is removed on the
    /// card's next round.
    /// </summary>
    private int initialAttack;
    /// <summary>
    /// Crystal value captured after setup; RestoreFightCardState copies it back into crystal.
    /// </summary>
    public int initialCrystal;

    public Text attackText;
    public Text healthText;

    /// <summary>
    /// Cells of this card's pattern, using the same 0 to 48 numbering as area and attackArea. The
    /// 49-step loops below index it directly, so it needs at least 49 entries; the cubes' trigger
    /// colliders are what report reach to other cards.
    /// </summary>
    public GameObject[] cardCubes;

    /// <summary>
    /// Own-ground cells, set only by SetArea and never cleared in this class; CloseArea and
    /// CardCubeSummonBoard act on the cells marked true.
    /// </summary>
    public bool[] area = new bool[49];
    /// <summary>
    /// Cells this card can attack, set by SetAttackArea. The matching cubes get isAttackArea, which
    /// convert 2 and the blast setup also set on cubes directly without touching this array.
    /// </summary>
    public bool[] attackArea = new bool[49];

    /// <summary>
    /// Chooses the hit effect when this card attacks. TakeDamage looks the index up in the target's
    /// own attackEffects array, so every card prefab must list its effects in the same order.
    /// </summary>
    public int attackEffectIndex;
    /// <summary>
    /// Effect prefabs. Besides the per-card index, fixed slots are used directly: 3 on death, 7 for
    /// aim healing, 12 on summon, 13 and 14 for battlecry 3.
    /// </summary>
    public GameObject[] attackEffects;

    public string cardName;
    private Image cardImage;
    public Sprite[] cardSprites;
    /// <summary>
    /// Indexed by cardIndex; the token summoned by destroy upgrade 3 uses entry 23.
    /// </summary>
    public Sprite[] chessCardSprites;

    public GameObject fightCard;
    /// <summary>
    /// Turned on by OnTriggerStay2D while this card stands in a shown attack area of a hero1 card;
    /// OnPointerClick reads it as being in reach of the selected hero1 attacker. attackImageHero2
    /// is the same for hero2 areas.
    /// </summary>
    public GameObject attackImageHero1;
    public GameObject attackImageHero2;

    /// <summary>
    /// Set by OnTriggerStay2D while this card sits on an enemy melee attack cell, cleared by Update
    /// whenever no attacker is selected, and consumed by TakeDamage to strike back at the attacker.
    /// </summary>
    public bool isFightBack;

    public Vector3 currentPosition;//攻击之后回归最初的位置

    /// <summary>
    /// summonerImage marks the card chosen for click-to-summon. attackerImage marks a selected
    /// attacker or summoner and also acts as a busy flag: drags and new summon selections are
    /// refused while it is active.
    /// </summary>
    public GameObject summonerImage;
    public GameObject attackerImage;

    public GameObject sleepText;

    /// <summary>
    /// Damage popup. TakeDamage writes hurtText and restarts this tween; TakeDamageEnd collapses it
    /// again and runs the death check.
    /// </summary>
    public DOTweenAnimation hurtAnim;
    public Text hurtText;

    public DOTweenAnimation healAnim;
    public Text healText;

    public GameObject attackArrow;

    public GameObject board_CardCube;
    /// <summary>
    /// Grid cells this board piece affects; BoardDeadCloseArea clears their blue or red flag and
    /// their tag when it dies.
    /// </summary>
    public List<GameObject> board_CardCube_List = new List<GameObject>();
    /// <summary>
    /// Grid cell this card stands on. Its _11_FightCube.fightCube_Card points back here while the
    /// card is placed; OnBeginDrag breaks that link for a move and OnEndDrag restores it if the
    /// move is abandoned.
    /// </summary>
    public GameObject fightCard_FightCube;
    public bool isBoard;

    public GameObject summonBoardEffect;

    /// <summary>
    /// Trigger switched on only for the 0.1 s window of battlecry 2; cards touching it add
    /// themselves to aroundFightCards.
    /// </summary>
    public GameObject aroundCube;
    public GameObject[] aroundCubes;
    /// <summary>
    /// Filled by other cards' OnTriggerEnter2D while aroundCube is on, then read and cleared by
    /// battlecry 2. Friendly cards can be added too; the battlecry filters them out by tag.
    /// </summary>
    public List<GameObject> aroundFightCards = new List<GameObject>();

    public bool isBlast;
    /// <summary>
    /// blastCardCube is shown when the blast ability starts; the cubes in blastCardCubes get
    /// isAttackArea and the owner's FightCard tag.
    /// </summary>
    public GameObject blastCardCube;
    public GameObject[] blastCardCubes;

    public bool isMoveCrystal;

    public bool isCharge;
    public GameObject chargeImage;

    public bool isTaunt;
    /// <summary>
    /// isTauntTrapped is set while this card stands on an enemy taunt cell; a trapped card cannot
    /// start a move and can only attack taunt cards. tauntCard holds the enemy card that owns that
    /// cell.
    /// </summary>
    public bool isTauntTrapped;
    public GameObject tauntCard;
    public GameObject tauntCardImage;
    public GameObject tauntEffect;
    public GameObject tauntTrappedImage;
    /// <summary>
    /// SetCardAbility tags these cubes TauntCube_Hero1 or TauntCube_Hero2; opposing placed cards
    /// overlapping them become trapped.
    /// </summary>
    public GameObject tauntCardCube;
    public GameObject[] tauntCardCubes;

    public bool isRanged;//暂时不用;

    public bool isConvert;
    public bool isConvertEnd;
    /// <summary>
    /// 1 gives +2 attack and 2 grants blast plus four extra attack cells, both while overlapping a
    /// friendly board piece; -1 matches no case in SetConvertFightCard and so does nothing.
    /// </summary>
    public int convertIndex = -1;
    public GameObject convertImage;
    public GameObject convertEffect;

    public bool isDestroy;
    public bool isHappenedDestroy;
    /// <summary>
    /// 1 gives +1 attack, health and max health; 2 heals to full; 3 summons a token on the
    /// destroyed piece's cell. Applied from a board piece's Death; -1 means no upgrade.
    /// </summary>
    public int destroyIndex = -1;
    public GameObject destroyImage;

    public bool isAim;
    /// <summary>
    /// aimIndex picks the effect on the chosen target (1: 2 damage, 2: heal 2, 3: +2 attack).
    /// aimTargetIndex picks which clicks count as a valid target (1: any non-board field card, 2:
    /// the same but not cardIndex 0). -1 disables both.
    /// </summary>
    public int aimIndex = -1;
    public int aimTargetIndex = -1;
    public GameObject aimTargetCardImage;
    /// <summary>
    /// aimCardCubes are tagged AimCube; placed cards overlapping them light aimTargetCardImage
    /// while aiming is in progress.
    /// </summary>
    public GameObject aimCardCube;
    public GameObject[] aimCardCubes;
    public GameObject aimArrowLine;

    public bool isStealth;
    public GameObject stealthImage;
    public GameObject stealthEffect;

    public bool isFlying;
    public GameObject flyingImage;

    public bool isBattlecry;
    public bool isDeathrattle;
    /// <summary>
    /// battlecryIndex 1 deals 1 to every enemy field card, 2 deals 3 to enemies touching
    /// aroundCube, 3 adds 5 crystal to enemy cards. deathrattleIndex 1 asks the game controller to
    /// draw a card for this side.
    /// </summary>
    public int battlecryIndex = -1;
    public int deathrattleIndex = -1;

    /// <summary>
    /// True once the card is placed on the field. OnBeginDrag clears it for the duration of a move,
    /// which is what lets OnDrag move the card, and the trigger checks that need a placed card test
    /// it first.
    /// </summary>
    public bool isSummon;
    public bool isCanSummon;
    public bool isBreakSummon;
    public bool isShowAttackArea;
    public bool isCloseArea;
    /// <summary>
    /// Set by OptimizationArea so the cube pruning runs only once per card.
    /// </summary>
    public bool isOptimization;
    /// <summary>
    /// While true, ShowFightCardAttackArea shows the card but does not set isShowAttackArea.
    /// </summary>
    public bool isSummonBoarding;
    /// <summary>
    /// Set to true each round by OnNewRound and at setup for charge cards; an attack sets it to
    /// false.
    /// </summary>
    public bool isEnabledMove;
    public bool isMove;
    public bool isFightCardMoveing;
    /// <summary>
    /// isEnabledAttack gates attacker selection and is restored each round; isAttack records that
    /// the card has attacked, which fades its image and blocks selecting it as attacker again.
    /// </summary>
    public bool isEnabledAttack;
    public bool isAttack;
    public bool isDead;

    public void Awake()
    {
        // Children are found by name, so the prefab needs a FightCard child holding AttackText and
        // HealthText; Transform.Find returns null for a missing name and the following member
        // access throws.
        cardImage = GetComponent<Image>();

        fightCard = transform.Find("FightCard").gameObject;
        attackText = fightCard.transform.Find("AttackText").GetComponent<Text>();
        healthText = fightCard.transform.Find("HealthText").GetComponent<Text>();
    }

    private void Start()
    {
        // Runs after Awake, so cardImage is already cached when SetInitialValue touches it (case
        // A001 turns off its raycast target).
        SetInitialValue();

        // Subscribed here and removed in Death, so a living card restores its attack, crystal and
        // readiness at the start of each round.
        _04_GameController.instance.OnNewRound += OnNewRound;
    }

    private void Update()
    {
        // The sleep marker and fade follow isEnabledAttack and isAttack every frame.
        UpdateFightCardState();

        DealCardInteractiveProblem();

        // OnTriggerStay2D keeps setting isFightBack again while the card stands on an enemy melee
        // cell; clearing it whenever no attacker is selected keeps it from applying to a later,
        // unrelated hit.
        if (isFightBack && !_04_GameController.instance.isAttacker)
        {
            isFightBack = false;
        }
    }

    /// <summary>
    /// Handles one click in independent stages that run in order: attacker selection or target
    /// resolution, aim target choice, click-to-summon selection, summon completion on a board
    /// piece, and plain inspection. Each stage reads controller flags an earlier stage may just
    /// have changed, so reordering them changes behaviour; picking an attacker sets isAttacker,
    /// which then blocks the summon and inspect stages on the same click.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_04_GameController.instance.isSummonFightCard_Boarding && !_04_GameController.instance.isAimming && !_04_GameController.instance.isSumming)
        {//卡牌召唤到面板上不能进行点击攻击操作。选择目标时，不能进行点击攻击操作。已召唤卡牌发起攻击动作完毕之前，不能进行另一次攻击。
            // Hero1's field card: on hero1's turn it can become the attacker; on hero2's turn,
            // with a hero2 attacker chosen, it is the target.
            if (this.tag == "FightCardHero1")
            {//英雄1面板上的牌;
                // A card that cannot attack yet or has already attacked is not selected here and
                // may fall through to the inspect stage at the end.
                if (!_04_GameController.instance.isAttacker && this.isEnabledAttack && !isAttack && _04_GameController.instance.currentHeroName == "hero1")
                {
                    ShowFightCardAttackArea();

                    // Recorded both as the card whose pattern is shown and as the attacker; every
                    // cancel path below clears these fields together.
                    _04_GameController.instance.showAttackAreaFightCard = this.gameObject;
                    _04_GameController.instance.isAttacker = true;//开启发动攻击标识;
                    _04_GameController.instance.attacker = this.gameObject;//设置最初发起攻击的牌;
                    attackerImage.SetActive(true);

                    // Paired with a false call at each end of the selection.
                    _10_FightCardController.instance.SetAllBoardImageRaycastTarget(true);

                    _16_GameSoundController.instance.PlaySound("selectCard_Sound");
                }

                // Skipped on the click that just selected this card, because the stored attacker
                // then carries this card's own tag.
                if (_04_GameController.instance.isAttacker && _04_GameController.instance.attacker.tag == "FightCardHero2" && _04_GameController.instance.currentHeroName == "hero2")
                {
                    // attackImageHero2 is lit only while this card is inside a shown hero2 attack
                    // area, that is, in the attacker's reach.
                    if (attackImageHero2.activeSelf)
                    {
                        // && binds tighter than ||, so this reads (not taunt and not stealth and
                        // attacker not trapped) or taunt. A taunt card can always be hit, a
                        // stealth non-taunt card never, and any other card only if the attacker is
                        // not held by a taunt cell.
                        if (!this.isTaunt && !this.isStealth && !_04_GameController.instance.attacker.GetComponent<_08_Card>().isTauntTrapped || isTaunt)
                        {
                            // Attacking reveals a stealth attacker.
                            if (_04_GameController.instance.attacker.GetComponent<_08_Card>().isStealth)
                            {
                                _04_GameController.instance.attacker.GetComponent<_08_Card>().SetStealthFightCard(false);
                            }

                            _10_FightCardController.instance.CloseFightCardAttackImage();

                            // The attacker is spent: it cannot be chosen to attack again and
                            // cannot move this round.
                            _04_GameController.instance.attacker.GetComponent<_08_Card>().isAttack = true;
                            _04_GameController.instance.attacker.GetComponent<_08_Card>().isEnabledMove = false;
                            _04_GameController.instance.attacker.GetComponent<_08_Card>().attackerImage.SetActive(false);

                            // The hit is resolved on this target. The controller's attacker fields
                            // stay set until TakeDamage reaches its branch, which is what lets a
                            // counter-hit find the attacker.
                            StartCoroutine(TakeDamage(_04_GameController.instance.attacker, _04_GameController.instance.attacker.GetComponent<_08_Card>().attackEffectIndex));
                        }
                        else
                        {
                            // Rejected target: explain why, then drop the selection.
                            if (_04_GameController.instance.attacker.GetComponent<_08_Card>().isTauntTrapped)
                            {
                                _19_GameInformation.instance.ShowGameInformation("TauntCard");
                            }

                            if (this.isStealth && !this.isTaunt)
                            {
                                _19_GameInformation.instance.ShowGameInformation("StealthCard");
                            }

                            _10_FightCardController.instance.CloseFightCardAttackImage();

                            _04_GameController.instance.showAttackAreaFightCard.GetComponent<_08_Card>().attackerImage.SetActive(false);
                            _04_GameController.instance.showAttackAreaFightCard = null;
                            _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
                            _04_GameController.instance.attacker = null;//取消发动攻击的对象;

                            // Invoke calls by name string, so renaming CloseFightCardAttackArea
                            // would silently stop this and the other delayed calls to it.
                            Invoke("CloseFightCardAttackArea", 0.1f);
                        }
                    }
                    else
                    {
                        // Clicked card is out of reach: cancel the attacker and show this card's
                        // pattern instead.
                        _10_FightCardController.instance.CloseFightCardAttackImage();

                        _04_GameController.instance.showAttackAreaFightCard.GetComponent<_08_Card>().attackerImage.SetActive(false);
                        _04_GameController.instance.showAttackAreaFightCard = null;
                        _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
                        _04_GameController.instance.attacker = null;//取消发动攻击的对象;

                        ShowFightCardAttackArea();
                    }

                    _10_FightCardController.instance.SetAllBoardImageRaycastTarget(false);
                }

                // This card lies inside a shown hero1 area, which cancels any pending selection.
                if (attackImageHero1.activeSelf)
                {
                    _10_FightCardController.instance.CloseFightCardAttackImage();

                    _04_GameController.instance.showAttackAreaFightCard.GetComponent<_08_Card>().attackerImage.SetActive(false);
                    _04_GameController.instance.showAttackAreaFightCard = null;
                    _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
                    _04_GameController.instance.attacker = null;//取消发动攻击的对象;

                    _10_FightCardController.instance.SetAllBoardImageRaycastTarget(false);
                }
            }

            // Mirror of the hero1 block with the two sides swapped.
            if (this.tag == "FightCardHero2")
            {//英雄2面板上的牌;
                if (!_04_GameController.instance.isAttacker && this.isEnabledAttack && !isAttack && _04_GameController.instance.currentHeroName == "hero2")
                {
                    ShowFightCardAttackArea();

                    _04_GameController.instance.showAttackAreaFightCard = this.gameObject;
                    _04_GameController.instance.isAttacker = true;//开启发动攻击标识;
                    _04_GameController.instance.attacker = this.gameObject;//设置最初发起攻击的牌;
                    attackerImage.SetActive(true);

                    _10_FightCardController.instance.SetAllBoardImageRaycastTarget(true);

                    _16_GameSoundController.instance.PlaySound("selectCard_Sound");
                }

                if (_04_GameController.instance.isAttacker && _04_GameController.instance.attacker.tag == "FightCardHero1" && _04_GameController.instance.currentHeroName == "hero1")
                {
                    if (attackImageHero1.activeSelf)
                    {
                        if (!this.isTaunt && !this.isStealth && !_04_GameController.instance.attacker.GetComponent<_08_Card>().isTauntTrapped || isTaunt)
                        {
                            if (_04_GameController.instance.attacker.GetComponent<_08_Card>().isStealth)
                            {
                                _04_GameController.instance.attacker.GetComponent<_08_Card>().SetStealthFightCard(false);
                            }

                            _10_FightCardController.instance.CloseFightCardAttackImage();

                            _04_GameController.instance.attacker.GetComponent<_08_Card>().isAttack = true;
                            _04_GameController.instance.attacker.GetComponent<_08_Card>().isEnabledMove = false;
                            _04_GameController.instance.attacker.GetComponent<_08_Card>().attackerImage.SetActive(false);

                            StartCoroutine(TakeDamage(_04_GameController.instance.attacker, _04_GameController.instance.attacker.GetComponent<_08_Card>().attackEffectIndex));
                        }
                        else
                        {
                            if (_04_GameController.instance.attacker.GetComponent<_08_Card>().isTauntTrapped)
                            {
                                _19_GameInformation.instance.ShowGameInformation("TauntCard");
                            }

                            if (this.isStealth && !this.isTaunt)
                            {
                                _19_GameInformation.instance.ShowGameInformation("StealthCard");
                            }

                            _10_FightCardController.instance.CloseFightCardAttackImage();

                            _04_GameController.instance.showAttackAreaFightCard.GetComponent<_08_Card>().attackerImage.SetActive(false);
                            _04_GameController.instance.showAttackAreaFightCard = null;
                            _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
                            _04_GameController.instance.attacker = null;//取消发动攻击的对象;

                            Invoke("CloseFightCardAttackArea", 0.1f);
                        }
                    }
                    else
                    {
                        _10_FightCardController.instance.CloseFightCardAttackImage();

                        _04_GameController.instance.showAttackAreaFightCard.GetComponent<_08_Card>().attackerImage.SetActive(false);
                        _04_GameController.instance.showAttackAreaFightCard = null;
                        _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
                        _04_GameController.instance.attacker = null;//取消发动攻击的对象;

                        ShowFightCardAttackArea();
                    }

                    _10_FightCardController.instance.SetAllBoardImageRaycastTarget(false);
                }

                if (attackImageHero2.activeSelf)
                {
                    _10_FightCardController.instance.CloseFightCardAttackImage();

                    _04_GameController.instance.showAttackAreaFightCard.GetComponent<_08_Card>().attackerImage.SetActive(false);
                    _04_GameController.instance.showAttackAreaFightCard = null;
                    _04_GameController.instance.isAttacker = false;
                    _04_GameController.instance.attacker = null;

                    _10_FightCardController.instance.SetAllBoardImageRaycastTarget(false);
                }
            }
        }

        //指定类型卡牌的点击操作
        if (_04_GameController.instance.isAimming)
        {
            // Aim target choice after a battlecry put the game into aiming; the rule comes from
            // the aiming card's aimTargetIndex. Other values match no case and leave the click
            // unhandled at this stage.
            switch (_04_GameController.instance.aimFightCard.GetComponent<_08_Card>().aimTargetIndex)
            {
                case 1:
                    if (this.tag == "FightCardHero1" || this.tag == "FightCardHero2")
                    {
                        // Board pieces are never valid aim targets.
                        if (!this.isBoard)
                        {
                            // A stealth card can be aimed at only by a card of its own side, i.e.
                            // with the same tag.
                            if (this.isStealth && this.tag != _04_GameController.instance.aimFightCard.tag)
                            {
                                _19_GameInformation.instance.ShowGameInformation("NoEffectiveTarget");
                            }
                            else
                            {
                                _19_GameInformation.instance.CloseGameInformation();

                                // Fixes the aim arrow on this card before the effect is applied.
                                _04_GameController.instance.aimFightCard.GetComponent<_08_Card>().aimArrowLine.GetComponent<_20_ArrowLine>().SetArrowLine(false, this.transform.position);
                                // SetAimFightCard clears isAimming, so the later stages of this
                                // same click see aiming as finished.
                                _04_GameController.instance.aimFightCard.GetComponent<_08_Card>().SetAimFightCard(this.gameObject);
                                Invoke("CloseFightCardAttackArea", 0.1f);
                            }
                        }
                        else
                        {
                            _19_GameInformation.instance.ShowGameInformation("NoEffectiveTarget");
                        }
                    }
                    else
                    {
                        _19_GameInformation.instance.ShowGameInformation("NoEffectiveTarget");
                    }

                    break;

                case 2:
                    if (this.tag == "FightCardHero1" || this.tag == "FightCardHero2")
                    {
                        // Rule 2 is rule 1 with the cardIndex 0 card excluded.
                        if (!this.isBoard && this.cardIndex != 0)
                        {
                            if (this.isStealth && this.tag != _04_GameController.instance.aimFightCard.tag)
                            {
                                _19_GameInformation.instance.ShowGameInformation("NoEffectiveTarget");
                            }
                            else
                            {
                                _19_GameInformation.instance.CloseGameInformation();

                                _04_GameController.instance.aimFightCard.GetComponent<_08_Card>().aimArrowLine.GetComponent<_20_ArrowLine>().SetArrowLine(false, this.transform.position);
                                _04_GameController.instance.aimFightCard.GetComponent<_08_Card>().SetAimFightCard(this.gameObject);
                                Invoke("CloseFightCardAttackArea", 0.1f);
                            }
                        }
                        else
                        {
                            _19_GameInformation.instance.ShowGameInformation("NoEffectiveTarget");
                        }
                    }
                    else
                    {
                        _19_GameInformation.instance.ShowGameInformation("NoEffectiveTarget");
                    }

                    break;
            }
        }

        // Click-to-summon: pick a card of the current hero as the piece to summon; a click on a
        // board piece then completes it.
        if (!_04_GameController.instance.isSummonFightCard_Boarding && !_04_GameController.instance.isAttacker && _04_GameController.instance.gameState != GameState.CardGenerating && !_04_GameController.instance.isAimming)
        {
            // && binds tighter than ||, so this accepts a MyCard or FightCard tag of the side
            // whose turn it is.
            if (this.tag == "MyCardHero1" && _04_GameController.instance.currentHeroName == "hero1" || this.tag == "FightCardHero1" && _04_GameController.instance.currentHeroName == "hero1"
                || this.tag == "MyCardHero2" && _04_GameController.instance.currentHeroName == "hero2" || this.tag == "FightCardHero2" && _04_GameController.instance.currentHeroName == "hero2")
            {
                // Any open pattern view is closed first.
                if (_04_GameController.instance.showAttackAreaFightCard != null)
                {
                    CloseFightCardAttackArea();
                }

                if (!_04_GameController.instance.isSumming)
                {//非探牌召唤状态;
                    // A busy card (attackerImage on) or one already on the field is not picked.
                    if (!attackerImage.activeSelf && !isSummon)
                    {
                        _04_GameController.instance.summingCard = this.gameObject;
                        _04_GameController.instance.isSumming = true;

                        summonerImage.SetActive(true);

                        attackerImage.SetActive(true);

                        _04_GameController.instance.isDragging = true;
                        _09_ShowCard.instance.CloseShowCard();
                        _09_ShowCard.instance.ShowSummoningCard(this.gameObject);

                        // Switches to the small 35x35 chess piece look with a 1x1 collider and
                        // shows the stat overlay, as a hand drag does.
                        cardImage.sprite = chessCardSprites[cardIndex];
                        cardImage.rectTransform.sizeDelta = new Vector2(35f, 35f);
                        cardImage.GetComponent<BoxCollider2D>().size = new Vector2(1, 1);

                        fightCard.SetActive(true);

                        _16_GameSoundController.instance.PlaySoundLoop("holdCard_Sound");
                    }
                }
                else
                {//处于探牌召唤状态，重新选择探牌召唤目标;
                    if (!attackerImage.activeSelf && !isSummon)
                    {
                        // Already summoning: release the previous summoning card before this one
                        // takes its place.
                        _09_ShowCard.instance.CanecelSummoingOtherCard();

                        _04_GameController.instance.summingCard = this.gameObject;
                        _04_GameController.instance.isSumming = true;

                        summonerImage.SetActive(true);

                        attackerImage.SetActive(true);

                        _04_GameController.instance.isDragging = true;
                        _09_ShowCard.instance.CloseShowCard();
                        _09_ShowCard.instance.ShowSummoningCard(this.gameObject);

                        cardImage.sprite = chessCardSprites[cardIndex];
                        cardImage.rectTransform.sizeDelta = new Vector2(35f, 35f);
                        cardImage.GetComponent<BoxCollider2D>().size = new Vector2(1, 1);

                        fightCard.SetActive(true);

                        _16_GameSoundController.instance.PlaySoundLoop("holdCard_Sound");
                    }
                }
            }
        }

        // Clicking a board piece while a card waits to be summoned completes or rejects the summon
        // there.
        if (_04_GameController.instance.isSumming && isBoard && _04_GameController.instance.summingCard.GetComponent<_08_Card>().summonerImage.activeSelf)
        {
            if (_04_GameController.instance.showAttackAreaFightCard != null)
            {
                CloseFightCardAttackArea();
            }

            // The summon succeeds only on a board piece of the summoning card's own side; any
            // other pairing goes to SummonFailFightCard.
            if (_04_GameController.instance.summingCard.tag == "MyCardHero1" && this.tag == "FightCardHero1")
            {
                StartCoroutine(fightCard_FightCube.GetComponent<_11_FightCube>().SummonFightCard(_04_GameController.instance.summingCard));
            }
            else if (_04_GameController.instance.summingCard.tag == "MyCardHero2" && this.tag == "FightCardHero2")
            {
                StartCoroutine(fightCard_FightCube.GetComponent<_11_FightCube>().SummonFightCard(_04_GameController.instance.summingCard));
            }
            else
            {
                fightCard_FightCube.GetComponent<_11_FightCube>().SummonFailFightCard(_04_GameController.instance.summingCard);
            }
        }

        // Inspect: with nothing else in progress, clicking any field card, an enemy's included,
        // shows its pattern. Cards already lit by either side's shown area are skipped.
        if (this.tag == "FightCardHero1" || this.tag == "FightCardHero2")
        {
            if (!_04_GameController.instance.isAttacker && !this.isBoard && !_04_GameController.instance.isSumming && !_04_GameController.instance.isAimming && !this.isShowAttackArea && !attackImageHero1.activeSelf && !attackImageHero2.activeSelf)
            {
                ShowFightCardAttackArea();
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Starts either a hand drag (card not yet summoned) or a move of a placed card. Both share one
    /// guard, so no drag starts while a selection, aiming, summoning or card generation is in
    /// progress.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!_04_GameController.instance.isSummonFightCard_Boarding && !_04_GameController.instance.isAttacker && _04_GameController.instance.gameState != GameState.CardGenerating && !_04_GameController.instance.isAimming && !this.attackerImage.activeSelf && !_04_GameController.instance.isSumming)
        {//卡牌召唤到面板上不能进行拖动探牌操作。阿卡牌发动攻击不能进行探牌召唤操作。面板上的卡牌状态为召唤表达均可以拖动生成隐藏探牌。
            // A MyCard card counts only when its parent is tagged FightCard; a FightCard card
            // always counts. Either way it must belong to the current hero.
            if ((this.tag == "MyCardHero1" && this.transform.parent.tag == "FightCard" && _04_GameController.instance.currentHeroName == "hero1") || (this.tag == "FightCardHero1" && _04_GameController.instance.currentHeroName == "hero1")
                || (this.tag == "MyCardHero2" && this.transform.parent.tag == "FightCard" && _04_GameController.instance.currentHeroName == "hero2") || (this.tag == "FightCardHero2" && _04_GameController.instance.currentHeroName == "hero2"))
            {
                if (!this.isSummon)
                {//非召唤状态，手牌召唤;
                    _04_GameController.instance.isDragging = true;
                    // With raycastTarget off the dragged image no longer catches the pointer, so
                    // UI objects under it can receive the drop.
                    cardImage.raycastTarget = false;
                    _09_ShowCard.instance.CloseShowCard();

                    cardImage.sprite = chessCardSprites[cardIndex];
                    cardImage.rectTransform.sizeDelta = new Vector2(35f, 35f);
                    cardImage.GetComponent<BoxCollider2D>().size = new Vector2(1, 1);

                    fightCard.SetActive(true);

                    _16_GameSoundController.instance.PlaySoundLoop("holdCard_Sound");
                }

                // A move needs a placed card that may still move this round, is not held by a
                // taunt cell, and no other move already running.
                if (!isMove && !_04_GameController.instance.isMoving && isSummon && isEnabledMove && !isTauntTrapped)
                {//拖动移动，已召唤的探牌移动!!!
                    // Flying cards only set isFlyMoving; ground cards show the controller's move
                    // area around their cell.
                    if (isFlying)
                    {
                        _04_GameController.instance.isFlyMoving = true;
                    }
                    else
                    {
                        isFightCardMoveing = true;
                        SetMoveCard(true);
                    }

                    // Saved so OnEndDrag can put the card back if the move is not completed.
                    currentPosition = transform.position;
                    _04_GameController.instance.isMoving = true;
                    // Clearing isSummon lets OnDrag move the card and makes the trigger checks
                    // ignore it during the move.
                    this.isSummon = false;
                    this.isCanSummon = false;
                    this.isShowAttackArea = false;
                    // Marks this card's own cells closed and, for a non-board card, takes them off
                    // the grid.
                    CloseArea();

                    // Back to the hand tag for the move; OnEndDrag restores the FightCard tag if
                    // the move is abandoned.
                    if (this.tag == "FightCardHero1")
                    {//FightCardHero1  MyCardHero1;
                        this.tag = "MyCardHero1";
                    }
                    else if (this.tag == "FightCardHero2")
                    {//FightCardHero2  MyCardHero2;
                        this.tag = "MyCardHero2";
                    }

                    // The cell no longer holds the card while it is lifted.
                    fightCard_FightCube.GetComponent<_11_FightCube>().fightCube_Card = null;

                    _04_GameController.instance.isDragging = true;
                    cardImage.raycastTarget = false;
                    _10_FightCardController.instance.CloseFightCardAttackImage();

                    _16_GameSoundController.instance.PlaySoundLoop("holdCard_Sound");
                }

                // A trapped card gets this message instead of a move.
                if (isTauntTrapped)
                {
                    _19_GameInformation.instance.ShowGameInformation("TauntCard");
                }
            }
        }
    }

    /// <summary>
    /// Same guard as OnBeginDrag, checked on every drag event; if a selection or summon starts
    /// mid-drag, the card stops following the pointer.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (!_04_GameController.instance.isSummonFightCard_Boarding && !_04_GameController.instance.isAttacker && _04_GameController.instance.gameState != GameState.CardGenerating && !_04_GameController.instance.isAimming && !this.attackerImage.activeSelf && !_04_GameController.instance.isSumming)
        {
            if ((tag == "MyCardHero1" && transform.parent.tag == "FightCard" && _04_GameController.instance.currentHeroName == "hero1") || (tag == "FightCardHero1" && _04_GameController.instance.currentHeroName == "hero1")
                || (tag == "MyCardHero2" && transform.parent.tag == "FightCard" && _04_GameController.instance.currentHeroName == "hero2") || (tag == "FightCardHero2" && _04_GameController.instance.currentHeroName == "hero2"))
            {
                // Covers moves as well as hand drags, since OnBeginDrag cleared isSummon for a
                // move.
                if (!this.isSummon)
                {//非召唤状态，手牌召唤;
                    transform.position = eventData.position;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The guard is looser than OnBeginDrag's, so the drag state is reset even if a selection
        // or aiming began during the drag.
        if (!this.attackerImage.activeSelf && !_04_GameController.instance.isSumming)
        {
            if ((tag == "MyCardHero1" && transform.parent.tag == "FightCard" && _04_GameController.instance.currentHeroName == "hero1") || (tag == "FightCardHero1" && _04_GameController.instance.currentHeroName == "hero1")
                || (tag == "MyCardHero2" && transform.parent.tag == "FightCard" && _04_GameController.instance.currentHeroName == "hero2") || (tag == "FightCardHero2" && _04_GameController.instance.currentHeroName == "hero2"))
            {
                _04_GameController.instance.isDragging = false;
                cardImage.raycastTarget = true;
                _15_FightCubeController.instance.UpdateAllFightCubes();

                // Hand drag that did not end in a summon: restore the hand look and refresh that
                // hero's hand display. When isSummon is already true here, neither branch runs and
                // only the shared reset above applies.
                if (!isSummon && !_04_GameController.instance.isMoving)
                {
                    cardImage.sprite = chessCardSprites[cardIndex];
                    cardImage.rectTransform.sizeDelta = new Vector2(35f, 35f);
                    // The hand collider is 35x35, against 1x1 while held as a piece.
                    cardImage.GetComponent<BoxCollider2D>().size = new Vector2(35, 35);

                    fightCard.SetActive(false);

                    // Hero1's hand is refreshed through _06_MyCard, hero2's through _07_EnemyCard.
                    if (this.tag == "MyCardHero1")
                    {
                        _06_MyCard.instance.UpdateShowCard();
                    }
                    else if (this.tag == "MyCardHero2")
                    {
                        _07_EnemyCard.instance.UpdateShowCard();
                    }

                    _15_FightCubeController.instance.UpdateAllFightCubes();

                    _16_GameSoundController.instance.ClosePlaySoundLoop();
                }

                // isMoving still set means the move was not completed: the card goes back to
                // currentPosition and regains its placed state, FightCard tag, cell link and
                // summon-board cells.
                if (!isSummon && _04_GameController.instance.isMoving)
                {//已召唤，移动拖动;
                    isFightCardMoveing = false;
                    SetMoveCard(false);

                    _04_GameController.instance.isMoving = false;
                    _04_GameController.instance.isFlyMoving = false;

                    //回归最初初始位置!!!
                    transform.position = currentPosition;
                    isMove = false;

                    this.isSummon = true;

                    if (this.tag == "MyCardHero1")
                    {//MyCardHero1   FightCardHero1;
                        this.tag = "FightCardHero1";
                    }
                    else if (this.tag == "MyCardHero2")
                    {//MyCardHero2   FightCardHero2;
                        this.tag = "FightCardHero2";
                    }

                    fightCard_FightCube.GetComponent<_11_FightCube>().fightCube_Card = this.gameObject;

                    _15_FightCubeController.instance.UpdateAllFightCubes();
                    _09_ShowCard.instance.CloseShowCard();

                    CardCubeSummonBoard();

                    _16_GameSoundController.instance.ClosePlaySoundLoop();
                }
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        // Battlecry 2 collection: a placed non-board field card touching an AroundCube adds itself
        // to the list of the card that owns that cube.
        if (this.isSummon && col.tag == "AroundCube")
        {
            if (this.tag == "FightCardHero1" && !this.isBoard || this.tag == "FightCardHero2" && !this.isBoard)
            {
                // Cubes sit two levels below their card, so parent.parent is the owning card; the
                // trigger handlers below rely on the same layout.
                col.transform.parent.parent.GetComponent<_08_Card>().aroundFightCards.Add(this.gameObject);
            }
        }
    }

    public void OnTriggerStay2D(Collider2D col)
    {
        // Runs every physics step for each overlap. It lights or clears the in-reach markers, sets
        // isFightBack on enemy melee cells, traps the card on enemy taunt cells, highlights aim
        // targets and starts convert on a friendly board piece.
        if (this.tag == "FightCardHero1")
        {
            // An enemy (hero2) card is showing its pattern and this card stands in it.
            if (col.tag == "AttackAreaHero2" && col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea)
            {
                // A board piece whose cell already holds a card is not marked as a target.
                if (this.isBoard)
                {
                    if (fightCard_FightCube.GetComponent<_11_FightCube>().fightCube_Card != null)
                    {//卡牌将要摧毁手动探牌方格上的卡牌时;
                    }
                    else
                    {
                        attackImageHero2.SetActive(true);
                    }
                }
                else
                {
                    attackImageHero2.SetActive(true);
                }

                //处理自己出战后，走出敌方攻击区，面板卡牌的反打问题!
                if (col.GetComponent<_14_CardCube>().isAttackAreaMelee)
                {
                    isFightBack = true;
                }

            }
            // A friendly area lights attackImageHero1; OnPointerClick treats a click on such a
            // card as a cancel.
            if (col.tag == "AttackAreaHero1" && col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea)
            {
                if (this.isBoard)
                {
                    if (fightCard_FightCube.GetComponent<_11_FightCube>().fightCube_Card != null)
                    {//卡牌将要摧毁手动探牌方格上的卡牌时;
                    }
                    else
                    {
                        attackImageHero1.SetActive(true);
                    }
                }
                else
                {
                    attackImageHero1.SetActive(true);
                }
            }

            // Markers clear once the area's owner stops showing its pattern, but not while an
            // attack is pending, so the chosen target stays clickable.
            if (col.tag == "AttackAreaHero2" && !col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea && !_04_GameController.instance.isAttacker)
            {
                attackImageHero2.SetActive(false);
            }
            if (col.tag == "AttackAreaHero1" && !col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea && !_04_GameController.instance.isAttacker)
            {
                attackImageHero1.SetActive(false);
            }
        }

        if (this.tag == "FightCardHero2")
        {
            if (col.tag == "AttackAreaHero1" && col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea)
            {
                if (this.isBoard)
                {
                    if (fightCard_FightCube.GetComponent<_11_FightCube>().fightCube_Card != null)
                    {//卡牌将要摧毁手动探牌方格上的卡牌时;
                    }
                    else
                    {
                        attackImageHero1.SetActive(true);
                    }
                }
                else
                {
                    attackImageHero1.SetActive(true);
                }

                //处理自己出战后，走出敌方攻击区，面板卡牌的反打问题!
                if (col.GetComponent<_14_CardCube>().isAttackAreaMelee)
                {
                    isFightBack = true;
                }
            }
            if (col.tag == "AttackAreaHero2" && col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea)
            {
                if (this.isBoard)
                {
                    if (fightCard_FightCube.GetComponent<_11_FightCube>().fightCube_Card != null)
                    {//卡牌将要摧毁手动探牌方格上的卡牌时;
                    }
                    else
                    {
                        attackImageHero2.SetActive(true);
                    }
                }
                else
                {
                    attackImageHero2.SetActive(true);
                }
            }

            if (col.tag == "AttackAreaHero1" && !col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea && !_04_GameController.instance.isAttacker)
            {
                attackImageHero1.SetActive(false);
            }
            if (col.tag == "AttackAreaHero2" && !col.transform.parent.parent.GetComponent<_08_Card>().isShowAttackArea && !_04_GameController.instance.isAttacker)
            {
                attackImageHero2.SetActive(false);
            }
        }

        if (this.isSummon)
        {
            // Opposing taunt cells trap placed non-board cards; OnTriggerExit2D releases them.
            if (col.tag == "TauntCube_Hero1" && this.tag == "FightCardHero2" && !this.isBoard)
            {
                isTauntTrapped = true;
                tauntCard = col.transform.parent.parent.gameObject;
                tauntTrappedImage.SetActive(true);
            }

            if (col.tag == "TauntCube_Hero2" && this.tag == "FightCardHero1" && !this.isBoard)
            {
                isTauntTrapped = true;
                tauntCard = col.transform.parent.parent.gameObject;
                tauntTrappedImage.SetActive(true);
            }

            // While another card is aiming, placed field cards in its aim cells show the target
            // marker.
            if (col.tag == "AimCube" && _04_GameController.instance.isAimming && _04_GameController.instance.aimFightCard != this.gameObject)
            {//指定攻击类型单位的游戏状态(正式);
                if (this.tag == "FightCardHero1" || this.tag == "FightCardHero2")
                {
                    if (!this.isBoard)
                    {
                        // Stealth cards are marked only for an aimer of their own side.
                        if (this.isStealth && _04_GameController.instance.aimFightCard.tag == this.tag)
                        {
                            aimTargetCardImage.SetActive(true);
                        }
                        else if (!this.isStealth)
                        {
                            // Aim buff 3 does not mark the cardIndex 0 card.
                            if (_04_GameController.instance.aimFightCard.GetComponent<_08_Card>().aimIndex == 3 && this.cardIndex == 0)
                            {

                            }
                            else
                            {
                                aimTargetCardImage.SetActive(true);
                            }
                        }
                    }
                }
            }

            // Convert fires while the card overlaps a friendly card under BoardController;
            // isConvertEnd stops it repeating on later steps.
            if (col.tag == "FightCardHero1" && col.transform.parent.tag == "BoardController" && this.tag == "FightCardHero1" && this.isConvert && !this.isConvertEnd)
            {//转换类型11号卡，18号卡;
                SetConvertFightCard(true);
            }

            if (col.tag == "FightCardHero2" && col.transform.parent.tag == "BoardController" && this.tag == "FightCardHero2" && this.isConvert && !this.isConvertEnd)
            {//转换类型11号卡，18号卡;
                SetConvertFightCard(true);
            }
        }
    }

    public void OnTriggerExit2D(Collider2D col)
    {
        // Undoes the stay-time effects on leaving: taunt trap, aim marker and convert.
        if (this.isSummon)
        {
            if (col.tag == "TauntCube_Hero1" && this.tag == "FightCardHero2" && !this.isBoard)
            {
                isTauntTrapped = false;
                tauntCard = null;
                tauntTrappedImage.SetActive(false);
            }

            if (col.tag == "TauntCube_Hero2" && this.tag == "FightCardHero1" && !this.isBoard)
            {
                isTauntTrapped = false;
                tauntCard = null;
                tauntTrappedImage.SetActive(false);
            }

            // Unlike the stay check, this does not test isAimming, so markers also clear after
            // aiming has ended.
            if (col.tag == "AimCube" && _04_GameController.instance.aimFightCard != this.gameObject)
            {//指定攻击类型单位的游戏状态(正式);
                if (this.tag == "FightCardHero1" || this.tag == "FightCardHero2")
                {
                    if (!this.isBoard)
                    {
                        aimTargetCardImage.SetActive(false);
                    }
                }
            }

            // Convert is reversed when the card leaves a friendly board piece.
            if (this.tag == "FightCardHero1" && this.isConvert && this.isConvertEnd)
            {
                if (col.tag == "FightCardHero1" && col.GetComponent<_08_Card>().isBoard)
                {
                    SetConvertFightCard(false);
                }
            }

            if (this.tag == "FightCardHero2" && this.isConvert && this.isConvertEnd)
            {
                if (col.tag == "FightCardHero2" && col.GetComponent<_08_Card>().isBoard)
                {
                    SetConvertFightCard(false);
                }
            }
        }
    }

    /// <summary>
    /// 发动攻击方对被攻击方产生的影响;
    /// </summary>
    /// <returns></returns>
    public IEnumerator TakeDamage(GameObject attacker, int enemyAttackEffectIndex)
    {
        // The attacker's attack is read once at the start; changes during the animation do not
        // alter this hit.
        int damage = attacker.GetComponent<_08_Card>().attack;

        Transform attackerTransform = attacker.GetComponent<_08_Card>().fightCard.transform;
        // The arrow is parented to the attacker and flies at this card; the effect follows 0.3 s
        // later and the damage lands 0.7 s after that.
        GameObject arrow = Instantiate(attackArrow, attackerTransform.localPosition, attackerTransform.localRotation) as GameObject;
        arrow.transform.SetParent(attacker.transform, false);
        arrow.GetComponent<_17_AttackArrow>().AttackArrowMove(this.gameObject);

        yield return new WaitForSeconds(0.3f);

        // The effect index comes from the attacker, but the prefab is taken from this card's own
        // array.
        GameObject attackEffect = Instantiate(attackEffects[enemyAttackEffectIndex], fightCard.transform.localPosition, fightCard.transform.localRotation) as GameObject;
        attackEffect.transform.SetParent(transform, false);
        Destroy(attackEffect, 1.3f);

        yield return new WaitForSeconds(0.7f);

        // The popup shows the damage as a minus number, e.g. -3 for an attacker with 3 attack.
        hurtText.text = "-" + damage.ToString();
        hurtAnim.DORestart();
       
        // Health is reduced without a floor, so it can go negative, for example 3 health hit by 4
        // attack leaves -1. Death is only checked later in TakeDamageEnd, which the hurt text's tween
        // calls when it ends.
        health -= damage;
        SetAttackAndHealthText();

        // Counter-hit: this card was hit while standing on the attacker's melee cell.
        if (this.isFightBack)//处理自己出战后，走出敌方攻击区，面板卡牌的反打问题!
        {
            this.isFightBack = false;

            // Only a non-board card strikes back, and only while the selected attacker is still
            // recorded.
            if (_04_GameController.instance.attacker != null && !this.isBoard)
            {//发动攻击方横版卡牌攻击回去;
                // The counter starts 1.5 s after the damage lands, using this card's attack and
                // its own effect index.
                yield return new WaitForSeconds(1.5f);

                StartCoroutine(attacker.GetComponent<_08_Card>().TakeDamage(this.gameObject, attackEffectIndex));

                // StartCoroutine runs the counter only up to its first wait, so these fields are
                // cleared before the counter's damage lands; by then the controller's attacker is
                // null and the counter cannot trigger another one.
                _04_GameController.instance.showAttackAreaFightCard = null;
                _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
                _04_GameController.instance.attacker = null;//取消发动攻击的对象;
            }
        }
        else if (this.isBoard)
        {
            this.isFightBack = false;

            if (_04_GameController.instance.attacker != null && !this.isBoard)
            {//发动攻击方横版卡牌攻击回去;
                yield return new WaitForSeconds(1.5f);

                StartCoroutine(attacker.GetComponent<_08_Card>().TakeDamage(this.gameObject, attackEffectIndex));

                _04_GameController.instance.showAttackAreaFightCard = null;
                _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
                _04_GameController.instance.attacker = null;//取消发动攻击的对象;
            }
        }
        else
        {
            // No counter: the attack is over and a new selection is allowed.
            _04_GameController.instance.showAttackAreaFightCard = null;
            _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
            _04_GameController.instance.attacker = null;//取消发动攻击的对象;
        }
    }

    public void TakeDamageEnd()
    {
        // Collapses the popup; a card at 0 or less then dies, e.g. 2 health hit for 3 leaves -1.
        hurtAnim.transform.localScale = new Vector3(0f, 0f, 0f);

        if (this.health <= 0)
        {
            // Field cards die after 1 s, board pieces at once; the Invoke uses the method name
            // string, so renaming Death breaks it.
            if (!this.isBoard)
            {
                Invoke("Death", 1f);
            }
            else
            {
                Death();
            }
        }
    }

    public void HealEnd()
    {
        // Collapses the heal popup; unlike TakeDamageEnd there is no death check.
        healAnim.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    public void Death()
    {
        // Plays the death effect, stops round updates, resolves board and ability follow-ups,
        // returns the card to a hand tag and removes it from its side's field list, then clears
        // the attacker; the cardIndex 0 card ends the game.
        GameObject darkEffect = Instantiate(attackEffects[3], fightCard.transform.localPosition, fightCard.transform.localRotation) as GameObject;
        darkEffect.transform.SetParent(transform, false);
        Destroy(darkEffect, 1f);

        // Without this the dead card would keep receiving OnNewRound.
        _04_GameController.instance.OnNewRound -= OnNewRound;

        this.isDead = true;
        this.isSummon = false;
        this.isShowAttackArea = false;

        if (this.isBoard)
        {
            BoardDeadCloseArea();

            // A dying board piece grants the controller's current attacker its destroy upgrade, if
            // that card has one.
            if (_04_GameController.instance.attacker.GetComponent<_08_Card>().isDestroy)
            {
                _04_GameController.instance.attacker.GetComponent<_08_Card>().SetDestroyFightCard(this.gameObject);
            }
        }

        // Taunt release, deathrattle and CloseArea run before the tag change below, so they still
        // see the FightCard tag.
        DeadCardAbility();

        if (this.tag == "FightCardHero1")
        {//MyCardHero1   FightCardHero1;
            this.tag = "MyCardHero1";
            _10_FightCardController.instance.RemoveFightCardHero1(this.gameObject);
        }
        else if (this.tag == "FightCardHero2")
        {
            this.tag = "MyCardHero2";
            _10_FightCardController.instance.RemoveFightCardHero2(this.gameObject);
        }

        // Whatever attack caused the death is over once the card is gone.
        _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
        _04_GameController.instance.attacker = null;//取消发动攻击的对象;

        if (this.cardIndex == 0)
        {
            _04_GameController.instance.GameOver(this.gameObject);
        }
    }

    /// <summary>
    /// 卡牌初始化数据设置;
    /// </summary>
    public void SetInitialValue()
    {
        // The switch sets stats and abilities from cardName. An unmatched name sets nothing here,
        // but the baselines, abilities and text below still run with the current values.
        switch (cardName)
        {
            // In these names, the digits after the card index match crystal,
            // boardResource, attack and health, in that order.
            case "A000-00-00-02-25":
                {
                    // cardIndex 0 registers itself in its side's field list when it already
                    // carries a FightCard tag; SetAreaAndAttackCard acts only on MyCard tags, so
                    // such a card gets no attack cells from it.
                    cardIndex = 0;
                    crystal = 0;
                    boardResource = 0;
                    attack = 2;
                    health = 25;
                    attackEffectIndex = 1;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    if (this.tag == "FightCardHero1")
                    {
                        _10_FightCardController.instance.AddFightCardHero1(this.gameObject);
                    }
                    else if (this.tag == "FightCardHero2")
                    {
                        _10_FightCardController.instance.AddFightCardHero2(this.gameObject);
                    }
                }
                break;

            case "A001-00-00-00-01"://水晶，基本操作这张牌默认无关;
                {
                    // Board piece: with isBoard set, SetAttackAndHealthText leaves its text alone,
                    // UpdateFightCardState shows no sleep marker and it never strikes back; its
                    // image also starts without raycasts.
                    cardIndex = 1;
                    crystal = 0;
                    boardResource = 0;
                    attack = 0;
                    health = 1;
                    attackEffectIndex = 9;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    isBoard = true;

                    cardImage.raycastTarget = false;
                }
                break;

            case "A002-02-02-03-02":
                {
                    cardIndex = 2;
                    crystal = 2;
                    boardResource = 2;
                    attack = 3;
                    health = 2;
                    attackEffectIndex = 10;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);
                }
                break;

            case "A003-07-00-03-04":
                {
                    cardIndex = 3;
                    crystal = 7;
                    boardResource = 0;
                    attack = 3;
                    health = 4;
                    attackEffectIndex = 4;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Battlecry 2 is the damage to touching enemies.
                    isBattlecry = true;
                    battlecryIndex = 2;
                }
                break;

            case "A004-02-01-02-03":
                {
                    cardIndex = 4;
                    crystal = 2;
                    boardResource = 1;
                    attack = 2;
                    health = 3;
                    attackEffectIndex = 0;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // The stealth effect is only shown later, by BattlecryCardAbility.
                    isStealth = true;
                }
                break;

            case "A005-03-02-04-03":
                {
                    cardIndex = 5;
                    crystal = 3;
                    boardResource = 2;
                    attack = 4;
                    health = 3;
                    attackEffectIndex = 1;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);
                }
                break;

            case "A006-03-01-03-02":
                {
                    cardIndex = 6;
                    crystal = 3;
                    boardResource = 1;
                    attack = 3;
                    health = 2;
                    attackEffectIndex = 0;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Deathrattle 1 draws a card for this side when it dies.
                    isDeathrattle = true;
                    deathrattleIndex = 1;
                }
                break;

            case "A007-03-01-03-04":
                {
                    cardIndex = 7;
                    crystal = 3;
                    boardResource = 1;
                    attack = 3;
                    health = 4;
                    attackEffectIndex = 9;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Flying cards move without the controller's move area (see OnBeginDrag).
                    isFlying = true;
                }
                break;

            case "A008-03-00-04-01":
                {
                    cardIndex = 8;
                    crystal = 3;
                    boardResource = 0;
                    attack = 4;
                    health = 1;
                    attackEffectIndex = 5;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Charge: SetCardAbility makes the card ready to move and attack at once.
                    isCharge = true;
                }
                break;

            case "A009-04-01-04-05":
                {
                    cardIndex = 9;
                    crystal = 4;
                    boardResource = 1;
                    attack = 4;
                    health = 5;
                    attackEffectIndex = 1;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);
                }
                break;

            case "A010-04-00-03-05":
                {
                    cardIndex = 10;
                    crystal = 4;
                    boardResource = 0;
                    attack = 3;
                    health = 5;
                    attackEffectIndex = 13;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Taunt cells are tagged in SetCardAbility and shown in BattlecryCardAbility.
                    isTaunt = true;
                }
                break;

            case "A011-04-00-03-03":
                {
                    cardIndex = 11;
                    crystal = 4;
                    boardResource = 0;
                    attack = 3;
                    health = 3;
                    attackEffectIndex = 0;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);
                }
                break;

            case "A012-04-00-03-02":
                {
                    cardIndex = 12;
                    crystal = 4;
                    boardResource = 0;
                    isMoveCrystal = true;
                    attack = 3;
                    health = 2;
                    attackEffectIndex = 10;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);
                }
                break;

            case "A013-04-00-04-04":
                {
                    cardIndex = 13;
                    crystal = 4;
                    boardResource = 0;
                    attack = 4;
                    health = 4;
                    attackEffectIndex = 1;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Aim buff (+2 attack) on any non-board field card except cardIndex 0.
                    isAim = true;
                    aimIndex = 3;
                    aimTargetIndex = 2;
                }
                break;

            case "A014-05-00-04-07":
                {
                    cardIndex = 14;
                    crystal = 5;
                    boardResource = 0;
                    attack = 4;
                    health = 7;
                    attackEffectIndex = 0;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Battlecry 3: +5 crystal to enemy field cards.
                    isBattlecry = true;
                    battlecryIndex = 3;
                }
                break;

            case "A015-05-00-04-03":
                {
                    cardIndex = 15;
                    crystal = 5;
                    boardResource = 0;
                    isMoveCrystal = true;
                    attack = 4;
                    health = 3;
                    attackEffectIndex = 2;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Blast cells and their tags come from SetCardAbility.
                    isBlast = true;
                }
                break;

            case "A016-06-00-05-06":
                {
                    cardIndex = 16;
                    crystal = 6;
                    boardResource = 0;
                    attack = 5;
                    health = 6;
                    attackEffectIndex = 10;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Aim damage (2) on any non-board field card.
                    isAim = true;
                    aimIndex = 1;
                    aimTargetIndex = 1;
                }
                break;

            case "A017-02-01-02-03":
                {
                    cardIndex = 17;
                    crystal = 2;
                    boardResource = 1;
                    attack = 2;
                    health = 3;
                    attackEffectIndex = 1;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Convert 1: +2 attack while overlapping a friendly board piece.
                    isConvert = true;
                    convertIndex = 1;
                }
                break;

            case "A018-04-00-03-04":
                {
                    cardIndex = 18;
                    crystal = 4;
                    boardResource = 0;
                    attack = 3;
                    health = 4;
                    attackEffectIndex = 5;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Convert 2 adds blast and extends this card's plus-shaped pattern.
                    isConvert = true;
                    convertIndex = 2;
                }
                break;

            case "A019-05-00-02-07":
                {
                    cardIndex = 19;
                    crystal = 5;
                    boardResource = 0;
                    attack = 2;
                    health = 7;
                    attackEffectIndex = 11;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Taunt together with convert 1.
                    isTaunt = true;
                    isConvert = true;
                    convertIndex = 1;
                }
                break;

            case "A020-02-01-03-02":
                {
                    cardIndex = 20;
                    crystal = 2;
                    boardResource = 1;
                    attack = 3;
                    health = 2;
                    attackEffectIndex = 0;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    // Cards 20, 21 and 22 carry destroy upgrades 1, 2 and 3.
                    isDestroy = true;
                    destroyIndex = 1;
                }
                break;

            case "A021-04-00-04-06":
                {
                    cardIndex = 21;
                    crystal = 4;
                    boardResource = 0;
                    attack = 4;
                    health = 6;
                    attackEffectIndex = 0;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    isDestroy = true;
                    destroyIndex = 2;
                }
                break;

            case "A022-05-00-04-05":
                {
                    cardIndex = 22;
                    crystal = 5;
                    boardResource = 0;
                    attack = 4;
                    health = 5;
                    attackEffectIndex = 13;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);

                    isDestroy = true;
                    destroyIndex = 3;
                }
                break;

            case "A023-00-00-02-02":
                {
                    // Token summoned by destroy upgrade 3; its name is set before its Start runs.
                    cardIndex = 23;
                    crystal = 0;
                    boardResource = 0;
                    attack = 2;
                    health = 2;
                    attackEffectIndex = 0;
                    maxHealth = health;

                    SetAreaAndAttackCard(cardIndex);
                }
                break;
        }

        // Baselines for RestoreFightCardState are captured after the switch and before any buff.
        initialCrystal = crystal;
        initialAttack = attack;

        // SetCardAbility depends on the flags the switch has just set.
        SetCardAbility();
        SetAttackAndHealthText();
    }

    public void SetCardAbility()
    {
        // Prepares ability cells while the card still has its hand tag: blast and taunt cells are
        // tagged only for MyCardHero1 or MyCardHero2, so calling this after the card became a
        // FightCard leaves them untagged.
        if (this.isBlast)
        {
            for (int i = 0; i < blastCardCubes.Length; i++)
            {
                if (this.tag == "MyCardHero1")
                {
                    blastCardCubes[i].GetComponent<_14_CardCube>().isAttackArea = true;
                    // Blast cells carry the owner's FightCard tag even while the card is in hand.
                    blastCardCubes[i].tag = "FightCardHero1";
                }
                else if (this.tag == "MyCardHero2")
                {
                    blastCardCubes[i].GetComponent<_14_CardCube>().isAttackArea = true;
                    blastCardCubes[i].tag = "FightCardHero2";
                }
            }
        }

        if (this.isCharge)
        {
            this.isEnabledMove = true;
            this.isEnabledAttack = true;
        }

        if (this.isTaunt)
        {
            for (int i = 0; i < tauntCardCubes.Length; i++)
            {
                if (this.tag == "MyCardHero1")
                {
                    // Opposing cards read these tags in OnTriggerStay2D to become trapped.
                    tauntCardCubes[i].tag = "TauntCube_Hero1";
                }
                else if (this.tag == "MyCardHero2")
                {
                    tauntCardCubes[i].tag = "TauntCube_Hero2";
                }
            }
        }

        if (this.isAim)
        {
            for (int i = 0; i < aimCardCubes.Length; i++)
            {
                // AimCube tags let OnTriggerStay2D mark cards in reach while aiming.
                aimCardCubes[i].tag = "AimCube";
            }
        }
    }

    public void BattlecryCardAbility()
    {
        // Turns the prepared abilities on as the card enters play; the cube pruning runs once per
        // card. Aim puts the controller into aiming, which blocks attack and summon clicks until a
        // target is chosen.
        if (!this.isOptimization)
        {
            OptimizationArea();
        }

        if (this.isBlast)
        {

            blastCardCube.SetActive(true);
        }

        if (this.isTaunt)
        {
            tauntEffect.SetActive(true);
            tauntCardCube.SetActive(true);
        }

        if (this.isConvert)
        {
            StartCoroutine(UpdateConvertFightCardState());
        }

        if (this.isDestroy)
        {
            // The charge marker is hidden for destroy cards.
            chargeImage.SetActive(false);//如果是死亡才发动效果摧毁升级，则取消冲锋状态;
        }

        if (this.isAim)
        {
            // Aim 3 enters aiming only if the controller lists this card; the other aim cards
            // always do.
            if (this.aimIndex == 3)
            {//探牌可指定摧毁手动探牌卡牌摧毁;
                if (_10_FightCardController.instance.IsExistFightCard(this.gameObject))
                {
                    _04_GameController.instance.isAimming = true;
                    _04_GameController.instance.aimFightCard = this.gameObject;

                    _19_GameInformation.instance.ShowGameInformation("AimCard");
                    _09_ShowCard.instance.ShowFightCard(this.gameObject);
                }
            }
            else
            {//可指定攻击包含自身在内的场上所有卡牌，施放死亡回复和伤害，指定攻击增加召唤卡牌攻击力的卡牌;
                _04_GameController.instance.isAimming = true;
                _04_GameController.instance.aimFightCard = this.gameObject;

                _19_GameInformation.instance.ShowGameInformation("AimCard");
                _09_ShowCard.instance.ShowFightCard(this.gameObject);
            }
        }

        if (this.isStealth)
        {
            // isStealth is already true from setup; this only shows the effect.
            SetStealthFightCard(true);
        }

        if (this.isBattlecry)
        {
            StartCoroutine(SetBattlecryFightCard());
        }
    }

    public void DeadCardAbility()
    {
        if (this.isTaunt)
        {
            // Moving the taunt cells to the generator's origin takes them off the trapped cards,
            // whose OnTriggerExit2D then release them.
            tauntCardCube.transform.position = _05_CardGenerator.instance.fromCard.position;
            _10_FightCardController.instance.isDetectTaunt = true;
        }

        if (this.isDeathrattle)
        {
            SetDeathrattleFightCard();
        }

        // Runs last, after taunt and deathrattle handling.
        CloseArea();
    }

    public void SetConvertFightCard(bool isOpen)
    {
        if (isOpen)
        {
            switch (convertIndex)
            {
                case 1:
                    // E.g. card 17 goes from 2 to 4 attack; initialAttack follows, so
                    // RestoreFightCardState keeps the 4.
                    attack += 2;
                    initialAttack = attack;
                    attackText.color = Color.green;
                    SetAttackAndHealthText();

                    isConvertEnd = true;
                    break;

                case 2:
                    // Card 18's plus of radius 2 (10, 17, 22, 23, 25, 26, 31, 38) gains 3, 21, 27
                    // and 45, the far ends of its row and column, matching card 15's pattern.
                    isBlast = true;
                    blastCardCube.SetActive(true);

                    for (int i = 0; i < blastCardCubes.Length; i++)
                    {
                        if (this.tag == "FightCardHero1")
                        {
                            blastCardCubes[i].GetComponent<_14_CardCube>().isAttackArea = true;
                            blastCardCubes[i].tag = "FightCardHero1";
                        }
                        else if (this.tag == "FightCardHero2")
                        {
                            blastCardCubes[i].GetComponent<_14_CardCube>().isAttackArea = true;
                            blastCardCubes[i].tag = "FightCardHero2";
                        }
                    }

                    // These cubes may have been switched off by OptimizationArea, so they are
                    // reactivated explicitly.
                    for (int i = 0; i < 49; i++)
                    {
                        if (i == 3 || i == 21 || i == 27 || i == 45)
                        {
                            cardCubes[i].GetComponent<_14_CardCube>().isAttackArea = true;
                            cardCubes[i].SetActive(true);
                        }
                    }

                    isConvertEnd = true;
                    break;
            }

            convertEffect.SetActive(true);
        }
        else
        {
            switch (convertIndex)
            {
                case 1:
                    // Reverses the gain, e.g. 4 attack back to 2.
                    attack -= 2;
                    initialAttack = attack;
                    attackText.color = Color.white;
                    SetAttackAndHealthText();

                    isConvertEnd = false;
                    break;

                case 2:
                    isBlast = false;
                    blastCardCube.SetActive(false);

                    for (int i = 0; i < 49; i++)
                    {
                        if (i == 3 || i == 21 || i == 27 || i == 45)
                        {
                            cardCubes[i].GetComponent<_14_CardCube>().isAttackArea = false;
                            cardCubes[i].tag = "Untagged";
                            cardCubes[i].SetActive(false);
                        }
                    }

                    isConvertEnd = false;
                    break;
            }

            convertEffect.SetActive(false);
        }
    }

    public IEnumerator UpdateConvertFightCardState()
    {
        // Moves the card to the generator's origin for about one frame and back; currentPosition
        // is used as scratch, so any position stored there for a move is overwritten.
        currentPosition = transform.position;
        transform.position = _05_CardGenerator.instance.fromCard.position;
        yield return new WaitForSeconds(0.01f);
        transform.position = currentPosition;
    }

    /// <summary>
    /// 指定攻击卡牌状态改变;
    /// </summary>
    /// <param name="targetCard"></param>
    public void SetAimFightCard(GameObject targetCard)
    {
        // Aiming ends before the effect, so the aiming stage of OnPointerClick does not run for
        // later clicks.
        _04_GameController.instance.aimFightCard = null;
        _04_GameController.instance.isAimming = false;

        // Moving the aim cells away takes them off the highlighted cards, whose OnTriggerExit2D
        // hide the target markers; the cube itself is hidden 2 s later.
        aimCardCube.transform.position = _05_CardGenerator.instance.fromCard.position;

        switch (this.aimIndex)
        {
            case 1:
                // Aim 1: 2 damage with an arrow, using effect slot 2.
                StartCoroutine(targetCard.GetComponent<_08_Card>().TakeDamage(this.gameObject, 2, true, 2));//受伤;
                break;

            case 2:
                // Aim 2: heal 2 capped at maxHealth, e.g. 3 of 4 becomes 4, while 1 of 4 becomes
                // 3.
                GameObject healEffect = Instantiate(attackEffects[7], targetCard.GetComponent<_08_Card>().fightCard.transform.localPosition, targetCard.GetComponent<_08_Card>().fightCard.transform.localRotation) as GameObject;
                healEffect.transform.SetParent(targetCard.transform, false);
                Destroy(healEffect, 1.3f);

                targetCard.GetComponent<_08_Card>().healText.text = "+2";
                targetCard.GetComponent<_08_Card>().healAnim.DORestart();

                if (targetCard.GetComponent<_08_Card>().health + 2 <= targetCard.GetComponent<_08_Card>().maxHealth)
                {
                    targetCard.GetComponent<_08_Card>().health += 2;
                }
                else
                {
                    targetCard.GetComponent<_08_Card>().health = targetCard.GetComponent<_08_Card>().maxHealth;
                }

                targetCard.GetComponent<_08_Card>().SetAttackAndHealthText();

                break;

            case 3:
                // Aim 3: +2 attack, e.g. 3 becomes 5. initialAttack is left alone, so
                // RestoreFightCardState takes it back to 3 on the target's next OnNewRound.
                targetCard.GetComponent<_08_Card>().attack += 2;
                targetCard.GetComponent<_08_Card>().SetAttackAndHealthText();
                targetCard.GetComponent<_08_Card>().attackText.color = Color.green;
                _16_GameSoundController.instance.PlaySound("battlecryBuff_Sound");
                break;
        }

        _19_GameInformation.instance.CloseGameInformation();
        Invoke("CloseAimCardCube", 2f);
    }

    public IEnumerator SetBattlecryFightCard()
    {
        // The effect depends on battlecryIndex; values without a case only run the final short
        // wait.
        switch (this.battlecryIndex)
        {
            case 1:
                if (this.tag == "FightCardHero1")
                {
                    for (int i = 0; i < _10_FightCardController.instance.fightCardHero2List.Count; i++)
                    {
                        GameObject card = _10_FightCardController.instance.fightCardHero2List[i];

                        if (!card.GetComponent<_08_Card>().isBoard)
                        {
                            // 1 damage, no arrow, effect slot 9, to each enemy non-board card.
                            StartCoroutine(card.GetComponent<_08_Card>().TakeDamage(this.gameObject, 1, false, 9));
                        }
                    }
                }
                else if (this.tag == "FightCardHero2")
                {
                    for (int i = 0; i < _10_FightCardController.instance.fightCardHero1List.Count; i++)
                    {
                        GameObject card = _10_FightCardController.instance.fightCardHero1List[i];

                        if (!card.GetComponent<_08_Card>().isBoard)
                        {
                            StartCoroutine(card.GetComponent<_08_Card>().TakeDamage(this.gameObject, 1, false, 9));
                        }
                    }
                }
                break;

            case 2:
                // Switching aroundCube on lets touching cards add themselves through
                // OnTriggerEnter2D; the 0.1 s wait gives physics a chance to report them before
                // the list is read.
                aroundCube.SetActive(true);

                yield return new WaitForSeconds(0.1f);

                for (int i = 0; i < aroundFightCards.Count; i++)
                {
                    GameObject card = aroundFightCards[i];
                    // Friendly cards in the list are skipped; enemies take 3.
                    if (aroundFightCards[i].tag != this.tag)
                    {
                        StartCoroutine(card.GetComponent<_08_Card>().TakeDamage(this.gameObject, 3, false, 9));
                    }
                }

                aroundCube.SetActive(false);
                // Cleared so the next use starts empty.
                aroundFightCards.Clear();
                break;

            case 3:
                // Two effects: one on this card after 0.6 s, one on the controller 0.3 s later.
                yield return new WaitForSeconds(0.6f);

                GameObject fogEffect = Instantiate(attackEffects[13], fightCard.transform.localPosition, fightCard.transform.localRotation) as GameObject;
                fogEffect.transform.SetParent(transform, false);
                Destroy(fogEffect, 1.5f);

                yield return new WaitForSeconds(0.3f);

                GameObject fogEnvironmentEffect = Instantiate(attackEffects[14], _04_GameController.instance.transform.localPosition, _04_GameController.instance.transform.localRotation) as GameObject;
                fogEnvironmentEffect.transform.SetParent(_04_GameController.instance.transform, false);
                Destroy(fogEnvironmentEffect, 1.5f);

                if (this.tag == "FightCardHero1")
                {
                    for (int i = 0; i < _10_FightCardController.instance.fightCardHero2List.Count; i++)
                    {
                        _08_Card card = _10_FightCardController.instance.fightCardHero2List[i].GetComponent<_08_Card>();

                        // Enemy non-board cards except cardIndex 0 gain 5 crystal, e.g. 3 becomes
                        // 8, until RestoreFightCardState resets them.
                        if (card.cardIndex != 0 && !card.isBoard)
                        {
                            card.crystal += 5;                           
                        }
                    }
                }
                else if(this.tag== "FightCardHero2")
                {
                    for (int i = 0; i < _10_FightCardController.instance.fightCardHero1List.Count; i++)
                    {
                        _08_Card card = _10_FightCardController.instance.fightCardHero1List[i].GetComponent<_08_Card>();
                        if (card.cardIndex != 0 && !card.isBoard)
                        {                         
                            card.crystal += 5;
                        }
                    }
                }
                break;
        }

        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// 隐匿卡牌状态改变;
    /// </summary>
    public void SetStealthFightCard(bool isOpen)
    {
        // Turning on only shows the effect and expects isStealth already set; turning off also
        // clears the flag, as happens when a stealth card attacks.
        if (isOpen)
        {
            stealthEffect.SetActive(true);
        }
        else
        {
            this.isStealth = false;
            stealthEffect.SetActive(false);
        }
    }

    public void SetDeathrattleFightCard()
    {
        // Deathrattle 1 passes this card's tag so the controller knows which side draws.
        switch (deathrattleIndex)
        {
            case 1:
                StartCoroutine(_04_GameController.instance.DeathrattleFightCardDrawCard(this.tag));
                break;
        }
    }

    public void CloseAimCardCube()
    {
        // Called by name through Invoke after the aim effect or reset.
        aimCardCube.SetActive(false);
    }

    /// <summary>
    /// 针对最初具有指定对象，但是该指定对象死亡，该探牌需恢复到初始状态的处理;
    /// </summary>
    public void DetectCloseAimCardCube()
    {
        // Acts only when no aiming is in progress: it clears the aim fields and moves the aim
        // cells away as SetAimFightCard does, then hides them after 2 s.
        if (!_04_GameController.instance.isAimming)
        {
            _04_GameController.instance.aimFightCard = null;
            _04_GameController.instance.isAimming = false;

            aimCardCube.transform.position = _05_CardGenerator.instance.fromCard.position;
            Invoke("CloseAimCardCube", 2f);
        }
    }

    public void DealCardInteractiveProblem()
    {
    }

    /// <summary>
    /// 刷新卡牌属性攻击力和生命值;
    /// </summary>
    public void SetAttackAndHealthText()
    {
        // Board pieces keep their text unchanged.
        if (!this.isBoard)
        {
            // Damaged cards show red health, e.g. 2 of 4.
            if (this.health < this.maxHealth)
            {
                healthText.color = Color.red;
            }
            else
            {
                // Green set by an upgrade is kept once health is full again; any other colour
                // resets to white.
                if (healthText.color != Color.green)
                    healthText.color = Color.white;
            }



            attackText.text = attack.ToString();
            healthText.text = health.ToString();
        }
    }

    public void BoardCloseShowAttackAndHealthText()
    {
        // Color.clear makes both numbers invisible without changing their values.
        attackText.color = Color.clear;
        healthText.color = Color.clear;
    }

    /// <summary>
    /// 查看场上卡牌攻击区域;
    /// </summary>
    public void ShowFightCardAttackArea()
    {
        // Shows this card's details and marks it as the card whose pattern is open.
        attackerImage.SetActive(true);
        _04_GameController.instance.showAttackAreaFightCard = this.gameObject;

        _09_ShowCard.instance.ShowFightCard(this.gameObject);

        // isShowAttackArea is what OnTriggerStay2D checks before lighting markers on cards in this
        // pattern; it stays unset during summon boarding or while an aim card is recorded.
        if (!this.isSummonBoarding && _04_GameController.instance.aimFightCard == null)
        {
            //当查看状态下，攻击判定禁用;
            _10_FightCardController.instance.CloseFightCardAttackImage(this.gameObject);
            isShowAttackArea = true;
        }
    }

    public void CloseFightCardAttackArea()
    {
        // Clears the view and every controller attack field, so it also serves as a full cancel of
        // a pending attack.
        _09_ShowCard.instance.CloseShowCard();

        _10_FightCardController.instance.CloseFightCardAttackImage();

        attackerImage.SetActive(false);
        _04_GameController.instance.showAttackAreaFightCard = null;
        _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
        _04_GameController.instance.attacker = null;//取消发动攻击的对象;

        _10_FightCardController.instance.SetAllBoardImageRaycastTarget(false);
    }

    /// <summary>
    /// 共49个方格的数组区域初始化;
    /// </summary>
    public void SetArea(params int[] cellIndices)
    {
        #region TEST
        // Marks each listed index in area; indices outside 0 to 48 are ignored, duplicates are
        // harmless, and cells already true stay true, so calls accumulate.
        for (int i = 0; i < 49; i++)
        {
            for (int j = 0; j < cellIndices.Length; j++)
            {
                if (i == cellIndices[j])
                {
                    area[i] = true;
                }
            }
        }     

        // Own cells are flagged blue for hero1's cards and red for hero2's, decided by the MyCard
        // tag at call time; any other tag flags none.
        for (int i = 0; i < 49; i++)
        {   
            if (area[i])
            {
                if (this.tag == "MyCardHero1")
                {
                    cardCubes[i].GetComponent<_14_CardCube>().isFightBlue = true;
                }
                else if (this.tag == "MyCardHero2")
                {
                    cardCubes[i].GetComponent<_14_CardCube>().isFightRed = true;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 共49个方格的攻击区域数组初始化;
    /// </summary>
    public void SetAttackArea(params int[] cellIndices)
    {
        #region TEST
        // Same accumulation rule as SetArea, for attackArea.
        for (int i = 0; i < 49; i++)
        {
            for (int j = 0; j < cellIndices.Length; j++)
            {
                if (i == cellIndices[j])
                {
                    attackArea[i] = true;
                }
            }
        }

        // Every true cell is flagged, including cells from earlier calls.
        for (int i = 0; i < 49; i++)
        {
            if (attackArea[i])
            {
                cardCubes[i].GetComponent<_14_CardCube>().isAttackArea = true;
            }
        }
        #endregion
    }

    public void SetAreaAndAttackCard(int cardIndex)
    {
        #region TEST
        // Picks the attack pattern by cardIndex. Only MyCardHero1 and MyCardHero2 are handled,
        // with identical tables; any other tag sets no cells. Read as a 7-wide grid numbered row
        // by row, cell 24 is the card's own centre, which OptimizationArea always keeps.
        if (this.tag == "MyCardHero1")
        {
            switch (cardIndex)
            {
                case 0:
                    // The eight cells around 24: 16, 17, 18 above, 23 and 25 beside, 30, 31, 32
                    // below.
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                // The board piece has no attack cells.
                case 1://基本操作的水晶;
                    break;

                case 2:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 3:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 4:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 5:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 6:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 7:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 8:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 9:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 10:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 11:
                    // Plus shape of radius 2: 10 and 17 above, 31 and 38 below, 22, 23, 25 and 26
                    // in the row.
                    SetAttackArea(10, 17, 22, 23, 25, 26, 31, 38);//A型领主攻击的范围8个;
                    break;

                case 12:
                    // The 5x5 square around 24 without its centre: 25 cells minus 1 gives 24.
                    SetAttackArea(8, 9, 10, 11, 12, 15, 16, 17, 18, 19, 22, 23, 25, 26, 29, 30, 31, 32, 33, 36, 37, 38, 39, 40);//炸弹兵攻击的范围24个;
                    break;

                case 13:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 14:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 15:
                    // The whole row (21 to 27) and column (3 to 45) through 24, without the
                    // centre.
                    SetAttackArea(3, 10, 17, 21, 22, 23, 25, 26, 27, 31, 38, 45);//指挥官攻击的范围12个;
                    break;

                case 16:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 17:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 18:
                    SetAttackArea(10, 17, 22, 23, 25, 26, 31, 38);//C型领主攻击的范围8个;
                    break;

                case 19:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 20:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 21:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 22:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 23:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;
            }
        }
        else if (this.tag == "MyCardHero2")
        {
            // Hero2 table, identical to hero1's.
            switch (cardIndex)
            {
                case 0:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 1://基本操作的水晶;
                    break;

                case 2:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 3:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 4:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 5:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 6:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 7:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 8:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 9:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 10:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 11:
                    SetAttackArea(10, 17, 22, 23, 25, 26, 31, 38);//A型领主攻击的范围8个;
                    break;

                case 12:
                    SetAttackArea(8, 9, 10, 11, 12, 15, 16, 17, 18, 19, 22, 23, 25, 26, 29, 30, 31, 32, 33, 36, 37, 38, 39, 40);//炸弹兵攻击的范围24个
                    break;

                case 13:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 14:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 15:
                    SetAttackArea(3, 10, 17, 21, 22, 23, 25, 26, 27, 31, 38, 45);//指挥官攻击的范围12个;
                    break;

                case 16:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 17:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 18:
                    SetAttackArea(10, 17, 22, 23, 25, 26, 31, 38);//C型领主攻击的范围8个;
                    break;

                case 19:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 20:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 21:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 22:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;

                case 23:
                    SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// 使用完卡牌贴划定范围，不折叠别的卡牌攻击范围时，闭合;
    /// </summary>
    public void CloseArea()
    {
        // Marks the card's own cells closed on the card and on each cube.
        isCloseArea = true;

        for (int i = 0; i < 49; i++)
        {
            if (area[i])
            {
                cardCubes[i].GetComponent<_14_CardCube>().isCloseArea = true;
            }
        }

        // Non-board cards also take their cells off the grid; board pieces keep them.
        if (!isBoard)
        {
            for (int i = 0; i < 49; i++)
            {
                if (area[i])
                {
                    cardCubes[i].GetComponent<_14_CardCube>().RemoveBoard();
                }
            }
        }
    }

    /// <summary>
    /// 清除无用方格，用于手牌和探牌卡的划定攻击范围卡牌位置推算方格运动造成攻击面积外围不必要开销;
    /// </summary>
    public void OptimizationArea()
    {
        // Switches off every cube except centre 24 that is neither own ground (blue or red) nor an
        // attack cell. Switched-off cubes stop reporting triggers, so cells added later must be
        // reactivated, as convert 2 does.
        for (int i = 0; i < 49; i++)
        {
            if (i != 24)
            {
                _14_CardCube currentCardCube = cardCubes[i].GetComponent<_14_CardCube>();

                if (!currentCardCube.isFightBlue && !currentCardCube.isFightRed && !currentCardCube.isAttackArea)
                {
                    currentCardCube.gameObject.SetActive(false);
                }
            }
        }

        isOptimization = true;
    }

    /// <summary>
    /// 用于卡牌死亡后关闭的对场上放置指定卡牌方格的指定效果;
    /// </summary>
    public void BoardDeadCloseArea()
    {
        // Releases the board piece's cells, clearing the flag of its own side and the tag.
        if (this.tag == "FightCardHero1")
        {
            for (int i = 0; i < board_CardCube_List.Count; i++)
            {
                board_CardCube_List[i].GetComponent<_14_CardCube>().isFightBlue = false;
                board_CardCube_List[i].GetComponent<_14_CardCube>().tag = "Untagged";
            }
        }
        else if (this.tag == "FightCardHero2")
        {
            for (int i = 0; i < board_CardCube_List.Count; i++)
            {
                board_CardCube_List[i].GetComponent<_14_CardCube>().isFightRed = false;
                board_CardCube_List[i].GetComponent<_14_CardCube>().tag = "Untagged";
            }
        }
    }

    public void CloseFightBack()
    {
        // Drops any pending counter-hit.
        isFightBack = false;
    }

    public void UpdateFightCardState()
    {
        // Only field-tagged cards change: a non-board card not ready to attack shows the sleep
        // marker; otherwise the image is at alpha 0.6 after attacking and fully opaque before.
        if (this.tag == "FightCardHero1" || this.tag == "FightCardHero2")
        {
            if (!isEnabledAttack && !this.isBoard)
            {
                sleepText.SetActive(true);
            }
            else
            {
                sleepText.SetActive(false);

                if (isAttack)
                {//已经攻击过的探牌半透明;
                    cardImage.color = new Color(1, 1, 1, 0.6f);
                }
                else
                {//还没有攻击过的探牌;
                    cardImage.color = new Color(1, 1, 1, 1f);
                }
            }
        }
    }

    public void CardCubeSummonBoard()
    {
        // Flags this card's own cells as summon-board cells again after an abandoned move.
        for (int i = 0; i < 49; i++)
        {
            if (area[i])
            {
                cardCubes[i].GetComponent<_14_CardCube>().isSummonBoard = true;
            }
        }
    }

    public void SetBoardImageRaycastTarget(bool isOpen)
    {
        // Sets the image's raycast target to isOpen.
        if (isOpen)
        {
            cardImage.raycastTarget = true;
        }
        else
        {
            cardImage.raycastTarget = false;
        }
    }

    public void SetMoveCard(bool isOpen)
    {
        // Opening centres the controller's move area and move card on this card's cell; closing
        // hides the area but only parks the move card at the generator's origin, leaving it
        // active.
        if (isOpen)
        {
            _10_FightCardController.instance.moveArea.SetActive(true);
            _10_FightCardController.instance.moveArea.transform.position = fightCard_FightCube.transform.position;

            _10_FightCardController.instance.moveCard.SetActive(true);
            _10_FightCardController.instance.moveCard.transform.position = fightCard_FightCube.transform.position;
        }
        else
        {
            _10_FightCardController.instance.moveArea.SetActive(false);

            _10_FightCardController.instance.moveCard.transform.position = _05_CardGenerator.instance.fromCard.position;
        }
    }

    public void SetDestroyFightCard(GameObject board)
    {
        // Applies the upgrade when a board piece dies during this card's attack; isHappenedDestroy
        // is set for any index and RestoreFightCardState reads it for upgrade 1.
        switch (this.destroyIndex)
        {
            case 1://升级，可摧毁手动探牌卡牌摧毁;
                // Upgrade 1 on card 20 (3 attack, 2 health): undamaged it becomes 4 attack with 3
                // of 3 health and green text; with 1 health left it becomes 2 of 3 and the health
                // stays red.
                attack += 1;
                health += 1;
                initialAttack = attack;
                maxHealth += 1;
                SetAttackAndHealthText();
                attackText.color = Color.green;

                if (health == maxHealth)
                {
                    healthText.color = Color.green;
                }
                break;

            case 2://升级，回复剩余生命值至最大值;
                // Upgrade 2: health back to maxHealth.
                health = maxHealth;
                SetAttackAndHealthText();
                break;

            case 3://升级，召唤被摧毁的卡牌召唤到场上;
                // Upgrade 3 uses the dead board piece's cell as the token's spot.
                GameObject fightCube = board.GetComponent<_08_Card>().fightCard_FightCube;
                StartCoroutine(DestroyFightCard_SummonCard(fightCube));
                break;
        }

        this.isHappenedDestroy = true;
    }

    public IEnumerator DestroyFightCard_SummonCard(GameObject fightCube)
    {
        // Waits 1.2 s before spawning the token.
        yield return new WaitForSeconds(1.2f);

        GameObject card = Instantiate(_05_CardGenerator.instance.cardPrefab, this.transform.localPosition, this.transform.localRotation) as GameObject;
        card.transform.SetParent(_10_FightCardController.instance.transform, false);

        // cardName and the FightCard tag are set before the new card's Start runs: Start's
        // SetInitialValue reads this name, and since the tag is then FightCardHero1 or
        // FightCardHero2, its SetAreaAndAttackCard sets no cells, which is why the cells and
        // pruning are applied below by hand.
        card.GetComponent<_08_Card>().cardName = "A023-00-00-02-02";
        _08_Card tokenCard = card.GetComponent<_08_Card>();
        // Starts in the small piece look with sprite 23 and its stat overlay visible.
        tokenCard.GetComponent<Image>().sprite = tokenCard.chessCardSprites[23];
        tokenCard.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(35f, 35f);
        tokenCard.GetComponent<Image>().GetComponent<BoxCollider2D>().size = new Vector2(1, 1);

        tokenCard.transform.Find("FightCard").gameObject.SetActive(true);

        // Marked as placed at once, so the summon flow is skipped.
        card.GetComponent<_08_Card>().isSummon = true;
        card.GetComponent<_08_Card>().isSummonBoarding = false;

        card.transform.position = fightCube.transform.position;

        // Joins this card's side and its field list.
        if (this.tag == "FightCardHero1")
        {
            card.tag = "FightCardHero1";
            _10_FightCardController.instance.AddFightCardHero1(card);
        }
        else if (this.tag == "FightCardHero2")
        {
            card.tag = "FightCardHero2";
            _10_FightCardController.instance.AddFightCardHero2(card);
        }

        // The same eight neighbour cells as most cards.
        card.GetComponent<_08_Card>().SetAttackArea(16, 17, 18, 23, 25, 30, 31, 32);
        card.GetComponent<_08_Card>().OptimizationArea();
        card.GetComponent<_08_Card>().fightCard_FightCube = fightCube;
        // Links cell and token both ways.
        fightCube.GetComponent<_11_FightCube>().fightCube_Card = card;

        _16_GameSoundController.instance.PlaySound("summonBoard_Sound");
    }

    /// <summary>
    /// Fixed-damage hit used by abilities, with an optional arrow. Unlike the attack version it
    /// leaves showAttackAreaFightCard alone, has no board branch, and clears the controller's
    /// attacker fields when it ends, which also ends any selection pending at that moment.
    /// </summary>
    public IEnumerator TakeDamage(GameObject attacker, int damage, bool isArrowEffect, int enemyAttackEffectIndex)
    {//发动攻击特殊卡牌;
        if (isArrowEffect)
        {
            Transform attackerTransform = attacker.GetComponent<_08_Card>().fightCard.transform;
            GameObject arrow = Instantiate(attackArrow, attackerTransform.localPosition, attackerTransform.localRotation) as GameObject;
            arrow.transform.SetParent(attacker.transform, false);
            arrow.GetComponent<_17_AttackArrow>().AttackArrowMove(this.gameObject);

            yield return new WaitForSeconds(0.3f);
        }

        GameObject attackEffect = Instantiate(attackEffects[enemyAttackEffectIndex], fightCard.transform.localPosition, fightCard.transform.localRotation) as GameObject;
        attackEffect.transform.SetParent(transform, false);
        Destroy(attackEffect, 1.3f);

        yield return new WaitForSeconds(0.7f);

        hurtText.text = "-" + damage.ToString();
        hurtAnim.DORestart();

        // Health can go below zero here too; TakeDamageEnd handles death.
        health -= damage;
        SetAttackAndHealthText();

        // Same counter rule as the attack version; the counter uses the two-argument TakeDamage,
        // so it hits for this card's attack.
        if (this.isFightBack)//处理自己出战后，走出敌方攻击区，面板卡牌的反打问题!
        {
            this.isFightBack = false;

            if (_04_GameController.instance.attacker != null && !this.isBoard)
            {//发动攻击方横版卡牌攻击回去;
                yield return new WaitForSeconds(1.5f);

                StartCoroutine(attacker.GetComponent<_08_Card>().TakeDamage(this.gameObject, attackEffectIndex));

                _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
                _04_GameController.instance.attacker = null;//取消发动攻击的对象;
            }
        }
        else
        {
            _04_GameController.instance.isAttacker = false;//重新开放发动攻击的标识;
            _04_GameController.instance.attacker = null;//取消发动攻击的对象;
        }
    }

    public void PlaySummonCardAnimation()
    {
        // Short summon effect from slot 12, removed after 0.5 s.
        GameObject summonEffect = Instantiate(attackEffects[12], fightCard.transform.localPosition, fightCard.transform.localRotation) as GameObject;
        summonEffect.transform.SetParent(transform, false);
        Destroy(summonEffect, 0.5f);
    }

    /// <summary>
    /// 作用效果圣法牌在这里实现;
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrop(PointerEventData eventData)
    {
        // Only a hero1 spell card (MySpellCardHero1) not yet cast, dropped on a hero2 field card,
        // is handled; the spell then acts on this card.
        GameObject dropCard = eventData.pointerDrag;

        //敌方探牌上拖动释放圣法牌(type == "被攻击方");
        if (this.tag == "FightCardHero2" && dropCard.tag == "MySpellCardHero1" && !dropCard.GetComponent<_26_SpellCard>().isCast)
        {
            dropCard.GetComponent<_26_SpellCard>().CastSpellCard(this.gameObject);
        }
    }

    public void RestoreFightCardState()
    {
        #region TEST
        // Temporary attack gains are removed; e.g. aim buff 3 took attack from 3 to 5 with
        // initialAttack still 3, so attack returns to 3.
        if (attack > initialAttack)
        {
            // For upgrade 1 cards the colour follows isHappenedDestroy: green after an upgrade,
            // white otherwise.
            if (this.isDestroy && this.destroyIndex == 1)
            {
                if (this.isHappenedDestroy)
                {
                    attackText.color = Color.green;
                }
                else
                {
                    attackText.color = Color.white;
                }
            }

            attack = initialAttack;
            SetAttackAndHealthText();

            // Convert cards show green while converted; other cards without destroy upgrade 1
            // reset to white.
            if (this.isConvert)
            {
                if (this.isConvertEnd)
                {
                    attackText.color = Color.green;
                }
                else
                {
                    attackText.color = Color.white;
                }
            }
            else
            {
                if (this.destroyIndex != 1)
                {
                    attackText.color = Color.white;
                }      
            }          
        }

        // Crystal raised by battlecry 3 returns to initialCrystal only in a round whose current
        // hero is the opponent of this card's side.
        if (crystal != initialCrystal)
        {
            if (this.tag == "FightCardHero1" && _04_GameController.instance.currentHeroName == "hero2")
            {
                crystal = initialCrystal;
            }

            if (this.tag == "FightCardHero2" && _04_GameController.instance.currentHeroName == "hero1")
            {
                crystal = initialCrystal;
            }
        }
        #endregion
    }

    public void OnNewRound(string currentHeroName)
    {
        // For each placed non-board card of either side, movement and attack are allowed again and
        // temporary gains removed; both tag branches do the same.
        if (this.tag == "FightCardHero1" && !this.isBoard)
        {
            isEnabledMove = true;
            isEnabledAttack = true;

            RestoreFightCardState();
        }

        if (this.tag == "FightCardHero2" && !this.isBoard)
        {
            isEnabledMove = true;
            isEnabledAttack = true;

            RestoreFightCardState();
        }
    }
}
