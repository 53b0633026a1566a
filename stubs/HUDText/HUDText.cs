// Stand-in for HUD Text (an NGUI add-on): keeps the floating texts added to it in a list; draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public class Entry
    {
        public object value;
        public Color color;
        public float stay;
    }

    public List<Entry> list = new List<Entry>();

    public void Add(object obj, Color c, float stayDuration)
    {
        list.Add(new Entry { value = obj, color = c, stay = stayDuration });
    }

    // The game's own addition to HUDText for a healing number; kept like any other entry.
    public void SosAdd(object obj, Color c, float stayDuration) { Add(obj, c, stayDuration); }

    public void Clean() { list.Clear(); }
}
