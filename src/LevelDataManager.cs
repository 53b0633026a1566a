using UnityEngine;

public class LevelDataManager {
    public enum levelDifficulty {
    }
}
