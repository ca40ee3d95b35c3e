// Stand-in for the iTween animation library: only ShakePosition, done by a small component on the object.
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 mOrigin;
    private Vector3 mAmount;
    private float mTime;
    private float mElapsed;

    // Jitters the object's local position within amount for time seconds, then puts it back.
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween shake = target.GetComponent<iTween>();
        if (shake == null) shake = target.AddComponent<iTween>();
        if (!shake.enabled || shake.mElapsed >= shake.mTime) shake.mOrigin = target.transform.localPosition;
        shake.mAmount = amount;
        shake.mTime = time;
        shake.mElapsed = 0f;
        shake.enabled = true;
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed >= mTime)
        {
            transform.localPosition = mOrigin;
            enabled = false;
            return;
        }
        transform.localPosition = mOrigin + new Vector3(Random.Range(-mAmount.x, mAmount.x),
            Random.Range(-mAmount.y, mAmount.y), Random.Range(-mAmount.z, mAmount.z));
    }
}
