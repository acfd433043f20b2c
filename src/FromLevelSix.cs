/*
 * Keeps this object active only when the saved forest level number is above upperLimit. With the
 * default of 5, that means level 6 and up.
 */
using UnityEngine;

public class FromLevelSix : MonoBehaviour
{
    public float upperLimit = 5f;
    void Start()
    {
        int levelNumber = PlayerPrefs.GetInt("forestLevelNumber", 1);
        if (levelNumber > upperLimit)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
}
