/*
 * Prints the PlayerPrefs string "hello", or "defaule" when it is unset.
 */
using UnityEngine;

public class SaveJson : MonoBehaviour
{
    void Start()
    {
        string str = PlayerPrefs.GetString("hello", "defaule");
        print("    str  :  " + str);
    }
    void Update()
    {
    }
    void UseJson()
    {

    }
}
