/*
 * Loads the scene named by UseAndroidMethod.loadName in the background while the slider eases
 * toward full on its own, not tied to load progress.
 */
using UnityEngine;
using System.Collections;

public class linkScence : MonoBehaviour
{
    private AsyncOperation async;
    public UISlider loading;
    private bool isStart;
    void Start()
    {
        StartCoroutine(loadScene());
    }

    void Update()
    {
        if (!isStart)
        {
            loading.value = Mathf.Lerp(loading.value, 1, Time.deltaTime * 2);

            if (loading.value >= 0.98f)
            {
                loading.value = 1;
                async.allowSceneActivation = true;
            }
        }
    }

    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(UseAndroidMethod.loadName);

        // Activation is held back so the loaded scene waits until Update fills the slider and sets
        // this flag to true.
        async.allowSceneActivation = false;

        yield return async;
    }
}
