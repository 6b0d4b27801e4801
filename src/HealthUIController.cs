/*
 * Turns on one health bar per passenger in the current mode, using the mode's integer value as the
 * count; it never turns bars off.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUIController : MonoBehaviour
{

    [SerializeField]
    private GameObject[] healthBars;
    private static HealthUIController _instance;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

    }

    public static HealthUIController GetInstance()
    {
        return _instance;
    }

    public void UpdateInfo()
    {
        for (int i = 0; i < (int)StaticData.playerData.currentLevel; i++)
        {
            healthBars[i].SetActive(true);
        }
        // Bar 0 is always switched on, which covers a mode value of 0, where the loop runs zero
        // times.
        healthBars[0].SetActive(true);
    }
}
