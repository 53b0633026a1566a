using UnityEngine;

public class PropDate {
}
