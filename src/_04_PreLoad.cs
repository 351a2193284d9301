using UnityEngine;

/// <summary>
/// The loading scene: opens the scene stored under PlayerPrefs key "LoadScene".
/// </summary>
public class _04_PreLoad : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevel(PlayerPrefs.GetString("LoadScene"));
    }
}
