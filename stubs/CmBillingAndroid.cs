// Stand-in for the carrier billing SDK (Android). It never takes payment: every billing request is
// answered unpaid ("code|2"), and nothing can make it answer paid.
using UnityEngine;

public class CmBillingAndroid
{
    private static readonly CmBillingAndroid s_Instance = new CmBillingAndroid();

    public static CmBillingAndroid Instance
    {
        get { return s_Instance; }
    }

    public void InitializeApp()
    {
        Debug.Log("CmBillingAndroid: InitializeApp");
    }

    // The phone's music switch is on.
    public bool IsMusicEnabled()
    {
        return true;
    }

    public void GetGamePlayerAuthState()
    {
        Debug.Log("CmBillingAndroid: GetGamePlayerAuthState");
    }

    public void ExitWithUI()
    {
        Debug.Log("CmBillingAndroid: the exit dialog would show here");
    }

    // Answers as the SDK does, by message to objectName.methodName, always with status 2 (unpaid).
    public void DoBilling(bool useSms, bool isRepeated, string code, string extra, string objectName, string methodName)
    {
        Debug.Log("CmBillingAndroid: billing " + code + " not paid");
        GameObject go = GameObject.Find(objectName);
        if (go != null) go.SendMessage(methodName, code + "|2");
    }
}
