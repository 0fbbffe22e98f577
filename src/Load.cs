/*
 * Loads a scene asynchronously behind a loading panel and holds its activation until a five-second
 * timer has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Load : MonoBehaviour
{
    public GameObject _loading;
    public Slider _slider;
    private bool _isDone;
    private float _fTime;
    private AsyncOperation _async_operation;

    public void LoadStart(string sceneName)
    {
        _loading.SetActive(true);
        StartCoroutine(StartLoad(sceneName));
        StartCoroutine(Timer());
    }

    /// <summary>
    /// The slider shows elapsed seconds, so its range must cover 5. _fTime is never reset, so later
    /// calls release activation at once.
    /// </summary>
    IEnumerator Timer()
    {
        do 
        {
            _fTime += Time.deltaTime;
            _slider.value = _fTime;
            yield return null;

        } while (_fTime < 5f);
        
        _async_operation.allowSceneActivation = true;
    }

    IEnumerator StartLoad(string name)
    {
        _async_operation = SceneManager.LoadSceneAsync(name);
        _async_operation.allowSceneActivation = false;

        // _isDone lets only the first call track progress. Any value yielded waits one frame, and
        // with activation held progress stays below 1.
        if (!_isDone)
        {
            _isDone = true;
            while (_async_operation.progress < 1f)
            {
                _slider.value = _async_operation.progress;
                yield return true;
            }
        }
    }
}
