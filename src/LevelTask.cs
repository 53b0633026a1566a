using UnityEngine;

public class LevelTask {
}
