/*
 * Builds the scene once, then reads standard input a line at a time, splits each line on spaces
 * and passes the words to Command until a line starting with quit or the end of input, after which
 * Engine.Quit sends OnApplicationQuit. Click and Send are public, so other code can press the
 * screen or call a script method the same way the commands do.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scene, runs frames and passes on typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene.Build();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces yield no empty words, so a blank or all-space line gives zero words
            // and is skipped.
            string[] word = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
            {
                continue;
            }
            if (word[0] == "quit")
            {
                break;
            }
            try
            {
                Command(word);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("usage: wait S | click X Y | tap NAME | send NAME METHOD [ARG] | grant PERMISSION | offline | online | list | quit");
            }
        }
        Engine.Quit();
    }

    static void Command(string[] word)
    {
        switch (word[0])
        {
            case "wait":
                // Engine.Run rounds the seconds to whole frames of Time.deltaTime.
                Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // Find sees only active objects; the object's world position goes through the main
                // camera into screen coordinates, which is what Click and the engine's hit test
                // work in.
                GameObject target = GameObject.Find(word[1]);
                if (target)
                {
                    Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
                    Click(point.x, point.y);
                }
                else
                {
                    Console.WriteLine("no object " + word[1]);
                }
                break;
            case "send":
                Send(word[1], word[2], word.Length > 3 ? word[3] : null);
                break;
            case "grant":
                // The Android stub's checkSelfPermission answers 0 for names in this set.
                AndroidJavaClass.granted.Add(word[1]);
                break;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "list":
                Console.WriteLine(string.Join(", ", Array.ConvertAll(Engine.ActiveObjects(), obj => obj.name)));
                break;
            default:
                throw new FormatException();
        }
    }

    // 押して、次のフレームで離す
    public static void Click(float x, float y)
    {
        // Two frames are needed: the first sees the button go down and records the collider under
        // the pointer, and because Step copies mouseHeld into wasHeld at its end, the second sees
        // the release and fires OnMouseUpAsButton only if the pointer is still over that same
        // collider.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseHeld = true;
        Engine.Step();
        Input.mouseHeld = false;
        Engine.Step();
    }

    // UIのボタンと同じく、そのオブジェクトのpublicメソッドを呼ぶ
    public static void Send(string name, string methodName, string arg)
    {
        GameObject obj = GameObject.Find(name);
        if (!obj)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        foreach (MonoBehaviour mb in obj.GetComponents<MonoBehaviour>())
        {
            // Only public instance methods count; the first component that has one by that name is
            // called and the search ends there.
            MethodInfo method = mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
            if (method == null)
            {
                continue;
            }
            ParameterInfo[] parameters = method.GetParameters();
            // A one-parameter method gets ARG converted to its parameter type with invariant
            // culture, so send GameManager AddMoney 5 passes the int 5.
            object[] args = parameters.Length == 0 ? null : new object[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
            try
            {
                object result = method.Invoke(mb, args);
                if (method.ReturnType != typeof(void))
                {
                    // Only non-void results are printed, so send GameManager GetNowMoney prints
                    // GetNowMoney -> followed by the amount.
                    Console.WriteLine(methodName + " -> " + result);
                }
            }
            catch (TargetInvocationException e)
            {
                // エンジンと同じくログに出して続ける
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return;
        }
        Console.WriteLine("no public method " + methodName + " on " + name);
    }
}
