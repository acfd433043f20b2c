using System;
using UnityEngine;

// Plays one level of GamePlayForest as the Unity player would: it loads the scene, runs the frames
// and does only the player's part, the OK on each objective and the drive into each stop.
var scene = new ForestScene();
PlayerPrefs.SetInt("forestLevelNumber", 1);
GameConstant.sceneToLoad = "GamePlayForest";
scene.Load();
EngineHost.Frame();

string shownTime = null;
void RunUntil(Func<bool> done)
{
    for (int frame = 0; frame < 3000 && !done(); frame++)
    {
        EngineHost.Frame();
        if (scene.timeText.text != shownTime)
        {
            Console.WriteLine("Timer: " + (shownTime = scene.timeText.text));
        }
    }
}

foreach (var stop in scene.stops)
{
    Console.WriteLine("Objective: " + scene.objectiveText.text);
    scene.gamePlay.okButtonClicked();
    float drive = Time.time + 1f;
    RunUntil(() => Time.time >= drive);
    Console.WriteLine("Driving into " + stop.name);
    scene.truck.transform.position = stop.transform.position;
    RunUntil(() => scene.objectiveDialogue.activeSelf || scene.levelComplete.activeSelf);
}
RunUntil(() => scene.levelComplete.activeSelf);
Console.WriteLine("Level complete: " + scene.levelComplete.activeSelf);
Console.WriteLine("Cash: " + PlayerPrefs.GetInt("Cash", 0));
Console.WriteLine("forestLevelNumber: " + PlayerPrefs.GetInt("forestLevelNumber", 1));
Console.WriteLine("ForestLevelUnlocked: " + PlayerPrefs.GetInt("ForestLevelUnlocked", 1));
