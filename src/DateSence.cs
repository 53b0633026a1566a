using UnityEngine;

public class DateSence {
}
