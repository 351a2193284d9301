/*
 * Draws a UI arrow line from a fixed start point to the mouse while aiming, and hides it one
 * second after aiming ends.
 */
using UnityEngine;

public class _20_ArrowLine : MonoBehaviour {

	// Var
	public UnityEngine.UI.Image arrowImage;	
	public Vector3				pointA;
	Vector3 					pointB;	
	public bool isArrowLineAim = true;

	// UnityMethod
	public void Awake() {
		arrowImage = transform.Find ("Arrow").GetComponent <UnityEngine.UI.Image>();
	}
	
	void Start () {
	}
	
	void Update () {
		if (isArrowLineAim) {
			// The arrow head is placed at the pointer position saved on the previous frame,
			// because pointB is updated only after this line.
			arrowImage.rectTransform.position = pointB;
			pointB = Input.mousePosition;
			Vector3 line = pointB - pointA;		
			// The left-middle pivot makes the line grow from pointA, and 57.29578 converts radians
			// to degrees. A 210-pixel line, for example, gets a width of 100.
			GetComponent <RectTransform>().sizeDelta = new Vector2(line.magnitude / 2.1f, 20f);
			GetComponent <RectTransform>().pivot = new Vector2(0, 0.5f);
			GetComponent <RectTransform>().position = pointA;
			float angle = Mathf.Atan2(line.y, line.x)*57.29578f;
			GetComponent <RectTransform>().rotation = Quaternion.Euler(0,0,angle);
		}
	}

	public void SetArrowLine(bool isOpen, Vector3 toPosition) {
		if (isOpen) {
			isArrowLineAim = true;
			pointA = toPosition;
		}
		else {
			isArrowLineAim = false;
			transform.position = _05_CardGenerator.instance.fromCard.position;
			Invoke ("CloseArrowLine", 1.0f);
		}		
	}

	public void CloseArrowLine() {
		gameObject.SetActive(false);
	}
}
