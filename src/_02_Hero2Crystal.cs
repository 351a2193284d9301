/*
 * Same crystal counter as the first hero's, but for hero2. It grows and refills only on hero2's
 * turns, and its tooltip opens to the left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class _02_Hero2Crystal : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public static _02_Hero2Crystal instance;

    private Text hero2CrystalText;

    public int usableCrystal = 2;
    public int totalCrystal = 2;

    /// <summary>
    /// Private here, so unlike hero1's cap it cannot be changed from the Inspector and stays at 10.
    /// </summary>
    private int maxCrystal = 10;

    public void Awake()
    {
        instance = this;

        hero2CrystalText = GetComponent<Text>();
    }

    void Start()
    {
        _04_GameController.instance.OnNewRound += this.OnNewRound;
    }

    /// <summary>
    /// Redrawn every frame, so direct writes to usableCrystal or totalCrystal from other scripts
    /// still show up.
    /// </summary>
    void Update()
    {
        UpdateCrystalShow();
    }

    public void UpdateCrystal()
    {
        if (totalCrystal < maxCrystal)
        {
            totalCrystal++;
        }

        usableCrystal = totalCrystal;

        UpdateCrystalShow();
    }

    public bool ConsumeCrystal(int crystal)
    {
        // A failed spend returns false and changes nothing, so callers must check the result
        // before acting on the spend.
        if (usableCrystal >= crystal)
        {
            usableCrystal -= crystal;
            UpdateCrystalShow();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void RecoverCrystal(int crystal)
    {
        // Not capped by totalCrystal, so a refund can push usable above total.
        usableCrystal += crystal;
        UpdateCrystalShow();
    }

    public void UpdateCrystalShow()
    {
        hero2CrystalText.text = usableCrystal + "/" + totalCrystal;
    }

    /// <summary>
    /// roundIndex is 2 on hero2's first turn, so the roundIndex &gt;= 3 check skips growth that
    /// turn and hero2 starts at the same 2/2 as hero1.
    /// </summary>
    public void OnNewRound(string currentHeroName)
    {
        if (currentHeroName == "hero2" && _04_GameController.instance.roundIndex >= 3)
        {
            UpdateCrystal();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The offset of -100 places the note to the left of the counter, mirroring hero1's +100.
        Vector2 pos = GetComponent<Text>().rectTransform.anchoredPosition + new Vector2(-100, 75);
        _28_GameNote.instance.ShowGameNote("heroCrystal", pos);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _28_GameNote.instance.CloseGameNote();
    }
}
