/*
 * Builds the play scene in code: a card template under an inactive holder, a 9×7 board, two hands,
 * the deck generator, the information objects, the opening-hand box, the settings window, one
 * spell card, two heroes and two crystal items. BuildPlayScene orders its calls so that each step
 * finds what it needs. The card template exists before the generator and the heroes take it, the
 * game controller's music source exists before the sound controller is handed it, and the board's
 * cells exist before heroes and crystal items are placed on them. Board cells are numbered row by
 * row from the bottom-left, nine to a row, and the constants name cells in that numbering. Scripts
 * are linked through their public fields, through tags, and through child names that
 * BuildInformation looks up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Builds the scene 03-PlaySceneNew the way its scene file did: the board, the hands, the heroes, the
/// card prefab and every other object the scripts find or reference, with their inspector fields set and
/// their buttons and animation events wired. Art and sound are blank placeholders carrying their names.
/// </summary>
public class _31_PlaySceneBuilder
{
    #region Public Field

    /// <summary>Card names by card index, exactly as _08_Card.SetInitialValue reads them.</summary>
    public static readonly string[] cardNames =
    {
        "A000-00-00-02-25", "A001-00-00-00-01", "A002-02-02-03-02", "A003-07-00-03-04", "A004-02-01-02-03",
        "A005-03-02-04-03", "A006-03-01-03-02", "A007-03-01-03-04", "A008-03-00-04-01", "A009-04-01-04-05",
        "A010-04-00-03-05", "A011-04-00-03-03", "A012-04-00-03-02", "A013-04-00-04-04", "A014-05-00-04-07",
        "A015-05-00-04-03", "A016-06-00-05-06", "A017-02-01-02-03", "A018-04-00-03-04", "A019-05-00-02-07",
        "A020-02-01-03-02", "A021-04-00-04-06", "A022-05-00-04-05", "A023-00-00-02-02"
    };

    /// <summary>
    /// Cell 27 is row 3, column 0: x = -160 + 40·0 = -160 and y = -120 + 40·3 = 0, the middle of
    /// the board's left edge.
    /// </summary>
    public const int hero1FightCube = 27;
    /// <summary>
    /// Cell 35 is row 3, column 8: x = -160 + 40·8 = 160 and y = 0, the middle of the right edge.
    /// </summary>
    public const int hero2FightCube = 35;
    /// <summary>
    /// Cell 22 is row 2, column 4, at (0, -40). Cell 40 is row 4, column 4, at (0, 40).
    /// </summary>
    public static readonly int[] crystalItemFightCubes = { 22, 40 };

    #endregion

    #region Scene

    public static void BuildPlayScene()
    {
        // One placeholder sprite per card name, indexed like cardNames. The prefab gets the whole
        // array, the generator reuses entries 1 to 23, and both heroes use entry 0.
        Sprite[] chessCardSprites = new Sprite[cardNames.Length];
        for (int i = 0; i < cardNames.Length; i++)
        {
            chessCardSprites[i] = new Sprite(cardNames[i]);
        }

        // Prefabs are kept under an inactive holder, so they are never updated themselves.
        GameObject prefabs = _30_SceneBuilder.Create("Prefabs", null, 0, 0);
        prefabs.SetActive(false);
        // Fifteen effect templates, AttackEffect0 to AttackEffect14. The card prefab and the spell
        // card receive this same array.
        GameObject[] attackEffects = new GameObject[15];
        for (int i = 0; i < attackEffects.Length; i++)
        {
            attackEffects[i] = _30_SceneBuilder.Create("AttackEffect" + i, prefabs.transform, 0, 0);
            _30_SceneBuilder.AddImage(attackEffects[i], "AttackEffect" + i, 40, 40).raycastTarget = false;
        }
        GameObject attackArrow = _30_SceneBuilder.Create("AttackArrow", prefabs.transform, 0, 0);
        _30_SceneBuilder.AddImage(attackArrow, "AttackArrow", 10, 30).raycastTarget = false;
        attackArrow.AddComponent<_17_AttackArrow>();
        // Built before the card generator and the heroes, since both take this template.
        GameObject cardPrefab = BuildCardPrefab(prefabs.transform, chessCardSprites, attackArrow, attackEffects);

        // Built first among the scene objects because BuildInformation passes its music source on
        // to the sound controller.
        _04_GameController gameController = BuildGameController();
        // The returned controller's fightCubes is what the heroes and crystal items are placed on
        // below.
        _15_FightCubeController fightCubeController = BuildBoard();
        _10_FightCardController fightCardController = BuildFightCardController();
        BuildHand<_06_MyCard>("MyCard", -560, 45);
        BuildHand<_07_EnemyCard>("EnemyCard", 560, -45);
        BuildCardGenerator(cardPrefab, chessCardSprites);
        BuildInformation(chessCardSprites, gameController.playSceneAudio);
        BuildStartingHands();
        BuildSettingWindow();
        BuildSpellCard(attackEffects);

        // Both heroes use card 0's name and sprite; only their cell and tag differ.
        BuildHero(cardPrefab, fightCubeController.fightCubes[hero1FightCube], fightCardController, "FightCardHero1", chessCardSprites[0]);
        BuildHero(cardPrefab, fightCubeController.fightCubes[hero2FightCube], fightCardController, "FightCardHero2", chessCardSprites[0]);

        GameObject crystalItems = _30_SceneBuilder.Create("CrystalItems", null, 0, 0);
        for (int i = 0; i < crystalItemFightCubes.Length; i++)
        {
            GameObject fightCube = fightCubeController.fightCubes[crystalItemFightCubes[i]];
            // The holder sits at the origin, so the cell's world position becomes the item's local
            // position: cell 22 gives (0, -40).
            GameObject item = _30_SceneBuilder.Create("CrystalItem", crystalItems.transform, fightCube.transform.position.x, fightCube.transform.position.y);
            _30_SceneBuilder.AddImage(item, "CrystalItem", 20, 20).raycastTarget = false;
            item.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
            // Each item keeps the cell it stands on.
            item.AddComponent<_21_CrystalItem>().crystalItem_FightCube = fightCube;
        }
    }

    #endregion

    #region Card Prefab

    /// <summary>
    /// The card: its FightCard child holds the texts and the 7×7 cardCubes (index = row·7 + column, 24
    /// the centre); cubes, taunt cubes and blast cubes sit two levels under the card.
    /// </summary>
    public static GameObject BuildCardPrefab(Transform parent, Sprite[] chessCardSprites, GameObject attackArrow, GameObject[] attackEffects)
    {
        // The card root's image has no sprite here. Its 35×35 collider is the card's own hit area.
        GameObject card = _30_SceneBuilder.Create("Card", parent, 0, 0);
        _30_SceneBuilder.AddImage(card, null, 35, 35);
        card.AddComponent<BoxCollider2D>().size = new Vector2(35, 35);
        _08_Card script = card.AddComponent<_08_Card>();
        script.chessCardSprites = chessCardSprites;
        script.attackArrow = attackArrow;
        script.attackEffects = attackEffects;

        GameObject fightCard = _30_SceneBuilder.Create("FightCard", card.transform, 0, 0);
        // FightCard starts inactive, which hides the texts and all 49 card cubes under it.
        // BuildHero turns it on for the heroes.
        fightCard.SetActive(false);
        _30_SceneBuilder.AddText(_30_SceneBuilder.Create("AttackText", fightCard.transform, -12, -12), "0").raycastTarget = false;
        _30_SceneBuilder.AddText(_30_SceneBuilder.Create("HealthText", fightCard.transform, 12, -12), "0").raycastTarget = false;

        // These are the eight neighbours of the centre cube 24: 16 to 18 above it, 23 and 25
        // beside it, and 30 to 32 below it.
        List<int> melee = new List<int> { 16, 17, 18, 23, 25, 30, 31, 32 };
        script.cardCubes = new GameObject[49];
        for (int i = 0; i < 49; i++)
        {
            // Cube i lands at x = (i%7 − 3)·40, y = (3 − i/7)·40, a grid 40 apart from −120 to
            // 120. Cube 0 is the top-left at (−120, 120) and cube 31 is at (0, −40). Every
            // collider starts disabled.
            GameObject cube = AddCube("CardCube", fightCard.transform, (i % 7 - 3) * 40, (3 - i / 7) * 40, false);
            cube.AddComponent<_14_CardCube>().isAttackAreaMelee = melee.Contains(i);
            script.cardCubes[i] = cube;
        }

        // The 100×100 box reaches 50 out from the centre. That just covers the 20×20 colliders of
        // the eight cubes 40 away, since 40 + 10 = 50.
        script.aroundCube = _30_SceneBuilder.Create("AroundCube", fightCard.transform, 0, 0);
        script.aroundCube.tag = "AroundCube";
        script.aroundCube.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
        script.aroundCube.SetActive(false);

        script.tauntCardCube = _30_SceneBuilder.Create("TauntCardCube", card.transform, 0, 0);
        script.tauntCardCube.SetActive(false);
        script.tauntCardCubes = new GameObject[8];
        // Walks a 3×3 grid and skips the centre (i = 4), so k only runs 0 to 7 and fills the eight
        // slots. These cubes have enabled colliders, 40 apart around the card.
        for (int i = 0, k = 0; i < 9; i++)
        {
            if (i != 4)
            {
                script.tauntCardCubes[k++] = AddCube("TauntCube", script.tauntCardCube.transform, (i % 3 - 1) * 40, (1 - i / 3) * 40, true);
            }
        }

        // One large cube that covers the whole board from any cell.
        script.aimCardCube = _30_SceneBuilder.Create("AimCardCube", card.transform, 0, 0);
        GameObject aimCube = _30_SceneBuilder.Create("AimCube", script.aimCardCube.transform, 0, 0);
        // Board cell centres span 320 across and 240 up. A 720×560 box reaches 360 and 280 from
        // its own cell, so from a corner cell it still covers the opposite corner.
        aimCube.AddComponent<BoxCollider2D>().size = new Vector2(720, 560);
        script.aimCardCubes = new GameObject[] { aimCube };

        script.blastCardCube = _30_SceneBuilder.Create("BlastCardCube", card.transform, 0, 0);
        script.blastCardCube.SetActive(false);
        script.blastCardCubes = new GameObject[4];
        // Four cubes 120 out along each axis, three card-grid steps away, with colliders disabled.
        float[,] blast = { { 120, 0 }, { -120, 0 }, { 0, 120 }, { 0, -120 } };
        for (int i = 0; i < 4; i++)
        {
            script.blastCardCubes[i] = AddCube("BlastCube", script.blastCardCube.transform, blast[i, 0], blast[i, 1], false);
            script.blastCardCubes[i].AddComponent<_14_CardCube>();
        }

        script.summonerImage = AddMarker("SummonerImage", card.transform);
        script.attackerImage = AddMarker("AttackerImage", card.transform);
        // AddMarker turns pointer hits off. The attacker image alone turns them back on, for its
        // _29_AttackerImage.
        script.attackerImage.GetComponent<Image>().raycastTarget = true;
        script.attackerImage.AddComponent<_29_AttackerImage>();
        script.attackImageHero1 = AddMarker("AttackImageHero1", card.transform);
        script.attackImageHero2 = AddMarker("AttackImageHero2", card.transform);
        script.aimTargetCardImage = AddMarker("AimTargetCardImage", card.transform);
        script.tauntTrappedImage = AddMarker("TauntTrappedImage", card.transform);
        script.tauntEffect = AddMarker("TauntEffect", card.transform);
        script.convertEffect = AddMarker("ConvertEffect", card.transform);
        script.stealthEffect = AddMarker("StealthEffect", card.transform);
        script.chargeImage = AddMarker("ChargeImage", card.transform);
        script.summonBoardEffect = AddMarker("SummonBoardEffect", card.transform);

        // Starts inactive, 12 above the card's centre.
        script.sleepText = _30_SceneBuilder.Create("SleepText", card.transform, 0, 12);
        _30_SceneBuilder.AddText(script.sleepText, "Zzz").raycastTarget = false;
        script.sleepText.SetActive(false);

        // Each pop-up text owns its tween. The card keeps both the text and its DOTweenAnimation,
        // and the tween's end calls TakeDamageEnd or HealEnd on this card.
        script.hurtText = AddTweenText("HurtText", card.transform, Color.red, script, "TakeDamageEnd");
        script.hurtAnim = script.hurtText.GetComponent<DOTweenAnimation>();
        script.healText = AddTweenText("HealText", card.transform, Color.green, script, "HealEnd");
        script.healAnim = script.healText.GetComponent<DOTweenAnimation>();

        script.aimArrowLine = AddMarker("AimArrowLine", card.transform);
        // The Arrow child is set active so it shows whenever its inactive parent line is turned
        // on.
        AddMarker("Arrow", script.aimArrowLine.transform).SetActive(true);
        script.aimArrowLine.AddComponent<_20_ArrowLine>();

        return card;
    }

    /// <summary>
    /// The 20×20 box is half the 40 spacing used by the board and the card grids. A cube placed on
    /// a cell therefore overlaps only that cell's 20×20 box and none of its neighbours'.
    /// </summary>
    static GameObject AddCube(string name, Transform parent, float x, float y, bool isEnabled)
    {
        GameObject cube = _30_SceneBuilder.Create(name, parent, x, y);
        BoxCollider2D box = cube.AddComponent<BoxCollider2D>();
        box.size = new Vector2(20, 20);
        box.enabled = isEnabled;
        return cube;
    }

    /// <summary>An inactive picture named for what it marks; it takes no pointer.</summary>
    static GameObject AddMarker(string name, Transform parent)
    {
        GameObject marker = _30_SceneBuilder.Create(name, parent, 0, 0);
        _30_SceneBuilder.AddImage(marker, name, 40, 40).raycastTarget = false;
        marker.SetActive(false);
        return marker;
    }

    /// <summary>A number that pops up by its DOTweenAnimation and tells the card when it has played.</summary>
    static Text AddTweenText(string name, Transform parent, Color color, _08_Card card, string onComplete)
    {
        GameObject go = _30_SceneBuilder.Create(name, parent, 0, 24);
        // Starts empty at scale zero, 24 above the card, so nothing shows until its tween plays.
        // The tween lasts one second before onComplete fires.
        go.transform.localScale = Vector3.zero;
        Text text = _30_SceneBuilder.AddText(go, "");
        text.color = color;
        text.raycastTarget = false;
        DOTweenAnimation anim = go.AddComponent<DOTweenAnimation>();
        anim.duration = 1f;
        anim.onComplete.AddPersistentListener(card, onComplete);
        return text;
    }

    #endregion

    #region Objects

    static _04_GameController BuildGameController()
    {
        GameObject go = _30_SceneBuilder.Create("GameController", null, 0, 0);
        _04_GameController gameController = go.AddComponent<_04_GameController>();

        GameObject music = _30_SceneBuilder.Create("Music", null, 0, 0);
        // The looping music source lives on its own root object. BuildInformation hands this same
        // source to the sound controller.
        gameController.playSceneAudio = music.AddComponent<AudioSource>();
        gameController.playSceneAudio.loop = true;

        // The scene's opening mask starts at full scale, and only its Animator is kept.
        gameController.blackMask_Anim = _30_SceneBuilder.AddMask(_30_SceneBuilder.Create("BlackMask", null, 0, 0), true).GetComponent<Animator>();
        // Both panels are children of the controller and carry the same _18_Victory script.
        gameController.victory = BuildEndPanel("Victory", go.transform);
        gameController.defeat = BuildEndPanel("Defeat", go.transform);
        return gameController;
    }

    /// <summary>The panel's own clip plays on activation and ends by calling ShowEndBlackMask.</summary>
    static GameObject BuildEndPanel(string name, Transform parent)
    {
        GameObject panel = _30_SceneBuilder.Create(name, parent, 0, 0);
        _30_SceneBuilder.AddImage(panel, name, 600, 300).raycastTarget = false;
        Animator anim = panel.AddComponent<Animator>();
        // The clip takes the panel's name, "Victory" or "Defeat", and is the default state. Its
        // event is placed 1.5 s in.
        anim.defaultState = name;
        _30_SceneBuilder.AddEvent(anim.AddState(name), 1.5f, "ShowEndBlackMask");
        _18_Victory victory = panel.AddComponent<_18_Victory>();
        victory.endBlackMaskAnim = _30_SceneBuilder.AddMask(_30_SceneBuilder.Create("EndBlackMask", panel.transform, 0, 0), false).GetComponent<Animator>();
        victory.continueButton = _30_SceneBuilder.AddButton(_30_SceneBuilder.Create("ContinueButton", panel.transform, 0, -100), "繼續", victory, "OnClickContinueButton");
        // The continue button starts disabled and the panel inactive, so neither end panel shows
        // or takes a click at the start.
        victory.continueButton.enabled = false;
        panel.SetActive(false);
        return panel;
    }

    /// <summary>63 cells in 7 runs of 9: cell i at x = -160 + 40·(i%9), y = -120 + 40·(i/9).</summary>
    static _15_FightCubeController BuildBoard()
    {
        GameObject board = _30_SceneBuilder.Create("Board", null, 0, 0);
        _15_FightCubeController fightCubeController = board.AddComponent<_15_FightCubeController>();
        fightCubeController.fightCubes = new GameObject[63];
        for (int i = 0; i < 63; i++)
        {
            // Cell 0 is at (−160, −120), cell 8 at (160, −120) and cell 62 at (160, 120); rows run
            // bottom to top. The 38×38 image nearly fills the 40 spacing, while the collider stays
            // 20×20 like the card cubes.
            GameObject cube = _30_SceneBuilder.Create("FightCube", board.transform, -160 + 40 * (i % 9), -120 + 40 * (i / 9));
            cube.tag = "FightCube";
            _30_SceneBuilder.AddImage(cube, "FightCube", 38, 38);
            cube.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
            _11_FightCube script = cube.AddComponent<_11_FightCube>();
            // Each cell gets its own copy of the five highlight colours.
            script.colorGreen = new Color(0.4f, 1f, 0.4f, 1f);
            script.colorGray = new Color(0.5f, 0.5f, 0.5f, 1f);
            script.colorYellow = new Color(1f, 0.92f, 0.016f, 1f);
            script.colorBlue = new Color(0.3f, 0.5f, 1f, 1f);
            script.colorRed = new Color(1f, 0.3f, 0.3f, 1f);
            // Three inactive markers per cell, named for what they mark.
            AddMarker("AttackImageHero1", cube.transform);
            AddMarker("AttackImageHero2", cube.transform);
            AddMarker("TouchImage", cube.transform);
            fightCubeController.fightCubes[i] = cube;
        }
        return fightCubeController;
    }

    static _10_FightCardController BuildFightCardController()
    {
        GameObject go = _30_SceneBuilder.Create("FightCard", null, 0, 0);
        // Tagged like both hands; the heroes become children of this object. Its BoardController
        // child carries only a tag.
        go.tag = "FightCard";
        _30_SceneBuilder.Create("BoardController", go.transform, 0, 0).tag = "BoardController";
        _10_FightCardController fightCardController = go.AddComponent<_10_FightCardController>();
        fightCardController.moveCard = AddMarker("MoveCard", go.transform);
        fightCardController.moveArea = _30_SceneBuilder.Create("MoveArea", go.transform, 0, 0);
        // The same 3×3 ring as the taunt cubes: eight cubes tagged MoveCube with enabled
        // colliders, under an area that starts inactive.
        for (int i = 0; i < 9; i++)
        {
            if (i != 4)
            {
                AddCube("MoveCube", fightCardController.moveArea.transform, (i % 3 - 1) * 40, (1 - i / 3) * 40, true).tag = "MoveCube";
            }
        }
        fightCardController.moveArea.SetActive(false);
        return fightCardController;
    }

    /// <summary>
    /// A hand: cards stack down from FromCard by the step to ToCard, with 6 cost slots beside them; it
    /// stands far enough out that no cube of a card in hand reaches the board.
    /// </summary>
    static void BuildHand<T>(string name, float x, float slotX) where T : MonoBehaviour
    {
        // Tagged FightCard, like the fight-card root.
        GameObject hand = _30_SceneBuilder.Create(name, null, x, 0);
        hand.tag = "FightCard";
        T script = hand.AddComponent<T>();
        // FromCard at y = 100 and ToCard at y = 60 give a step of −40, the same as the cost slots.
        Transform fromCard = _30_SceneBuilder.Create("FromCard", hand.transform, 0, 100).transform;
        Transform toCard = _30_SceneBuilder.Create("ToCard", hand.transform, 0, 60).transform;
        Image[] images = new Image[6];
        Text[] texts = new Text[6];
        for (int i = 0; i < 6; i++)
        {
            // Slots sit at y = 100, 60, 20, −20, −60 and −100. slotX puts them 45 to the right of
            // MyCard at −560 and 45 to the left of EnemyCard at 560.
            GameObject slot = _30_SceneBuilder.Create("CrystalSlot", hand.transform, slotX, 100 - 40 * i);
            images[i] = _30_SceneBuilder.AddImage(slot, "CrystalSlot", 20, 20);
            texts[i] = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Text", slot.transform, 0, 0), "");
        }
        Color colorOn = new Color(0.3f, 0.6f, 1f, 1f);
        Color colorOff = new Color(0.3f, 0.3f, 0.3f, 1f);
        // The two hand scripts get identical values but are distinct types, so each is set through
        // its own cast.
        if (script is _06_MyCard)
        {
            _06_MyCard myCard = script as _06_MyCard;
            myCard.fromCard = fromCard;
            myCard.toCard = toCard;
            myCard.cardCrystalImages = images;
            myCard.cardCrystalTexts = texts;
            myCard.colorOn = colorOn;
            myCard.colorOff = colorOff;
        }
        else
        {
            _07_EnemyCard enemyCard = script as _07_EnemyCard;
            enemyCard.fromCard = fromCard;
            enemyCard.toCard = toCard;
            enemyCard.cardCrystalImages = images;
            enemyCard.cardCrystalTexts = texts;
            enemyCard.colorOn = colorOn;
            enemyCard.colorOff = colorOff;
        }
    }

    /// <summary>Each deck holds 40 names from A002–A022: every card twice but one A009 and one A011.</summary>
    static void BuildCardGenerator(GameObject cardPrefab, Sprite[] chessCardSprites)
    {
        GameObject go = _30_SceneBuilder.Create("CardGenerator", null, 0, 0);
        _05_CardGenerator generator = go.AddComponent<_05_CardGenerator>();
        generator.cardPrefab = cardPrefab;
        // The generator's two markers are 40 apart, the same step as the hands'.
        generator.fromCard = _30_SceneBuilder.Create("FromCard", go.transform, 0, -1000).transform;
        generator.toCard = _30_SceneBuilder.Create("ToCard", go.transform, 0, -1040).transform;

        List<string> deck = new List<string>();
        // For i = 2 to 22 there are 21 names, each added twice except 9 and 11, which are added
        // once: 2·21 − 2 = 40. ToArray gives each hero a separate array.
        for (int i = 2; i <= 22; i++)
        {
            deck.Add(cardNames[i]);
            if (i != 9 && i != 11)
            {
                deck.Add(cardNames[i]);
            }
        }
        generator.hero1CardNames = deck.ToArray();
        generator.hero2CardNames = deck.ToArray();

        // Index n-1 holds the sprite of card n.
        generator.cardSprites = new Sprite[cardNames.Length - 1];
        generator.chessCardSprites = new Sprite[cardNames.Length - 1];
        // Card 0 is skipped, so for i = 1 to 23 both arrays hold 23 entries. cardSprites gets new
        // placeholders, while chessCardSprites reuses the shared sprites.
        for (int i = 1; i < cardNames.Length; i++)
        {
            generator.cardSprites[i - 1] = new Sprite(cardNames[i]);
            generator.chessCardSprites[i - 1] = chessCardSprites[i];
        }
        generator.cardBackSprite = new Sprite("CardBack");
    }

    /// <summary>The preview, crystals, end-turn button, banner, sounds, messages, note and deck counters.</summary>
    static void BuildInformation(Sprite[] chessCardSprites, AudioSource playSceneAudio)
    {
        GameObject showCard = _30_SceneBuilder.Create("ShowCard", null, 0, 0);
        _30_SceneBuilder.AddImage(showCard, null, 120, 160).raycastTarget = false;
        _09_ShowCard preview = showCard.AddComponent<_09_ShowCard>();
        // One more slot than there are cards: indices 0 to 23 follow cardNames, and index 24 is
        // the hidden-card picture.
        preview.cardSprites = new Sprite[chessCardSprites.Length + 1];
        for (int i = 0; i < chessCardSprites.Length; i++)
        {
            preview.cardSprites[i] = new Sprite(cardNames[i]);
        }
        preview.cardSprites[chessCardSprites.Length] = new Sprite("A000-Hidden");

        // Both crystal counters start at "2/2".
        _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Hero1Crystal", null, -560, -160), "2/2").gameObject.AddComponent<_01_Hero1Crystal>();
        _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Hero2Crystal", null, 560, -160), "2/2").gameObject.AddComponent<_02_Hero2Crystal>();

        GameObject endTurnButton = _30_SceneBuilder.Create("EndTurnButton", null, 0, -200);
        _03_EndTurnButton endTurn = endTurnButton.AddComponent<_03_EndTurnButton>();
        _30_SceneBuilder.AddButton(endTurnButton, "結束回合", endTurn, "OnClickEndTurnButton");

        GameObject turnShow = _30_SceneBuilder.Create("TurnShow", null, 0, 0);
        _30_SceneBuilder.AddImage(turnShow, null, 300, 80).raycastTarget = false;
        Animator turnAnim = _30_SceneBuilder.AddAnimator(turnShow, true);
        // states[0] is Show, the first state AddAnimator adds, so the banner's Show clip calls
        // CloseTurnShow 1.5 s in.
        _30_SceneBuilder.AddEvent(turnAnim.states[0], 1.5f, "CloseTurnShow");
        _12_TurnShow banner = turnShow.AddComponent<_12_TurnShow>();
        banner.yourTurnSprite = new Sprite("YourTurn");
        banner.enemyTurnSprite = new Sprite("EnemyTurn");

        GameObject gameSound = _30_SceneBuilder.Create("GameSound", null, 0, 0);
        gameSound.AddComponent<AudioSource>();
        _16_GameSoundController sound = gameSound.AddComponent<_16_GameSoundController>();
        sound.playSceneAudio = playSceneAudio;
        // Every public AudioClip field of the sound controller gets a placeholder named after the
        // field, so adding such a field needs no change here. GetFields also returns public static
        // fields, and SetValue ignores the instance for those.
        foreach (System.Reflection.FieldInfo field in typeof(_16_GameSoundController).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(sound, _30_SceneBuilder.Clip(field.Name));
            }
        }

        GameObject information = _30_SceneBuilder.Create("GameInformation", null, 0, 0);
        _19_GameInformation gameInformation = information.AddComponent<_19_GameInformation>();
        gameInformation.blackMask = _30_SceneBuilder.AddImage(_30_SceneBuilder.Create("BlackMask", information.transform, 0, 0), "BlackMask", 1280, 720);
        // A clear colour and no pointer: the mask is present but invisible and lets clicks
        // through.
        gameInformation.blackMask.color = Color.clear;
        gameInformation.blackMask.raycastTarget = false;
        gameInformation.gameInformationText = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Text", information.transform, 0, 160), "");
        gameInformation.gameInformationText.enabled = false;
        gameInformation.gameInformationText.raycastTarget = false;

        GameObject note = _30_SceneBuilder.Create("GameNote", null, 0, 0);
        _30_SceneBuilder.AddImage(note, "GameNote", 240, 100).raycastTarget = false;
        // Scale zero keeps the note hidden.
        note.transform.localScale = Vector3.zero;
        _28_GameNote gameNote = note.AddComponent<_28_GameNote>();
        gameNote.titleText = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Title", note.transform, 0, 30), "");
        gameNote.contentText = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Content", note.transform, 0, -10), "");

        GameObject hero1DeckCount = BuildDeckCount("Hero1DeckCount", -560, -210);
        _22_Hero1DeckCount deck1 = hero1DeckCount.AddComponent<_22_Hero1DeckCount>();
        // Find depends on the child names that BuildDeckCount gives. If one is renamed, Find
        // returns null and the chained GetComponent or gameObject throws.
        deck1.hero1DeckCount_Text = hero1DeckCount.transform.Find("Count").GetComponent<Text>();
        deck1.isReplaceText = hero1DeckCount.transform.Find("ReplaceText").GetComponent<Text>();
        deck1.replaceImage = hero1DeckCount.transform.Find("ReplaceImage").gameObject;
        deck1.OnReplaceColor = Color.white;
        deck1.OffReplaceColor = Color.gray;

        GameObject hero2DeckCount = BuildDeckCount("Hero2DeckCount", 560, -210);
        _23_Hero2DeckCount deck2 = hero2DeckCount.AddComponent<_23_Hero2DeckCount>();
        deck2.hero2DeckCount_Text = hero2DeckCount.transform.Find("Count").GetComponent<Text>();
        deck2.isReplaceText = hero2DeckCount.transform.Find("ReplaceText").GetComponent<Text>();
        deck2.replaceImage = hero2DeckCount.transform.Find("ReplaceImage").gameObject;
        deck2.OnReplaceColor = Color.white;
        deck2.OffReplaceColor = Color.gray;
    }

    static GameObject BuildDeckCount(string name, float x, float y)
    {
        GameObject deckCount = _30_SceneBuilder.Create(name, null, x, y);
        _30_SceneBuilder.AddImage(deckCount, "DeckCount", 60, 40);
        // The counter starts at 40/40, matching the 40 names in each deck.
        _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Count", deckCount.transform, 0, 0), "40/40").raycastTarget = false;
        _30_SceneBuilder.AddText(_30_SceneBuilder.Create("ReplaceText", deckCount.transform, 0, -20), "換牌").raycastTarget = false;
        AddMarker("ReplaceImage", deckCount.transform);
        return deckCount;
    }

    /// <summary>The opening-hand box: 4 toggle slots a side with their card image and cost, and a confirm button.</summary>
    static void BuildStartingHands()
    {
        GameObject box = _30_SceneBuilder.Create("StartingHands", null, 0, 0);
        _30_SceneBuilder.AddImage(box, "DrawCardBox", 600, 300).raycastTarget = false;
        _30_SceneBuilder.AddAnimator(box, true);
        _24_StartingHands startingHands = box.AddComponent<_24_StartingHands>();
        startingHands.titleText = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Title", box.transform, 0, 120), "起手牌");
        startingHands.subtitleText = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Subtitle", box.transform, 0, 90), "選擇要更換的卡牌");
        startingHands.player1Text = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Player1", box.transform, -150, 50), "玩家1");
        startingHands.player2Text = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Player2", box.transform, 150, 50), "玩家2");
        // Writes into slot arrays the component already holds, so they must have room for index 3.
        // Hero 1's slots sit at x = −240, −180, −120 and −60, and hero 2's at 60, 120, 180 and
        // 240.
        for (int i = 0; i < 4; i++)
        {
            startingHands.hero1CardSlots[i] = BuildStartingHandsSlot("Hero1Slot", box.transform, -240 + 60 * i, out startingHands.hero1CardCrystalText[i]);
            startingHands.hero2CardSlots[i] = BuildStartingHandsSlot("Hero2Slot", box.transform, 60 + 60 * i, out startingHands.hero2CardCrystalText[i]);
        }
        startingHands.confirmButton = _30_SceneBuilder.AddButton(_30_SceneBuilder.Create("ConfirmButton", box.transform, 0, -110), "確定", startingHands, "OnClickConfirmButton");
    }

    static GameObject BuildStartingHandsSlot(string name, Transform parent, float x, out Text crystalText)
    {
        GameObject slot = _30_SceneBuilder.Create(name, parent, x, 0);
        Image slotImage = _30_SceneBuilder.AddImage(slot, "CardSlot", 50, 70);
        slot.AddComponent<Toggle>();
        _30_SceneBuilder.AddImage(_30_SceneBuilder.Create("CardImage", slot.transform, 0, 0), null, 45, 60).raycastTarget = false;
        crystalText = _30_SceneBuilder.AddText(_30_SceneBuilder.Create("Crystal", slot.transform, -18, 25), "");
        crystalText.raycastTarget = false;
        // The slot's own background image, not the CardImage child, is what the slot script
        // receives as showCardImage.
        slot.AddComponent<_25_StartingHandsCardSlot>().showCardImage = slotImage;
        return slot;
    }

    /// <summary>The settings window (hidden until its "Show" clip) and the button that opens it.</summary>
    static void BuildSettingWindow()
    {
        GameObject window = _30_SceneBuilder.Create("SettingWindow", null, 0, 0);
        _30_SceneBuilder.AddImage(window, "SettingWindow", 300, 200);
        _30_SceneBuilder.AddAnimator(window, true);
        window.transform.localScale = Vector3.zero;
        _27_SettingWindow settingWindow = window.AddComponent<_27_SettingWindow>();
        _30_SceneBuilder.AddButton(_30_SceneBuilder.Create("ReturnGameButton", window.transform, 0, 30), "返回遊戲", settingWindow, "OnClickReturnGameButton");
        _30_SceneBuilder.AddButton(_30_SceneBuilder.Create("ReturnMainMenuButton", window.transform, 0, -30), "回主選單", settingWindow, "OnReturnMainMenuButton");
        // The opening button is a root object outside the window, so it stays visible while the
        // window sits at scale zero.
        _30_SceneBuilder.AddButton(_30_SceneBuilder.Create("SettingButton", null, 330, 220), "設定", settingWindow, "OnClickSettingButton");
    }

    static void BuildSpellCard(GameObject[] attackEffects)
    {
        GameObject spell = _30_SceneBuilder.Create("B000-02", null, -480, 0);
        // The tag, the object's name, the sprite name and cardName all use the same spell card.
        spell.tag = "MySpellCardHero1";
        _30_SceneBuilder.AddImage(spell, "B000-02", 35, 35);
        spell.AddComponent<BoxCollider2D>().size = new Vector2(35, 35);
        spell.AddComponent<Outline>().effectDistance = new Vector2(2f, -2f);
        _26_SpellCard spellCard = spell.AddComponent<_26_SpellCard>();
        spellCard.cardName = "B000-02";
        spellCard.attackEffects = attackEffects;
        spellCard.aimSprite = new Sprite("Aim");
    }

    /// <summary>A hero stands summoned on its cell from the start, its FightCard showing.</summary>
    static void BuildHero(GameObject cardPrefab, GameObject fightCube, _10_FightCardController fightCardController, string heroTag, Sprite sprite)
    {
        // The template's own active flag is on, so the copy taken out from under the inactive
        // holder is active. It is made at the cell's world position, and SetParent with its
        // default keeps that position.
        GameObject hero = Object.Instantiate(cardPrefab, fightCube.transform.position, Quaternion.identity) as GameObject;
        hero.name = cardNames[0];
        hero.tag = heroTag;
        hero.transform.SetParent(fightCardController.transform);
        hero.GetComponent<Image>().sprite = sprite;
        // Turning FightCard on shows the hero's texts and puts its card cubes under it in place
        // from the start.
        hero.transform.Find("FightCard").gameObject.SetActive(true);
        _08_Card card = hero.GetComponent<_08_Card>();
        card.cardName = cardNames[0];
        // Marked as summoned and tied to its cell both ways: the card points at the cell, and the
        // cell's _11_FightCube points at the card.
        card.isSummon = true;
        card.fightCard_FightCube = fightCube;
        fightCube.GetComponent<_11_FightCube>().fightCube_Card = hero;
    }

    #endregion
}
