/*
 * Tracks the first hero's crystal pool and shows it as "usable/total" on the attached Text. In
 * Start it subscribes to the controller's new-round event. On each of hero1's turns the total
 * rises by one up to maxCrystal and usable is refilled, while other scripts spend and refund
 * through ConsumeCrystal and RecoverCrystal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class _01_Hero1Crystal : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public static _01_Hero1Crystal instance;

    private Text hero1CrystalText;

    public int usableCrystal = 2;
    public int totalCrystal = 2;
    public int maxCrystal = 10;

    public void Awake()
    {
        instance = this;

        hero1CrystalText = GetComponent<Text>();
    }

    void Start ()
    {
        _04_GameController.instance.OnNewRound += this.OnNewRound;
	}

    void Update()
    {
        UpdateCrystalShow();
    }

    public void UpdateCrystal()
    {
        // Growth stops at the cap, but the refill still happens: spent down to 4/10, the next turn
        // gives 10/10.
        if (totalCrystal < maxCrystal)
        {
            totalCrystal++;
        }

        usableCrystal = totalCrystal;

        UpdateCrystalShow();
    }

    public bool ConsumeCrystal(int crystal)
    {
        // Too few crystals leaves the pool untouched and returns false, e.g. 3 usable against a
        // cost of 5.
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
        // Not capped by totalCrystal, so 2/3 plus 2 shows 4/3.
        usableCrystal += crystal;
        UpdateCrystalShow();
    }

    public void UpdateCrystalShow()
    {
        hero1CrystalText.text = usableCrystal + "/" + totalCrystal;
    }

    public void OnNewRound(string currentHeroName)
    {
        if (currentHeroName == "hero1")
        {
            UpdateCrystal();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Vector2 pos = GetComponent<Text>().rectTransform.anchoredPosition + new Vector2(100, 75);
        _28_GameNote.instance.ShowGameNote("heroCrystal", pos);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _28_GameNote.instance.CloseGameNote();
    }
}
