/*
 * On each enable, refreshes every package button in array order and saves how many levels have at
 * least one star.
 */
using ALSAFEN;
using UnityEngine;

public class LevelUnlockManager : MonoBehaviour
{
    private GameManager gameManager;
    public Package[] LevleArray;

    private void Start()
    {
        gameManager = GameManager.Instance;
    }

    private void OnEnable()
    {
        // Passed by ref so each unlocked package adds its starred levels to this one total.
        int allLevelNum = 0;

        for (int i = 0; i < LevleArray.Length; i++)
        {
            Package p = LevleArray[i];
            if (i != 0)
            {
                // IsClearance reads data loaded by the previous package's CheckLockInfo in the
                // step before, so the loop must run in order.
                if (LevleArray[i - 1].IsClearance)
                {
                    p.packageIsUnlocked = true;
                }
                p.CheckLockInfo(ref allLevelNum);
            }
            else
            {
                p.CheckLockInfo(ref allLevelNum);
            }
        }
        PlayerPrefs.SetInt("AllLevelNum", allLevelNum);
    }
}
