using UnityEngine;

/// <summary>
/// All fields are static, so every script shares these values whether or not this component exists
/// in the scene.
/// </summary>
public class Constants : MonoBehaviour {
    /// <summary>
    /// Without an initializer this starts at 0, while mission and level start at 1.
    /// </summary>
    public static int selectedCharacter;
    public static int selectedMission = 1;
    public static int selectedLevel = 1;
    
    //1.1 ADDED FOR THE CHALLENGE CONSISTING OF KILLING ENEMIES FEATURE
        public static int totalEnemies;
        public static int enemiesKilled;

    //1.1.5 ADDED FOR THE CHALLENGE CONSISTING OF KILLING ENEMY COPTERS FEATURE
        public static int totalEnemyCopters;
        public static int enemyCoptersKilled;

    //1.2 ADDED FOR THE CHALLENGE CONSISTING OF AN ESCAPE MISSION
        public static bool isEscapeLevel;

    //1.4 ADDED FOR NUMBER OF ADS BEING PLAYED
        public static int numbOfAds;

    //ADDED FOR 1.5 TO CONTINUE FROM CHOOSE WEAPON SCREEN
        public static bool levelComplete = true;

    void Start() {
    }

    void Update() {
    }
}
