/*
 * Turns on one health bar per passenger in the current mode, passengers 0 through the mode's
 * integer value; it never turns bars off.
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
        for (int i = 0; i <= (int)StaticData.playerData.currentLevel; i++)
        {
            healthBars[i].SetActive(true);
        }
        healthBars[0].SetActive(true);
    }
}
