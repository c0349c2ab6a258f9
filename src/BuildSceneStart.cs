/*
 * At scene start, finds every active LevelSaveable and calls Startup on each one.
 */
using UnityEngine;

public class BuildSceneStart : MonoBehaviour
{
    void Start()
    {
        LevelSaveable[] objects = FindObjectsOfType(typeof(LevelSaveable)) as LevelSaveable[];
        
        foreach(LevelSaveable levelObject in objects )
        {
            levelObject.Startup();
        }
    }
}
