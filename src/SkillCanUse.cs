/*
 * Every 0.07 seconds while StateMain.OnGame or OnDeath is true, cycles the sprite through fifteen
 * frame names and turns the object two degrees further.
 */
using UnityEngine;

public class SkillCanUse : MonoBehaviour
{
    public UISprite skillcan;
    int i;
    string[] thisName = { "x01", "x02", "x03", "x04", "x05", "x06", "x07", "x08", "x09", "x10", "x11", "x12", "x13", "x14", "x15" };

    void Start()
    {
        InvokeRepeating("SkillCanView", 0, 0.07f);
    }

    void SkillCanView()
    {
        if (StateMain.OnGame || StateMain.OnDeath)
        {
            skillcan.spriteName = thisName[i++ % 15];
            transform.localEulerAngles = new Vector3(0, 0, 2 * i); 
        }
    }
}
