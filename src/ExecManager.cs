using UnityEngine;

/// <summary>
/// Runs one action at a time: waits a span, picks the next action by weight with the RandomEntry
/// on this object, runs it for that action's time, then finishes.
/// </summary>
public class ExecManager : MonoBehaviour
{
    //行動と行動の間（秒）
    public float span = 5.0f;
    //行動IDごとの時間（秒）
    public float[] actionTime = { 10.0f, 6.0f, 4.0f };

    double spanBaseRate = 1.0;

    RandomEntry randomEntry;

    bool isFinish = true;
    int id;
    float waitSec;
    float elapseSec;

    void Start()
    {
        randomEntry = GetComponent<RandomEntry>();
    }

    void Update()
    {
        if (isFinish)
        {
            waitSec += Time.deltaTime;

            if (waitSec >= span * spanBaseRate)
            {
                int nextID = randomEntry.Get();

                //行動が登録されていなければ待つ
                if (nextID < 0)
                {
                    return;
                }

                id = nextID;
                elapseSec = 0.0f;
                waitSec = 0.0f;
                isFinish = false;
            }
            return;
        }

        elapseSec += Time.deltaTime;

        if (elapseSec >= GetTime())
        {
            isFinish = true;
        }
    }

    //VIPは0.5
    public void SetSpanBaseRate(double rate)
    {
        spanBaseRate = rate;
    }

    public bool IsFinish()
    {
        return isFinish;
    }

    public float GetTime()
    {
        return actionTime[id];
    }

    public float GetElapseSec()
    {
        return elapseSec;
    }

    public int GetID()
    {
        return id;
    }
}
