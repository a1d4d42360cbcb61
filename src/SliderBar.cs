/*
 * Shows a countdown bar. While ExecManager is running, the slider's maximum is the total time, its
 * value is the remaining time, and the fill sprite follows the current action ID. When ExecManager
 * is finished, the bar is emptied against a maximum of 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderBar : MonoBehaviour
{
    private Slider _slider;
    ExecManager execManagerScript;
    TimeManager timeManagerScript;

    float graph;

    void Start()
    {
        _slider = GetComponent<Slider>();

        execManagerScript = GameObject.Find("ExecManager").GetComponent<ExecManager>();
    }

    void Update()
    {
        if (!execManagerScript.IsFinish())
        {
            _slider.maxValue = execManagerScript.GetTime();
            // Example: a total of 10 s with 4 s elapsed gives a value of 6, so the bar is 60%
            // full.
            graph = execManagerScript.GetTime() - execManagerScript.GetElapseSec();

            //行動によってスライダーの色変える
            GameObject.Find("Fill").GetComponent<SetGraphColor>().SetSprite(execManagerScript.GetID());
        }
        else
        {
            _slider.maxValue = 10.0f;
            graph = 0.0f;
        }

        _slider.value = graph;
    }
}
