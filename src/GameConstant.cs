/*
 * Static fields shared across scenes: the selected vehicle, the scene to reload, police counts
 * kept by check-in points, and the rewarded-level flag.
 */
using UnityEngine;

public static class GameConstant 
{
 public  static bool isTruckButtonClicked;
 public static string sceneToLoad = "MainMenu";
 public static int selectedTukTuk = 1;
    public static int totalPoliceMen;
    public static int policeCountOnPoint;
    public static bool isRewardedLevel;
   
}
