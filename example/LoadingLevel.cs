// Level 1, the loading screen: the progress bar that loads level 2, and the "Loading..." label.
using UnityEngine;

public static class LoadingLevel
{
    public static void Build()
    {
        var root = Scene.Obj("UI Root");
        var bar = Scene.Obj("ProgressBar", root);
        bar.AddComponent<UISlider>().value = 0f;
        Scene.Add<ProgressBarControl>(bar);
        Scene.Add<LoadingAnim>(Scene.Label("Loading_Label", root, "Loading").gameObject);
    }
}
