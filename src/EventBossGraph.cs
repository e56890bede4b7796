/*
 * Animated fill bar for boss progress. SetScore resets the bar to 0, caps the score at 1, and has
 * iTween tween from 0 to the score over one second with easeOutQuad. The tween calls
 * UpdateScoreDisplay on each step to move the slider.
 */
using UnityEngine;
using System.Collections;

public class EventBossGraph : MonoBehaviour {
    
    [SerializeField]
    private UISlider graph;

    private float value;

    TweenColor tw;

    public void Init()
    {

        value = 0.0f;

        graph.value = value;


        if (tw != null)
        {
            tw.enabled = false;
        }
    }

    public void SetScore(float _score)
    {
        StartCoroutine(_SetScore(_score));
    }
    IEnumerator _SetScore(float _score)
    {
        Init();

        
        if (_score > 1)
        {
            _score = 1.0f;
        }
        iTween.ValueTo(this.gameObject, iTween.Hash(
             "from", 0,
             "to", _score,
             "time", 1.0f,
             "onUpdate", "UpdateScoreDisplay",
             "EaseType", iTween.EaseType.easeOutQuad

         ));
   
        // The tween runs on its own; the coroutine only waits briefly after starting it.
        yield return new WaitForSeconds(0.1f);

    }

    void UpdateScoreDisplay(float newScore)
    {
        graph.value = newScore ;
    }
    
}
