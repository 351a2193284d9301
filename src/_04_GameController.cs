/*
 * Runs the match's turn flow and holds the state flags that other scripts read and set.
 * GenerateCard deals four starting cards to each side and starts the first draw. After that,
 * TransformPlayer alternates currentHeroName, bumps roundIndex, raises OnNewRound for subscribers
 * such as the crystal counters, and starts DrawCard after 1.5 seconds. Each draw coroutine sets
 * isUpdateCardState and gameState to CardGenerating while cards are added and back to PlayCard
 * when done; the hand scripts read these to refresh card faces each frame.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class _04_GameController : MonoBehaviour
{
    #region Public Field

    /// <summary>
    /// Handlers receive the name of the hero whose turn is starting, "hero1" or "hero2".
    /// </summary>
    public delegate void OnNewRoundEvent(string heroName);
    public event OnNewRoundEvent OnNewRound;

    public static _04_GameController instance;

    public GameState gameState;

    public bool isSumming = false;
    public GameObject summingCard;

    public bool isDragging;
    public bool isUpdateCardState;

    public bool isMoving = false;
    public bool isFlyMoving = false;

    public GameObject showAttackAreaFightCard;
    public GameObject attacker;
    public bool isAttacker;
    public GameObject summonFightCard;
    public bool isSummonFightCard_Boarding;
    public GameObject aimFightCard;
    public bool isAimming;

    public string currentHeroName = "hero1";
    /// <summary>
    /// Starts at 0 and becomes 1 after the opening deal, then rises by one on every turn change. So
    /// hero2's first turn is 2 and hero1's second turn is 3.
    /// </summary>
    public int roundIndex;

    public GameObject victory;
    public GameObject defeat;

    public AudioSource playSceneAudio;
    public Animator blackMask_Anim;

    #endregion

    #region Build In CallBack

    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        blackMask_Anim.SetTrigger("Close");
    }

    void Update()
    {

    }

    #endregion

    #region Main Procedure

    /// <summary>
    /// 轉換玩家的流程
    /// </summary>
    /// <returns></returns>
    public IEnumerator TransformPlayer()
    {
        if (currentHeroName == "hero1")
        {
            currentHeroName = "hero2";
        }
        else
        {
            currentHeroName = "hero1";
        }

        roundIndex++;
        // Raised after roundIndex is incremented, so handlers see the new round number.
        OnNewRound(currentHeroName);

        _12_TurnShow.instance.PlayTurnShow();

        yield return new WaitForSeconds(1.5f);

        // Started by name, so DrawCard must keep that exact name.
        StartCoroutine("DrawCard");
    }

    /// <summary>
    /// 將4 張牌放入雙方手牌
    /// </summary>
    /// <returns></returns>
    public IEnumerator GenerateCard()
    {
        gameState = GameState.CardGenerating;

        isUpdateCardState = true;

        for (int i = 0; i < 4; i++)
        {
            // Hero1's starting cards are dealt face up into the player hand and hero2's face down
            // into the enemy hand; both starting lists need at least four entries.
            GameObject card = _05_CardGenerator.instance.GenerateCard(_24_StartingHands.instance.hero1CardList[i], "hero1", true);
            _06_MyCard.instance.AddCard(card);
        }

        for (int i = 0; i < 4; i++)
        {
            GameObject card = _05_CardGenerator.instance.GenerateCard(_24_StartingHands.instance.hero2CardList[i], "hero2", false);
            _07_EnemyCard.instance.AddCard(card);
        }

        yield return new WaitForSeconds(0.5f);

        _12_TurnShow.instance.PlayTurnShow();
        _16_GameSoundController.instance.PlaySound("endTurnButton_Sound");

        _24_StartingHands.instance.gameObject.SetActive(false);

        // StartCoroutine runs DrawCard up to its first yield before returning, so DrawCard still
        // sees roundIndex 0 and waits 1.5 seconds. Moving the increment above this call would drop
        // that wait.
        StartCoroutine("DrawCard");

        roundIndex++;
    }

    /// <summary>
    /// Draw card from card group
    /// </summary>
    /// <returns></returns>
    public IEnumerator DrawCard()
    {
        // The extra wait applies only while roundIndex is 0, which is the opening draw started
        // from GenerateCard.
        if(roundIndex == 0)
        {
            yield return new WaitForSeconds(1.5f);
        }

        gameState = GameState.CardGenerating;

        isUpdateCardState = true;

        if (currentHeroName == "hero1")
        {
            // A hand already holding six cards gets no draw; an empty deck yields null, which
            // AddCard ignores.
            if (_06_MyCard.instance.cardList.Count < 6)
            {
                GameObject card = _05_CardGenerator.instance.RandomGenerateCard("hero1", true);
                _16_GameSoundController.instance.PlaySound("drawCard_Sound");

                yield return new WaitForSeconds(0.5f);

                _06_MyCard.instance.AddCard(card);
            }
        }
        else
        {
            if (_07_EnemyCard.instance.cardList.Count < 6)
            {
                GameObject card = _05_CardGenerator.instance.RandomGenerateCard("hero2", true);
                _16_GameSoundController.instance.PlaySound("drawCard_Sound");

                yield return new WaitForSeconds(0.5f);

                _07_EnemyCard.instance.AddCard(card);
            }
        }

        // WaitForSeconds resumes no earlier than the next frame, so the flags stay set long enough
        // for the hand scripts' Update to repaint the new card before the flag clears.
        yield return new WaitForSeconds(0.01f);

        isUpdateCardState = false;

        gameState = GameState.PlayCard;
    }

    /// <summary>
    /// 獲取2 張牌
    /// </summary>
    /// <returns></returns>
    public IEnumerator DrawTwoCard()
    {
        gameState = GameState.CardGenerating;

        isUpdateCardState = true;

        // Skipped when roundIndex is 1, but the flags are still set and cleared.
        if (roundIndex != 1)
        {
            if (currentHeroName == "hero1")
            {
                // The count tops the hand up to at most six: 3 cards draws 2, 5 draws 1, and 6
                // draws 0.
                int cardCount = GetDrawCardCount();

                for (int i = 0; i < cardCount; i++)
                {
                    GameObject card = _05_CardGenerator.instance.RandomGenerateCard("hero1", true);
                    _16_GameSoundController.instance.PlaySound("drawCard_Sound");

                    yield return new WaitForSeconds(0.5f);

                    _06_MyCard.instance.AddCard(card);
                }
            }
            else
            {
                int cardCount = GetDrawCardCount();

                for (int i = 0; i < cardCount; i++)
                {
                    GameObject card = _05_CardGenerator.instance.RandomGenerateCard("hero2", true);
                    _16_GameSoundController.instance.PlaySound("drawCard_Sound");

                    yield return new WaitForSeconds(0.5f);

                    _07_EnemyCard.instance.AddCard(card);
                }
            }
        }

        yield return new WaitForSeconds(0.01f);

        isUpdateCardState = false;

        gameState = GameState.PlayCard;

    }

    public int GetDrawCardCount()
    {
        if (_04_GameController.instance.currentHeroName == "hero1")
        {
            if (_06_MyCard.instance.cardList.Count <= 4)
            {
                return 2;
            }
            else if (_06_MyCard.instance.cardList.Count == 5)
            {
                return 1;
            }
            else if (_06_MyCard.instance.cardList.Count > 5)
            {
                return 0;
            }
        }
        else if (_04_GameController.instance.currentHeroName == "hero2")
        {
            if (_07_EnemyCard.instance.cardList.Count <= 4)
            {
                return 2;
            }
            else if (_07_EnemyCard.instance.cardList.Count == 5)
            {
                return 1;
            }
            else if (_07_EnemyCard.instance.cardList.Count > 5)
            {
                return 0;
            }
        }

        // Reached only when currentHeroName is neither hero; the draw loops then run zero times.
        return -1;
    }

    public void GameOver(GameObject card)
    {
        playSceneAudio.Stop();

        // A card tagged as hero1's shows defeat and one tagged as hero2's shows victory; any other
        // tag only stops the music.
        if (card.tag == "MyCardHero1")
        {
            defeat.SetActive(true);
            _16_GameSoundController.instance.PlaySound("defeat_Sound");
        }
        else if (card.tag == "MyCardHero2")
        {
            victory.SetActive(true);
            _16_GameSoundController.instance.PlaySound("victory_Sound");
        }
    }

    /// <summary>
    /// Same single draw as DrawCard, but the side comes from the card tag passed in, not the
    /// current turn.
    /// </summary>
    public IEnumerator DeathrattleFightCardDrawCard(string cardTag)
    {

        gameState = GameState.CardGenerating;

        isUpdateCardState = true;

        // Tags other than these two draw nothing but still pass through the state-flag changes.
        if (cardTag == "FightCardHero1")
        {
            if (_06_MyCard.instance.cardList.Count < 6)
            {
                GameObject card = _05_CardGenerator.instance.RandomGenerateCard("hero1", true);
                _16_GameSoundController.instance.PlaySound("drawCard_Sound");

                yield return new WaitForSeconds(0.5f);

                _06_MyCard.instance.AddCard(card);
            }
        }
        else if (cardTag == "FightCardHero2")
        {
            if (_07_EnemyCard.instance.cardList.Count < 6)
            {
                GameObject card = _05_CardGenerator.instance.RandomGenerateCard("hero2", true);
                _16_GameSoundController.instance.PlaySound("drawCard_Sound");

                yield return new WaitForSeconds(0.5f);

                _07_EnemyCard.instance.AddCard(card);
            }
        }

        yield return new WaitForSeconds(0.01f);

        isUpdateCardState = false;

        gameState = GameState.PlayCard;

    }

    #endregion
}
