/*
 * When the scene starts, schedules debug to log every five seconds after a one-second delay, and
 * fills a list and a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIForTest : MonoBehaviour {

    public static void getTotal<T>(T t)
    {

    }

    public static void getT<T>(T t,T b)
    {        
    }    

    private int i;
	private List<int> lll = new List<int>();
    Dictionary<string, int> dicc = new Dictionary<string, int>();
    int _qq = 123123123;
    public int getQQ { get { return 5; } }

	List<int> qwe= new List<int>();
	
	void debug()
	{
		Debug.Log ("11");
	}

	void Start()
	{
		// InvokeRepeating finds debug by its name string, so renaming the method also means
		// changing this string.
		InvokeRepeating ("debug", 1f, 5f);

		// _i is incremented twice per pass, so lll receives 1, 3, 5, 7 and 9, and the loop exits
		// when _i reaches 10.
		for(int _i=0;_i<9;_i++)
		{		
			_i++;
			lll.Add(_i);
		}
        dicc.Add("sdf", 1234234);

        // The key was just added, so i becomes 1234234.
        dicc.TryGetValue("sdf", out i);
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
            {

            }
    }
}
