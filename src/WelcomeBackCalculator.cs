/*
 * Computes the coins awarded for time away since the last save. The rate is the summed score of
 * unlocked skins divided by 100, with a minimum of 10. It is multiplied by the whole minutes away,
 * capped at 2880, and the result is raised to at least 100.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class WelcomeBackCalculator : MonoBehaviour
{
    [SerializeField]
    private GameData gameData;

    private const double elapseTotalMinutesMax = 2880d;
    private const ulong earnedValueMin = 10;
    private const ulong earnedCoinMin = 100;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public ulong CalcEarnedCoin()
    {
        DateTime lastSaveDateTime;
        bool result = DateTime.TryParse(gameData.LastSaveDateTime, out lastSaveDateTime);
        // A save time that cannot be parsed skips the calculation and returns a fixed amount.
        if(result == false)
        {
            return 39;
        }

        TimeSpan elapseTime = DateTime.Now - lastSaveDateTime;
        Debug.LogFormat("WelcomeBackCalculator.CalcEarnedCoin minutes{0}", elapseTime.TotalMinutes.ToString());

        //獲得倍率の算出
        ulong totalScore = 0;
        foreach (KeyValuePair<int, GameData.BallData> entry in gameData.ballSkinList)
        {
            if (entry.Value.unlocked == false) continue;

            totalScore += entry.Value.GetScore();
        }

        ulong magni = totalScore / earnedCoinMin;
        if (magni < earnedValueMin)
        {
            magni = earnedValueMin;
        }

        //獲得枚数算出
        double timeValue = elapseTime.TotalMinutes;
        if (timeValue > elapseTotalMinutesMax)
        {
            timeValue = elapseTotalMinutesMax;
        }
        // A save time in the future, as after the clock was set back, counts as no time away.
        if (timeValue < 0)
        {
            timeValue = 0;
        }

        // Example: a total score of 2500 gives a rate of 25, and 30.7 minutes truncates to 30,
        // giving 750; with a rate of 10 and 5 minutes, 50 is raised to 100.
        ulong earnedValue = magni * (ulong)(timeValue);
        if (earnedValue < earnedCoinMin)
        {
            earnedValue = earnedCoinMin;
        }

        return earnedValue;
    }
}
